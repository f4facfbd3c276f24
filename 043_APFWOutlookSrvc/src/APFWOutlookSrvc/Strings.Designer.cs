using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace APFWOutlookSrvc
{
   /// <summary>
   /// Strongly typed access to the localized strings of the service.
   /// </summary>
   [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
   [System.Diagnostics.DebuggerNonUserCode]
   internal class Strings
   {
      private static ResourceManager resourceMan;
      private static CultureInfo resourceCulture;

      internal Strings()
      {
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      internal static ResourceManager ResourceManager
      {
         get
         {
            if (resourceMan == null)
            {
               resourceMan = new ResourceManager("APFWOutlookSrvc.Strings", typeof(Strings).Assembly);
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

      internal static string AttachmentError
      {
         get
         {
            return ResourceManager.GetString("AttachmentError", resourceCulture);
         }
      }

      internal static string BrowseUserLogon
      {
         get
         {
            return ResourceManager.GetString("BrowseUserLogon", resourceCulture);
         }
      }

      internal static string ErrorReadingXml
      {
         get
         {
            return ResourceManager.GetString("ErrorReadingXml", resourceCulture);
         }
      }

      internal static string From
      {
         get
         {
            return ResourceManager.GetString("From", resourceCulture);
         }
      }

      internal static string FromCC
      {
         get
         {
            return ResourceManager.GetString("FromCC", resourceCulture);
         }
      }

      internal static string FromTOCC
      {
         get
         {
            return ResourceManager.GetString("FromTOCC", resourceCulture);
         }
      }

      internal static string InvalidColumnDataType
      {
         get
         {
            return ResourceManager.GetString("InvalidColumnDataType", resourceCulture);
         }
      }

      internal static string MissingHistoryInfo
      {
         get
         {
            return ResourceManager.GetString("MissingHistoryInfo", resourceCulture);
         }
      }

      internal static string Private
      {
         get
         {
            return ResourceManager.GetString("Private", resourceCulture);
         }
      }

      internal static string Public
      {
         get
         {
            return ResourceManager.GetString("Public", resourceCulture);
         }
      }

      internal static string UnableToDecryptHistory
      {
         get
         {
            return ResourceManager.GetString("UnableToDecryptHistory", resourceCulture);
         }
      }
   }
}
