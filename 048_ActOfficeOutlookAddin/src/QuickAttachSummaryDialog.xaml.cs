using System.Collections.Generic;
using System.Windows;
using Act.Framework;

namespace Act.Office.Outlook.Addin
{
    /// <summary>
    /// The result of a quick attach: the contacts the e-mails were recorded for (matchedListBox, filled by the caller) and
    /// the number of e-mails that matched none, which open in ManageUnmatchedDialog to create or attach contacts for them.
    /// </summary>
    public partial class QuickAttachSummaryDialog : Window
    {
        private readonly List<object> unmatched;
        private readonly ActFramework framework;

        public QuickAttachSummaryDialog(List<object> unmatched, ActFramework af)
        {
            this.unmatched = unmatched;
            framework = af;
            InitializeComponent();
            matchedDescription.Text = Act_Office_Outlook_Addin.QuickAttachMatchedText;
            unmatchedDescription.Text = string.Format(Act_Office_Outlook_Addin.QuickAttachUnmatchedText, unmatched.Count);
            manageUnmatchedButton.Content = Act_Office_Outlook_Addin.ManageUnmatchedButtonText;
            manageUnmatchedButton.IsEnabled = unmatched.Count > 0;
            OKButton.Content = Act_Office_Outlook_Addin.OKButtonText;
        }

        private void manageUnmatchedButton_Click(object sender, RoutedEventArgs e)
        {
            new ManageUnmatchedDialog(unmatched, framework).ShowDialog();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
