/*
 * Rebuilds the "Utilities" entry of the session menu when the plugin is initialized: any existing
 * entry is removed, then a new one is inserted at position 4 and filled with child items and two
 * nested submenus. Labels come from localized resources, while the other string arguments of each
 * item are fetched by numeric id through LookupString.
 */
using Act.Web.Framework;
using ActMailmerge.Localization;
using System.Collections.Generic;

namespace ActMailmerge.Web.Plugin
{
    public class ActMailmergePlugin : IWebPlugin
    {
        public void Init(ACTSessionManager session)
        {
            // Any earlier Utilities entry is dropped, so only the one built below remains in the
            // menu.
            if (session.Menu.Items["Utilities"] != null)
            {
                session.Menu.Items.Remove("Utilities");
            }

            var item = session.Menu.Items.AddAt(4, "Utilities", Strings.ActMailmergePlugin_Init_Write, ActionType.PageLoad, "", true);
            item.Items.Add(LookupString(6), Strings.ActMailmergePlugin_Init_Email_Message, ActionType.PageLoad, LookupString(20), true);
            item.Items.Add(LookupString(54), Strings.ActMailmergePlugin_Init_Letter, ActionType.PageLoad, LookupString(70), true);
            item.Items.Add(LookupString(350), Strings.ActMailmergePlugin_Init_Memo, ActionType.PageLoad, LookupString(362), true);
            item.Items.Add(LookupString(642), Strings.ActMailmergePlugin_Init_Fax_Cover_Page, ActionType.PageLoad, LookupString(652), true);

            // The two group entries use AutoPostBack with an empty fourth argument, unlike the
            // PageLoad leaves, and each holds its own children.
            var util = item.Items.Add(LookupString(934), Strings.ActMailmergePlugin_Init_Mail_Merge, ActionType.AutoPostBack, "", true);
            util.Items.Add(LookupString(956), Strings.MailMerge_Page_Load_Word, ActionType.PageLoad, LookupString(988), true);
            util.Items.Add(LookupString(1102), Strings.MailMerge_Page_Load_Email, ActionType.PageLoad, LookupString(1136), true);

            var setup = item.Items.Add(LookupString(1250), Strings.ActMailmergePlugin_Init_Templates, ActionType.AutoPostBack, "", true);
            setup.Items.Add(LookupString(1272), Strings.ActMailmergePlugin_Init_Manage_Templates, ActionType.PageLoad, LookupString(1306), true);
            setup.Items.Add(LookupString(1430), Strings.TemplateConverter_LoadStrings_Template_Converter, ActionType.PageLoad, LookupString(1468), true);

            item.Items.Add(LookupString(1584), Strings.ActMailmergePlugin_Init_Email_Settings, ActionType.PageLoad, LookupString(1604), true);
        }

        /// <summary>
        /// Casts the catalog's result to string, so a null result passes through but a non-string
        /// object throws InvalidCastException.
        /// </summary>
        internal static string LookupString(int id)
        {
            return (string)ResourceCatalog.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
        }
    }
}
