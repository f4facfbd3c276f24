/*
 * Rebuilds the session menu's "w" entry when the plugin manager loads this plugin. Init deletes
 * any existing "w" item, then inserts a new one at position 4 and fills it with children whose
 * actions are browser JavaScript snippets. These cover email composing, letter, memo and fax
 * merges, a mail merge folder, a templates folder and email settings. The session's shared menu
 * collection is the only state it changes.
 */
using System;
using Act.Web.Framework;
using ActMailmerge.Localization;

namespace ActMailmerge.Web.Plugin
{
    public class ActMailmergePlugin : IWebPlugin
    {
        /// <summary>
        /// Executed by the plugin manager when the plugin is loaded.
        /// Replaces the "Write" menu with the mail merge menu items.
        /// </summary>
        /// <param name="session">The web session object</param>
        public void Init(ACTSessionManager session)
        {
            // The old "w" item is dropped first so that the menu built below takes its place
            // instead of being added next to it.
            if(session.Menu.Items["w"] != null)
            {
                session.Menu.Items.Remove("w");
            }

            // The top item has an empty action because the child items added to it carry the
            // actual actions.
            IWebMenuItem writeMenu = session.Menu.Items.AddAt(4, "w", Strings.ActMailmergePlugin_Init_Write, ActionType.JavaScriptFunction, "", true);

            writeMenu.Items.Add("email", Strings.ActMailmergePlugin_Init_Email_Message, ActionType.JavaScriptFunction, "ComposeEmail();", true);
            // The script tries to save the current entity first and swallows any script error, so
            // the merge window opens anyway; type=0 here and 1 and 2 below tell the letter, memo
            // and fax pages apart.
            writeMenu.Items.Add("letter", Strings.ActMailmergePlugin_Init_Letter, ActionType.JavaScriptFunction, @"
                try { saveEntity(true,false); } catch (e) { }
                window.open('../AMM/GenericMerge.aspx?type=0', '_blank');", true);
            writeMenu.Items.Add("memo", Strings.ActMailmergePlugin_Init_Memo, ActionType.JavaScriptFunction, @"
                try { saveEntity(true,false); } catch (e) { }
                window.open('../AMM/GenericMerge.aspx?type=1', '_blank');", true);
            writeMenu.Items.Add("fax", Strings.ActMailmergePlugin_Init_Fax_Cover_Page, ActionType.JavaScriptFunction, @"
                try { saveEntity(true,false); } catch (e)  { }
                window.open('../AMM/GenericMerge.aspx?type=2', '_blank');", true);

            // This folder only groups the two items below, and their Type values 0 and 1 match the
            // Word and email labels.
            IWebMenuItem mailMergeMenu = writeMenu.Items.Add("mailMerge", Strings.ActMailmergePlugin_Init_Mail_Merge, ActionType.Folder, "", true);
            mailMergeMenu.Items.Add("mailMerge-word", Strings.MailMerge_Page_Load_Word, ActionType.JavaScriptFunction, @"SaveAndNavigate('../AMM/MailMerge.aspx?Type=0', false);", true);
            mailMergeMenu.Items.Add("mailMerge-email",  Strings.MailMerge_Page_Load_Email , ActionType.JavaScriptFunction, @"SaveAndNavigate('../AMM/MailMerge.aspx?Type=1', false);", true);


            IWebMenuItem templateMenu = writeMenu.Items.Add("templates", Strings.ActMailmergePlugin_Init_Templates, ActionType.Folder, "", true);
            // The template editor opens in a new window, while the converter goes through
            // SaveAndNavigate.
            templateMenu.Items.Add("manageTemplates", Strings.ActMailmergePlugin_Init_Manage_Templates, ActionType.JavaScriptFunction, "window.open('../BRADEVIOControls/TemplateEditor.aspx', '_blank');", true);
            templateMenu.Items.Add("templateConverter", Strings.TemplateConverter_LoadStrings_Template_Converter, ActionType.JavaScriptFunction, "SaveAndNavigate('../AMM/TemplateConverter.aspx', false);", true);

            // Added last, so it appears after both folders.
            writeMenu.Items.Add("settings", Strings.ActMailmergePlugin_Init_Email_Settings, ActionType.JavaScriptFunction, "SaveAndNavigate('../AMM/EmailSettings.aspx', false);", true);

        }
    }
}
