/*
 * Collects a name, job title, phone, extension, mobile and e-mail for a new contact and writes
 * them to a contact record in the host application. The constructor resolves the five contact
 * field descriptors through Module1, and Form1_Load fills the title list from the "Jobtitles" pick
 * list and prefills the phone from the company the contact will belong to. On OK the path depends
 * on the current view: from a contact detail view it arms timer1, calls DuplicateContact and
 * writes the fields to the contact then reported as current; otherwise it creates a contact from
 * the current company, links and saves it, and offers to show it. Every value goes through
 * ApplyFields and Write, which skip missing descriptors and swallow failures.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using Act.UI;
using Act.UI.Contacts;

namespace Seldalin.CallManager
{
	[DesignerGenerated()]
	public class companyMember : Form
	{
		/// <summary>
		/// Load and FormClosed are hooked before InitializeComponent, and the descriptors are
		/// resolved before the form is shown. A lookup that comes back null is tolerated later,
		/// because Write skips null descriptors.
		/// </summary>
		public companyMember(ActApplication HostApplication)
		{
			Load += Form1_Load;
			FormClosed += companyMember_FormClosed;
			// This call is required by the designer.
			InitializeComponent();
			this.HostApplication = HostApplication;
			title = Module1.GetContactField("JOBTITLE", "Title");
			mobile = Module1.GetContactField("MOBILE_PHONE", "Mobile Phone");
			email = Module1.GetContactField("BUSINESS_EMAIL", "E-mail");
			phone = Module1.GetContactField("BUSINESS_PHONE", "Phone");
			extension = Module1.GetContactField("BUSINESS_SUFFIX", "Extension");
			// Add any initialization after the InitializeComponent() call.
		}

		/// <summary>
		/// Supplies the current view name, application state and framework; every handler below
		/// dereferences it without a null check.
		/// </summary>
		public ActApplication HostApplication;
		/// <summary>
		/// Any of these five descriptors may be null; the matching box is then shown but never
		/// written.
		/// </summary>
		public ContactFieldDescriptor title;
		public ContactFieldDescriptor mobile;
		public ContactFieldDescriptor email;
		public ContactFieldDescriptor phone;
		public ContactFieldDescriptor extension;

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// The finally block makes base.Dispose run even if disposing the component container
			// throws.
			try
			{
				if (disposing && components is not null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new Container();
			nameTextBox = new TextBox();
			cancelingButton = new RoundedButton();
			okButton = new RoundedButton();
			PictureBox1 = new PictureBox();
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			ErrorProvider1 = new ErrorProvider(components);
			Label4 = new Label();
			titleComboBox = new ComboBox();
			mobileTextBox = new TextBox();
			emailTextBox = new TextBox();
			phoneTextBox = new TextBox();
			extensionTextBox = new TextBox();
			Label5 = new Label();
			Label6 = new Label();
			Panel1 = new Panel();
			((ISupportInitialize)PictureBox1).BeginInit();
			((ISupportInitialize)ErrorProvider1).BeginInit();
			Panel1.SuspendLayout();
			SuspendLayout();
			// 
			// nameTextBox
			// 
			nameTextBox.BorderStyle = BorderStyle.FixedSingle;
			nameTextBox.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			nameTextBox.Location = new Point(207, 12);
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Size = new Size(198, 23);
			nameTextBox.TabIndex = 0;
			// 
			// cancelingButton
			// 
			cancelingButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelingButton.AutoWidth = false;
			cancelingButton.BackColor = Color.White;
			cancelingButton.BorderTint = Color.FromArgb(0, 85, 143);
			cancelingButton.DialogResult = DialogResult.Cancel;
			cancelingButton.FillTint = Color.White;
			cancelingButton.FlatAppearance.BorderColor = Color.FromArgb(0, 85, 143);
			cancelingButton.FlatStyle = FlatStyle.Flat;
			cancelingButton.Font = new Font("Segoe UI", 9.0f, FontStyle.Bold);
			cancelingButton.ForeColor = Color.FromArgb(0, 85, 143);
			cancelingButton.Interactive = true;
			cancelingButton.LeadingDot = Color.Empty;
			cancelingButton.LeadingImage = null;
			cancelingButton.LeadingImageGap = 12;
			cancelingButton.LeadingImageSize = 24;
			cancelingButton.LeadingPlay = false;
			cancelingButton.Location = new Point(321, 187);
			cancelingButton.Name = "cancelingButton";
			cancelingButton.Radius = 4;
			cancelingButton.Size = new Size(84, 30);
			cancelingButton.TabIndex = 7;
			cancelingButton.Text = "&Cancel";
			cancelingButton.UseVisualStyleBackColor = false;
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.AutoWidth = false;
			okButton.BackColor = Color.FromArgb(0, 85, 143);
			okButton.BorderTint = Color.Empty;
			okButton.DialogResult = DialogResult.Cancel;
			okButton.FillTint = Color.FromArgb(0, 85, 143);
			okButton.FlatAppearance.BorderSize = 0;
			okButton.FlatStyle = FlatStyle.Flat;
			okButton.Font = new Font("Segoe UI", 9.0f, FontStyle.Bold);
			okButton.ForeColor = Color.White;
			okButton.Interactive = true;
			okButton.LeadingDot = Color.Empty;
			okButton.LeadingImage = null;
			okButton.LeadingImageGap = 12;
			okButton.LeadingImageSize = 24;
			okButton.LeadingPlay = false;
			okButton.Location = new Point(231, 187);
			okButton.Name = "okButton";
			okButton.Radius = 4;
			okButton.Size = new Size(84, 30);
			okButton.TabIndex = 6;
			okButton.Text = "&OK";
			okButton.UseVisualStyleBackColor = false;
			// 
			// PictureBox1
			// 
			PictureBox1.Image = My.Resources.Resources.addMember;
			PictureBox1.Location = new Point(12, 12);
			PictureBox1.Name = "PictureBox1";
			PictureBox1.Size = new Size(90, 81);
			PictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			PictureBox1.TabIndex = 7;
			PictureBox1.TabStop = false;
			// 
			// Label1
			// 
			Label1.AutoSize = true;
			Label1.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label1.ForeColor = Color.FromArgb(42, 53, 61);
			Label1.Location = new Point(118, 16);
			Label1.Name = "Label1";
			Label1.Size = new Size(42, 15);
			Label1.TabIndex = 8;
			Label1.Text = "Name:";
			// 
			// Label2
			// 
			Label2.AutoSize = true;
			Label2.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label2.ForeColor = Color.FromArgb(42, 53, 61);
			Label2.Location = new Point(118, 43);
			Label2.Name = "Label2";
			Label2.Size = new Size(33, 15);
			Label2.TabIndex = 9;
			Label2.Text = "Title:";
			// 
			// Label3
			// 
			Label3.AutoSize = true;
			Label3.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label3.ForeColor = Color.FromArgb(42, 53, 61);
			Label3.Location = new Point(118, 151);
			Label3.Name = "Label3";
			Label3.Size = new Size(44, 15);
			Label3.TabIndex = 11;
			Label3.Text = "E-mail:";
			// 
			// ErrorProvider1
			// 
			ErrorProvider1.ContainerControl = this;
			// 
			// Label4
			// 
			Label4.AutoSize = true;
			Label4.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label4.ForeColor = Color.FromArgb(42, 53, 61);
			Label4.Location = new Point(118, 124);
			Label4.Name = "Label4";
			Label4.Size = new Size(47, 15);
			Label4.TabIndex = 13;
			Label4.Text = "Mobile:";
			// 
			// titleComboBox
			// 
			titleComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			titleComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
			titleComboBox.Dock = DockStyle.Fill;
			titleComboBox.FlatStyle = FlatStyle.Flat;
			titleComboBox.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			titleComboBox.FormattingEnabled = true;
			titleComboBox.Location = new Point(0, 0);
			titleComboBox.Name = "titleComboBox";
			titleComboBox.Size = new Size(196, 23);
			titleComboBox.TabIndex = 1;
			// 
			// mobileTextBox
			// 
			mobileTextBox.BorderStyle = BorderStyle.FixedSingle;
			mobileTextBox.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			mobileTextBox.Location = new Point(207, 120);
			mobileTextBox.Name = "mobileTextBox";
			mobileTextBox.Size = new Size(198, 23);
			mobileTextBox.TabIndex = 4;
			// 
			// emailTextBox
			// 
			emailTextBox.BorderStyle = BorderStyle.FixedSingle;
			emailTextBox.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			emailTextBox.Location = new Point(207, 147);
			emailTextBox.Name = "emailTextBox";
			emailTextBox.Size = new Size(198, 23);
			emailTextBox.TabIndex = 5;
			// 
			// phoneTextBox
			// 
			phoneTextBox.BorderStyle = BorderStyle.FixedSingle;
			phoneTextBox.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			phoneTextBox.Location = new Point(207, 66);
			phoneTextBox.Name = "phoneTextBox";
			phoneTextBox.Size = new Size(198, 23);
			phoneTextBox.TabIndex = 2;
			// 
			// extensionTextBox
			// 
			extensionTextBox.BorderStyle = BorderStyle.FixedSingle;
			extensionTextBox.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			extensionTextBox.Location = new Point(207, 93);
			extensionTextBox.Name = "extensionTextBox";
			extensionTextBox.Size = new Size(198, 23);
			extensionTextBox.TabIndex = 3;
			// 
			// Label5
			// 
			Label5.AutoSize = true;
			Label5.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label5.ForeColor = Color.FromArgb(42, 53, 61);
			Label5.Location = new Point(118, 97);
			Label5.Name = "Label5";
			Label5.Size = new Size(60, 15);
			Label5.TabIndex = 17;
			Label5.Text = "Extension:";
			// 
			// Label6
			// 
			Label6.AutoSize = true;
			Label6.Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Label6.ForeColor = Color.FromArgb(42, 53, 61);
			Label6.Location = new Point(118, 70);
			Label6.Name = "Label6";
			Label6.Size = new Size(44, 15);
			Label6.TabIndex = 16;
			Label6.Text = "Phone:";
			// 
			// Panel1
			// 
			Panel1.BorderStyle = BorderStyle.FixedSingle;
			Panel1.Controls.Add(titleComboBox);
			Panel1.Location = new Point(207, 39);
			Panel1.Name = "Panel1";
			Panel1.Size = new Size(198, 23);
			Panel1.TabIndex = 18;
			// 
			// companyMember
			// 
			AcceptButton = okButton;
			AutoScaleDimensions = new SizeF(6.0f, 13.0f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			ClientSize = new Size(420, 229);
			Controls.Add(Panel1);
			Controls.Add(phoneTextBox);
			Controls.Add(extensionTextBox);
			Controls.Add(Label5);
			Controls.Add(Label6);
			Controls.Add(emailTextBox);
			Controls.Add(mobileTextBox);
			Controls.Add(Label4);
			Controls.Add(Label3);
			Controls.Add(Label2);
			Controls.Add(Label1);
			Controls.Add(PictureBox1);
			Controls.Add(cancelingButton);
			Controls.Add(okButton);
			Controls.Add(nameTextBox);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "companyMember";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "New Company Contact";
			TopMost = true;
			((ISupportInitialize)PictureBox1).EndInit();
			((ISupportInitialize)ErrorProvider1).EndInit();
			Panel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		internal virtual TextBox nameTextBox
		{
			get
			{
				return _nameTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_nameTextBox = value;
			}
		}

		private TextBox _nameTextBox;

		internal virtual RoundedButton cancelingButton
		{
			get
			{
				return _cancelingButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The setter moves the Click handler from the old button to the new one, so the
				// assignment in InitializeComponent is what wires cancelingButton_Click.
				EventHandler eventHandler = cancelingButton_Click;
				if (_cancelingButton is not null)
				{
					_cancelingButton.Click -= eventHandler;
				}

				_cancelingButton = value;
				if (_cancelingButton is not null)
				{
					_cancelingButton.Click += eventHandler;
				}
			}
		}

		private RoundedButton _cancelingButton;

		internal virtual RoundedButton okButton
		{
			get
			{
				return _okButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// As with the cancel button, assigning the button here is what attaches
				// okButton_Click.
				EventHandler eventHandler = okButton_Click;
				if (_okButton is not null)
				{
					_okButton.Click -= eventHandler;
				}

				_okButton = value;
				if (_okButton is not null)
				{
					_okButton.Click += eventHandler;
				}
			}
		}

		private RoundedButton _okButton;

		internal virtual PictureBox PictureBox1
		{
			get
			{
				return _PictureBox1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PictureBox1 = value;
			}
		}

		private PictureBox _PictureBox1;

		internal virtual Label Label1
		{
			get
			{
				return _Label1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		private Label _Label1;

		internal virtual Label Label2
		{
			get
			{
				return _Label2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}

		private Label _Label2;

		internal virtual Label Label3
		{
			get
			{
				return _Label3;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label3 = value;
			}
		}

		private Label _Label3;

		internal virtual ErrorProvider ErrorProvider1
		{
			get
			{
				return _ErrorProvider1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ErrorProvider1 = value;
			}
		}

		private ErrorProvider _ErrorProvider1;

		internal virtual Label Label4
		{
			get
			{
				return _Label4;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label4 = value;
			}
		}

		private Label _Label4;

		internal virtual ComboBox titleComboBox
		{
			get
			{
				return _titleComboBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_titleComboBox = value;
			}
		}

		private ComboBox _titleComboBox;

		internal virtual TextBox emailTextBox
		{
			get
			{
				return _emailTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_emailTextBox = value;
			}
		}

		private TextBox _emailTextBox;

		internal virtual TextBox mobileTextBox
		{
			get
			{
				return _mobileTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mobileTextBox = value;
			}
		}

		private TextBox _mobileTextBox;

		internal virtual TextBox phoneTextBox
		{
			get
			{
				return _phoneTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_phoneTextBox = value;
			}
		}

		private TextBox _phoneTextBox;

		internal virtual TextBox extensionTextBox
		{
			get
			{
				return _extensionTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_extensionTextBox = value;
			}
		}

		private TextBox _extensionTextBox;

		internal virtual Label Label5
		{
			get
			{
				return _Label5;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}

		private Label _Label5;

		internal virtual Label Label6
		{
			get
			{
				return _Label6;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}

		private Label _Label6;

		internal virtual Panel Panel1
		{
			get
			{
				return _Panel1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Panel1 = value;
			}
		}

		private Panel _Panel1;

		private void Form1_Load(object sender, EventArgs e)
		{
			// Assigning through the timer1 property attaches Timer1_Tick; the timer stays off
			// until the contact-view branch of okButton_Click enables it.
			timer1 = new Timer();
			timer1.Enabled = false;

			// Both masks are attached before the company phone is copied into phoneTextBox further
			// down.
			Module1.AttachPhoneMask(phoneTextBox);
			Module1.AttachPhoneMask(mobileTextBox);

			try
			{
				// If the pick list is missing the combo box stays empty but still accepts typed
				// text. Any exception is recorded and cleared so the form still opens.
				Act.Framework.PickLists.PickList titles = HostApplication.ActFramework.PickLists.GetPickListByName("Jobtitles");
				if (titles is not null)
				{
					foreach (Act.Framework.PickLists.PickListItem entry in titles.Items)
						titleComboBox.Items.Add(entry.Value);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}

			try
			{
				// The phone box is prefilled only when the descriptor and the company are both
				// found and the stored value is a non-blank string; otherwise it stays empty.
				CompanyFieldDescriptor companyPhoneField = Module1.GetCompanyField("BUSINESS_PHONE", "Phone");
				Company parent = CompanyForNewContact();
				if (companyPhoneField is not null && parent is not null)
				{
					string companyPhone = companyPhoneField.GetValue(parent) as string;
					if (!string.IsNullOrWhiteSpace(companyPhone))
						phoneTextBox.Text = companyPhone;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// In the contact detail view this returns the first company statically linked to the
		/// current contact; in other views it returns the current company. It returns null when
		/// there is no current contact, no linked company, or an exception.
		/// </summary>
		private Company CompanyForNewContact()
		{
			try
			{
				if (Operators.CompareString(HostApplication.CurrentViewName, "Act.UI.IContactDetailView", false) == 0)
				{
					Contact contact = HostApplication.ApplicationState.CurrentContact;
					if (contact is null)
						return null;
					CompanyList parents = HostApplication.ActFramework.Companies.GetCompaniesByStaticContact(contact, null);
					return parents is not null && parents.Count > 0 ? parents[0] : null;
				}

				return HostApplication.ApplicationState.CurrentCompany;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Company result = null;
				ProjectData.ClearProjectError();
				return result;
			}
		}

		public void okButton_Click(object sender, EventArgs e)
		{
			// Only an exactly empty name is rejected. The error icon is set and the form stays
			// open, so the user can correct the name and press OK again.
			if (Operators.CompareString(nameTextBox.Text, "", false) == 0)
			{
				ErrorProvider1.SetError(nameTextBox, "This is a required field");
				return;
			}

			// The form is hidden here and closed at the end of either branch.
			Visible = false;

			if (Operators.CompareString(HostApplication.CurrentViewName, "Act.UI.IContactDetailView", false) == 0)
			{
				// A WinForms timer ticks on the UI thread's message loop, so its single Enter
				// keystroke is sent only once that loop runs again after this handler has armed
				// it.
				timer1.Enabled = true;
				Contact newContact;
				HostApplication.UIContactManager.DuplicateContact(HostApplication.ApplicationState.CurrentContact, out newContact);
				// The current contact is read afresh after DuplicateContact, and the fields are
				// written to whichever contact the application state reports at that point.
				Contact loaded = HostApplication.ApplicationState.CurrentContact;
				loaded.FullName = nameTextBox.Text;
				ApplyFields(loaded);
				Close();
				return;
			}

			// The contact is created from the current company, filled in and linked to that same
			// company, then saved by Update. The view is refreshed before the prompt, and
			// answering Yes opens the new record.
			Contact added = HostApplication.ActFramework.Contacts.CreateContactFromCompany(HostApplication.ApplicationState.CurrentCompany);
			added.FullName = nameTextBox.Text;
			ApplyFields(added);
			added.SetCompanyLink(HostApplication.ApplicationState.CurrentCompany);
			added.Update();
			HostApplication.CurrentView.RefreshView();
			if (MessageBox.Show("New contact (" + added.FullName + ") successfully created.\r\nWould you like to go to the new contact now?", "Create Contact", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				HostApplication.UIContactManager.ShowContact(added);

			Close();
		}

		private void ApplyFields(Contact target)
		{
			// Each Write is independent, so a failing field does not stop the others. For example,
			// "(555) 123-4567" contains neither "+" nor "[", so it is stored through DigitsOf.
			Write(title, target, titleComboBox.Text);
			Write(email, target, emailTextBox.Text);
			// Both phone numbers are stored as digits only, after the mask has formatted them for
			// display; one that a "+" or a "[code]" marks as international keeps it as "+<digits>".
			Write(mobile, target, mobileTextBox.Text.Contains("+") || mobileTextBox.Text.Contains("[") ? Module1.DialableNumber(mobileTextBox.Text) : Module1.DigitsOf(mobileTextBox.Text));
			Write(phone, target, phoneTextBox.Text.Contains("+") || phoneTextBox.Text.Contains("[") ? Module1.DialableNumber(phoneTextBox.Text) : Module1.DigitsOf(phoneTextBox.Text));
			Write(extension, target, extensionTextBox.Text);
		}

		private void Write(ContactFieldDescriptor field, Contact target, string value)
		{
			// A null descriptor or target does nothing. A SetValue exception is recorded and
			// cleared, which leaves that field unchanged without any message.
			if (field is null || target is null)
				return;
			try
			{
				field.SetValue(target, value);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		public virtual Timer timer1
		{
			get
			{
				return _timer1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Swapping timers moves the Tick handler, so only the current timer drives
				// Timer1_Tick.
				EventHandler eventHandler = Timer1_Tick;
				if (_timer1 is not null)
				{
					_timer1.Tick -= eventHandler;
				}

				_timer1 = value;
				if (_timer1 is not null)
				{
					_timer1.Tick += eventHandler;
				}
			}
		}

		private Timer _timer1;

		private void Timer1_Tick(object sender, EventArgs e)
		{
			// Enter goes to whichever window has focus when the tick fires. Disabling the timer
			// right after makes this a one-shot keystroke.
			SendKeys.Send("{Enter}");
			timer1.Enabled = false;
		}

		private void companyMember_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// The null check covers a form closed before Form1_Load created the timer.
				// Stopping and disposing it means no queued tick can send a keystroke after the
				// form is gone.
				if (timer1 is not null)
				{
					timer1.Stop();
					timer1.Dispose();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void cancelingButton_Click(object sender, EventArgs e)
		{
			// Cancel closes the form without writing any field or creating a contact.
			Close();
		}
	}
}
