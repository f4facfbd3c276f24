using Act.Engage;
using Act.Framework;
using Act.Framework.Core;
using Act.Framework.Features;
using Act.Framework.Groups;
using Act.Web.Framework;
using System;
using System.Globalization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace LeadCaptureWeb
{
    /// <summary>
    /// This is the plugin entry class. Init registers the script, the menu item and the custom tab.
    /// </summary>
    public class leadCapture : IWebPlugin
    {
        public leadCapture()
        {
        }

        /// <summary>
        /// Each call builds a new client, and the callers dispose it in using blocks. The receive
        /// limit is 500 * 1024 * 1024 = 524,288,000 bytes.
        /// </summary>
        public static EngageContacts.ContactsClient GetContactsClient()
        {
            EngageContacts.ContactsClient cClient = new EngageContacts.ContactsClient(
                new System.ServiceModel.BasicHttpBinding(ACTSPE20Plugin_Base.ActiveServerSetInfo.DataApiSecurityMode)
                {
                    MaxReceivedMessageSize = 500 * 1024 * 1024
                },
                new System.ServiceModel.EndpointAddress(ACTSPE20Plugin_Base.GetDataApiURL("Contacts")));
            // User type makes every request carry the account token instead of a
            // client-credentials token.
            cClient.Endpoint.Behaviors.Add(new OAuthCustomBehavior(OAuthCustomBehaviorType.User));
            return cClient;
        }

        /// <summary>
        /// This method is the main entry point for any plugin. 
        /// The plugin can have multiple pages and mutliple files
        /// This method must not be deleted.
        /// </summary>
        /// <param name="ACTSession"></param>
        public void Init(ACTSessionManager ACTSession)
        {
            EventWriter.WriteEvent("plugin loaded", System.Diagnostics.EventLogEntryType.Information, 0, "LeadCapture plugin");
            // The schema version is only written to the event log.
            Version curSchema =  ACTSession.Framework.SessionManager.SchemaVersionFromDb;

            //Set Current Accent to current shadow.lcid for proper string localization 
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(ACTSession.ACTSession.LCID);

            EventWriter.WriteEvent("Schema version: " + curSchema.ToString(), System.Diagnostics.EventLogEntryType.Information, 0, "LeadCapture plugin");
            //add menu item
            EventWriter.WriteEvent("adding javascript", System.Diagnostics.EventLogEntryType.Information, 0, "LeadCapture plugin");
            // The script is registered before the menu item whose action calls launchGetLeads().
            ACTSession.Menu.AddJavascriptInclude(@"Plugins/LeadCaptureWeb/GetLeads.js");
            EventWriter.WriteEvent("adding Menu", System.Diagnostics.EventLogEntryType.Information, 0, "LeadCapture plugin");
            ACTSession.Menu.Items["m"].Items.AddAt(1, "getLeads", Strings.getLeads, ActionType.Javascript, "launchGetLeads();", true);

            //add new tab
            EventWriter.WriteEvent("adding Tab", System.Diagnostics.EventLogEntryType.Information, 0, "LeadCapture plugin");
            // The tab is offered only for the Singlewide920 layout.
            ACTSession.LayoutTabs.AddCustomTabProvider(Act.Web.Framework.Core.Layouts.LayoutType.Singlewide920, new CustomTabProvider(AddTab));
            //end init

        }//end public void Init

        /// <summary>
        /// Insert tab handler into current tabs array
        /// </summary>
        /// <param name="ACTSession"></param>
        /// <param name="name"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool AddTab(ACTSessionManager ACTSession, out string name, out string url)
        {
            name = Strings.tabName;
            url = ACTSession.AppPath + "Plugins/LeadCaptureWeb/LeadCaptureTabPage.aspx";
            // Returning true means the tab is always added.
            return true;
        }
    }//end leadCapture

        /// <summary>
        /// OAuth behavior for creating the authorization header. This is generalized and can be used for both client and user level tokens.
        /// </summary>
        public class OAuthCustomBehavior : IEndpointBehavior, System.ServiceModel.Dispatcher.IClientMessageInspector
        {
            /// <summary>
            /// This value decides whether a client-credentials token or the account token is used.
            /// </summary>
            private OAuthCustomBehaviorType Type;
            /// <summary>
            /// Constructor 
            /// </summary>
            /// <param name="Type"></param>
            public OAuthCustomBehavior(OAuthCustomBehaviorType Type)
            {
                this.Type = Type;
            }

            #region IEndpointBehavior Members

            /// <param name="endpoint"></param>
            /// <param name="bindingParameters"></param>
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
                return;
            }

            /// <summary>
            /// Apply behavior
            /// </summary>
            /// <param name="endpoint"></param>
            /// <param name="clientRuntime"></param>
            public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
            {
                // Registering as an inspector makes BeforeSendRequest run on every outgoing
                // message.
                clientRuntime.MessageInspectors.Add(this);
            }

            /// <summary>
            /// Apply behavior
            /// </summary>
            /// <param name="endpoint"></param>
            /// <param name="endpointDispatcher"></param>
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
            {
                return;
            }

            /// <summary>
            /// Validate  endpoint
            /// </summary>
            /// <param name="endpoint"></param>
            public void Validate(ServiceEndpoint endpoint)
            {
                return;
            }

            #endregion IEndpointBehavior Members

            #region IClientMessageInspector Members

            /// <summary>
            /// Hook for reply processing (not used here)
            /// </summary>
            ///
            /// <param name="reply">The response message.</param>
            /// <param name="correlationState">The correlation state. Used to pass information between the BeforeSendRequest and AfterReceiveReply methods.</param>
            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
                return;
            }

            /// <summary>
            /// Hook for request processing
            /// </summary>
            /// <param name="request">The request message.</param>
            /// <param name="channel">The WCF channel.</param>
            /// <returns>An object used to pass state to the AfterReceiveReply method.</returns>
            public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
            {
                //OAuth client for creating Authorization header.
                SwiftpageOAuth2Client.IOAuth2AuthorizationState token;
                // A new OAuth2 client is built for every message sent.
                SwiftpageOAuth2Client.OAuth2Client client = new SwiftpageOAuth2Client.OAuth2Client(ACTSPE20Plugin_Base.ActiveServerSetInfo.OAuthServerTokenEndpoint, ACTSPE20Plugin_Base.ActiveServerSetInfo.OAuthClientIdentifier, ACTSPE20Plugin_Base.ActiveServerSetInfo.OAuthClientSecret);

                //pick the right token
                if (this.Type == OAuthCustomBehaviorType.Client)
                {
                    //create access token
                    token = client.GetClientCredentialsAuthorizationToken(ACTSPE20Plugin_Base.ActiveServerSetInfo.RequestedScopesClient);
                }
                else
                {
                    // This is the statically held account token. The web methods check it for null
                    // before creating a client.
                    token = ACTSPE20Plugin_Base.AccountOAuth;
                }

                // Set the header http if not already there
                HttpRequestMessageProperty httpRequestMessage;
                object httpRequestMessageObject;
                // An existing HTTP property is reused so headers already on it are kept. Otherwise
                // a new property is created and attached.
                if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out httpRequestMessageObject))
                {
                    httpRequestMessage = httpRequestMessageObject as HttpRequestMessageProperty;
                    // Create the auth header
                    client.AuthorizeRequest(httpRequestMessage.Headers, token);
                }
                else
                {
                    httpRequestMessage = new HttpRequestMessageProperty();
                    client.AuthorizeRequest(httpRequestMessage.Headers, token);
                    request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessage);
                }

                // No correlation state is needed because AfterReceiveReply does nothing.
                return null;
            }

            #endregion IClientMessageInspector Members
        }//end OAuthCustomBehavior
}
