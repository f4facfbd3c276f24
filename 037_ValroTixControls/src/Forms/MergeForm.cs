using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using ValroTix.Common;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.MailMerge;

namespace ValroTix.Controls
{
    /// <summary>
    /// Mail merge to e-mail of the selected records: each record (with its first linked contact and opportunity) is
    /// merged into the HTML template and sent to the addresses given, with the subject given, through the user's mail
    /// account (014's EmailEngine).
    /// </summary>
    public class MergeForm : XtraForm
    {
        readonly LabelControl lblTo = new LabelControl { Location = new Point(12, 15) };
        readonly TextEdit txtTo = new TextEdit { Location = new Point(120, 12), Size = new Size(260, 20), Name = "txtTo" };
        readonly LabelControl lblSubject = new LabelControl { Location = new Point(12, 45), Text = "Subject" };
        readonly TextEdit txtSubject = new TextEdit { Location = new Point(120, 42), Size = new Size(260, 20), Name = "txtSubject" };
        readonly SimpleButton btnSend = new SimpleButton { Location = new Point(224, 80), Size = new Size(75, 23), Name = "btnSend", Text = "Send" };
        readonly SimpleButton btnClose = new SimpleButton { Location = new Point(305, 80), Size = new Size(75, 23), Name = "btnClose" };

        public MergeForm()
        {
            Name = "MergeForm";
            Text = "Mail Merge";
            lblTo.Text = "To";
            txtTo.ToolTip = Strings.MergeForm_InputBoxForm_Load__Separate_multiple_email_addresses_with_comma_or_semi_colon_;
            btnClose.Text = Strings.CAPTION_Close;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(392, 115);
            Controls.AddRange(new Control[] { lblTo, txtTo, lblSubject, txtSubject, btnSend, btnClose });
            btnSend.Click += (s, e) => Send();
            btnClose.Click += (s, e) => Close();
        }

        public CustomEntityList<CustomSubEntity> RecordsList { get; set; }
        public string TableName { get; set; }
        public string TemplateFile { get; set; }

        void Send()
        {
            try
            {
                string[] recipients = (txtTo.Text ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToArray();
                EmailEngine mail = new EmailEngine();
                mail.ReloadSMTPSettings();
                int sent = 0;
                foreach (CustomSubEntity record in RecordsList)
                {
                    using (MailMergeHelper helper = new MailMergeHelper())
                    {
                        ContactList contacts = record.GetContacts();
                        OpportunityList opportunities = record.GetOpportunities();
                        DataTable table = helper.CreateMergeTable(Launcher.ActFramework.CurrentUser.Contact, contacts.Count > 0 ? contacts[0] : null,
                            opportunities.Count > 0 ? opportunities[0] : null, record, null);
                        string merged = helper.PerformMailMergeWithFormat(TemplateFile, table, DocumentFormat.Html, DocumentFormat.Html, Path.GetTempPath(), Path.GetFileName(TemplateFile));
                        string body = File.ReadAllText(merged);
                        foreach (string recipient in recipients) mail.SendAttachmentEmail(recipient, txtSubject.Text, body, merged);
                        sent++;
                    }
                }
                MessageBox.Show(string.Format("{0} record(s) merged and sent.", sent), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
