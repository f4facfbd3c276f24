/*
 * Accepts an uploaded JSON layout file and merges it into the stored layouts of one table, then
 * writes a JSON success or error result into the page. Page_Load reads credentials and names from
 * the request and resolves the server, falling back to a lookup in the portal XML config. It then
 * logs on, saves the first posted file to a temp path and deserializes it. A layout with a
 * matching name gets the new XML; otherwise the upload is added as a new layout. The schema is
 * then saved, and logoff in the finally block follows every attempt, successful or not.
 */
using System;
using System.IO;
using System.Web; // HttpPostedFile, HttpRequest
using System.Xml;
using System.Diagnostics; // EventLog

using Newtonsoft.Json;

using ValroTix.Core;
using ValroTix.Web.Interop; // BRADEVIOWebTableProperties, BRADEVIOWebResult

using Act.Framework;
using Act.Web.Framework;


namespace ValroTix.Web.Controls
{

    public class LayoutUpload : Page
    {
        /// <summary>
        /// Each request overwrites these from query or form values, so missing parameters leave
        /// empty strings, not null.
        /// </summary>
        string userName = "";
        string password = "";
        string serverName = "";
        string dbName = "";
        string tableName = "";

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Receives the HTML-wrapped JSON result at the end of Page_Load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl data;

        protected void Page_Load(object sender, EventArgs e)
        {
            BRADEVIOWebResult oResult = new BRADEVIOWebResult();
            string strResult = "";
            string sHTML = "";
            ActFramework oActFwk = null;

            try
            {

                string webLogSource = "WebLogSource";
                string webLogName = "WebLogName";
                // The event source is created on first use; later requests find it and skip
                // creation.
                if (!EventLog.SourceExists(webLogSource))
                {
                    EventLog.CreateEventSource(webLogSource, webLogName);
                }

                EventLog.WriteEntry(webLogSource, "In LayoutUpload.aspx. Importing");

                oActFwk = new ActFramework();
                oResult = new BRADEVIOWebResult();

                userName = (String)(this.Page.Request["username"] ?? "");
                password = (String)(this.Page.Request["pw"] ?? "");
                dbName = (String)(this.Page.Request["domain"] ?? "");
                tableName = (String)(this.Page.Request["tablename"] ?? "");
                serverName = (String)(this.Page.Request["server"] ?? ""); // Request value contains the server name without the ,1433 port

                // If no server name provided, get it from the WebPortal config file
                if (String.IsNullOrEmpty(serverName))
                {
                    // This stays the server if no configured database name matches dbName,
                    // compared case-insensitively.
                    serverName = "localhost";

                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    string xmlFilePath = Path.Combine((string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BRIVEVEL\\Act\\Web\\WebPortal", "RootPath", null), "WebPortalConfigDBPath");
                    doc.LoadXml(File.ReadAllText(xmlFilePath));

                    // Converting the XML to JSON lets Json.NET map the config elements onto the
                    // AdminXML classes.
                    string sJSON = JsonConvert.SerializeXmlNode(doc);

                    AdminXML adminXML = JsonConvert.DeserializeObject<AdminXML>(sJSON);

                    foreach (virtualDirectory vD in adminXML.virtualDirectoryStore.virtualDirectory)
                    {
                        foreach (database db in vD.database)
                        {
                            if (db.dbname.ToLower() == dbName.ToLower())
                            {
                                serverName = db.dbHost;
                                // This break leaves only the inner loop, so a match in a later
                                // virtual directory replaces an earlier one.
                                break;
                            }

                        }
                    }

                }

                EventLog.WriteEntry(webLogSource, "Server Name: " + serverName);
                EventLog.WriteEntry(webLogSource, "Table Name: " + dbName);

                oActFwk.LogOn(this.userName, this.password, "", serverName, this.dbName);

                EventLog.WriteEntry(webLogSource, "BRADEVIOLog On to server: " + dbName);

                // Returning here still runs finally and logs off, but skips writing any result
                // into data.
                if (HttpContext.Current.Request.Files.Keys.Count == 0)
                {
                    return;
                }

                // Upload and save the file
                string theFile = HttpContext.Current.Request.Files.Keys[0];
                HttpPostedFile postedFile = HttpContext.Current.Request.Files.Get(theFile);
                // Every upload is written to the same temp file name, replacing the previous one.
                var path = Path.GetTempPath() + "LayoutUpload.json";

                postedFile.SaveAs(path);

                string json = File.ReadAllText(path);

                CustomTableLayout layout = JsonConvert.DeserializeObject<CustomTableLayout>(new LayoutJsonHelper().ProcessJsonCommentsAndTrailingCommas(json));

                TableManager tableManager = new TableManager();
                tableManager.ActFwk = oActFwk;
                // ActFwk is set before Initialize so the manager works through the session logged
                // on above.
                tableManager.Initialize(false);

                TableSchemaSettings tableSettings = (TableSchemaSettings)tableManager.Schema.GetSchemaSettingsByTableName(this.tableName);

                bool layoutExists = false;

                // Each layout whose name matches case-insensitively gets the uploaded XML; its
                // other properties are kept.
                foreach (var layoutItem in tableSettings.Layouts)
                {
                    if (layoutItem.Name.ToLower() == layout.Name.ToLower())
                    {
                        layoutItem.LayoutXML = layout.LayoutXML;
                        layoutExists = true;
                    }
                }

                if (!layoutExists) tableSettings.Layouts.Add(layout);

                // For example, a table with no layouts that receives one upload ends with a count
                // of 1, and that layout becomes the default.
                if (tableSettings.Layouts.Count == 1)
                {
                    tableSettings.Layouts[0].IsDefault = true;
                }

                tableManager.SaveSchema();

                oResult.HasError = false;
            }
            catch (Exception ex)
            {
                oResult.HasError = true;
                // Any failure, including logon or a bad upload, is reported as exception type plus
                // message.
                oResult.ErrorDetails = ex.GetType().ToString() + ": " + ex.Message;
            }
            finally
            {
                // IsLoggedOn is checked because LogOn may have thrown before a session existed.
                if (oActFwk != null && oActFwk.IsLoggedOn)
                {
                    oActFwk.LogOff();
                }
            }

            strResult = JsonConvert.SerializeObject(oResult);

            sHTML = new LayoutJsonHelper().JS2HTML(strResult);
            data.InnerHtml = sHTML;
        }

    }
}
