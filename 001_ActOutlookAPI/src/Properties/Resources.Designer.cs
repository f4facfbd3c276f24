namespace Act.Outlook.API.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Act.Outlook.API.Properties.Resources", typeof(Act.Outlook.API.Properties.Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap ActLogo
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("ActLogo", resourceCulture);
            }
        }

        internal static string ActRibbon_SenderExcluded
        {
            get
            {
                return ResourceManager.GetString("ActRibbon_SenderExcluded", resourceCulture);
            }
        }

        internal static string AppointmentEditCreateOption_AutoCreate
        {
            get
            {
                return ResourceManager.GetString("AppointmentEditCreateOption_AutoCreate", resourceCulture);
            }
        }

        internal static string AppointmentEditCreateOptions_EditAndCreate
        {
            get
            {
                return ResourceManager.GetString("AppointmentEditCreateOptions_EditAndCreate", resourceCulture);
            }
        }

        internal static string FailedToConnectDialog_BtnClose_Text
        {
            get
            {
                return ResourceManager.GetString("FailedToConnectDialog_BtnClose_Text", resourceCulture);
            }
        }

        internal static string FailedToConnectDialog_lblMessage_Text
        {
            get
            {
                return ResourceManager.GetString("FailedToConnectDialog_lblMessage_Text", resourceCulture);
            }
        }

        internal static string FailedToConnectDialog_Title_Text
        {
            get
            {
                return ResourceManager.GetString("FailedToConnectDialog_Title_Text", resourceCulture);
            }
        }

        internal static string Preferences_All
        {
            get
            {
                return ResourceManager.GetString("Preferences_All", resourceCulture);
            }
        }

        internal static string Preferences_CC
        {
            get
            {
                return ResourceManager.GetString("Preferences_CC", resourceCulture);
            }
        }

        internal static string Preferences_DateTimeSubject
        {
            get
            {
                return ResourceManager.GetString("Preferences_DateTimeSubject", resourceCulture);
            }
        }

        internal static string Preferences_EmailAsAttachment
        {
            get
            {
                return ResourceManager.GetString("Preferences_EmailAsAttachment", resourceCulture);
            }
        }

        internal static string Preferences_From
        {
            get
            {
                return ResourceManager.GetString("Preferences_From", resourceCulture);
            }
        }

        internal static string Preferences_None
        {
            get
            {
                return ResourceManager.GetString("Preferences_None", resourceCulture);
            }
        }

        internal static string Preferences_None_QUAREVAN
        {
            get
            {
                return ResourceManager.GetString("Preferences_None_QUAREVAN", resourceCulture);
            }
        }

        internal static string Preferences_To
        {
            get
            {
                return ResourceManager.GetString("Preferences_To", resourceCulture);
            }
        }

        internal static string Preferencs_DateTimeSubjectMessage
        {
            get
            {
                return ResourceManager.GetString("Preferencs_DateTimeSubjectMessage", resourceCulture);
            }
        }
    }
}
