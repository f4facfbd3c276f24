/*
 * Provides a borderless card window for writing and sending one text message to a fixed phone
 * number, and a picture-box button that starts a send from a contact or company field. The window
 * keeps two panels of the same size under its header, a compose panel and a done panel, and shows
 * one at a time. Sending awaits API.placeText. A failure makes the window taller to show an error,
 * and a success switches to the done panel. The button follows Act's current contact and company
 * through events wired in its actapp setter, and on click passes its field name to
 * Module1.sendText.
 */
using Act.Framework.MutableEntities;
using Act.Shared.ComponentModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
	public class textMessageWindow : CardWindow
	{
		/// <summary>
		/// Card geometry in pixels. The methods below write these same values as literals, so the
		/// two must be changed together.
		/// </summary>
		private const int CardWidth = 349;

		private const int CardHeight = 287;

		private const int HeaderHeight = 40;

		private const int SideMargin = 19;

		private const int BodyWidth = 311;

		private const int ActionTop = 200;

		/// <summary>
		/// The number given to the constructor. It is passed to API.placeText and formatted into
		/// the To line and the sent sentence.
		/// </summary>
		private readonly string actNumber;

		private GlyphButton closeBtn;

		private Panel composePanel;

		private Label toLabel;

		private Label messageLabel;

		private Panel messageFrame;

		private RichTextBox messageBox;

		private RoundedButton sendButton;

		private Label errorLabel;

		/// <summary>
		/// Extra height added to the card while an error is shown, and 0 while it is hidden.
		/// ShowSendError sets it and ClearSendError resets it.
		/// </summary>
		private int errorRoom = 0;

		private Panel donePanel;

		private Panel tickIcon;

		private Label sentLabel;

		private LinkLabel anotherLink;

		private RoundedButton doneButton;

		/// <summary>
		/// The order matters: controls must exist before ShowCompose fills them. ApplyRoundedRegion
		/// runs after ClientSize is set, so the region matches the 349 by 287 card.
		/// </summary>
		public textMessageWindow(string phoneNumber)
		{
			this.actNumber = phoneNumber;
			base.FormBorderStyle = FormBorderStyle.None;
			base.StartPosition = FormStartPosition.CenterScreen;
			base.ClientSize = new Size(349, 287);
			base.BackColor = Color.White;
			base.Font = new Font("Segoe UI", 9f);
			base.DoubleBuffered = true;
			base.ShowInTaskbar = false;
			base.HeaderDraggable = true;
			this.BuildControls();
			this.ApplyRoundedRegion();
			this.ShowCompose();
		}

		private void BuildControls()
		{
			this.BuildHeader(349, 40, "Text message");
			this.closeBtn = HeaderButton(GlyphButton.Kind.Close, new Point(315, 9));
			this.closeBtn.Click += delegate
			{
				Close();
			};
			// Starts just below the 40-pixel header and is 247 tall, so 40 + 247 fills the
			// 287-pixel card. donePanel takes the same bounds, and only one of them is visible at
			// a time.
			this.composePanel = new Panel
			{
				Location = new Point(0, 40),
				Size = new Size(349, 247),
				BackColor = Color.White
			};
			this.toLabel = new Label
			{
				AutoSize = false,
				Location = new Point(19, 12),
				Size = new Size(311, 32),
				TextAlign = ContentAlignment.TopLeft,
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI", 9.75f)
			};
			this.messageLabel = new Label
			{
				AutoSize = true,
				Location = new Point(19, 43),
				ForeColor = CardPalette.MutedColor,
				Font = new Font("Segoe UI", 8.25f),
				Text = "MESSAGE"
			};
			this.messageFrame = new Panel
			{
				Location = new Point(19, 66),
				Size = new Size(311, 124),
				BackColor = Color.White,
				Padding = new Padding(10, 8, 8, 8)
			};
			// The frame draws its own rounded border because the rich text box inside it has no
			// border. The padding keeps the text clear of the line.
			this.messageFrame.Paint += PaintFrameBorder;
			this.messageBox = new RichTextBox
			{
				Dock = DockStyle.Fill,
				BorderStyle = BorderStyle.None,
				ScrollBars = RichTextBoxScrollBars.Vertical,
				Font = new Font("Segoe UI Emoji", 9.75f),
				ForeColor = CardPalette.TextColor
			};
			// Every edit hides a previous send error, shrinking the card back, and recomputes
			// whether Send is allowed.
			this.messageBox.TextChanged += delegate
			{
				ClearSendError();
				UpdateSendEnabled();
			};
			this.messageFrame.Controls.Add(this.messageBox);
			this.errorLabel = new Label
			{
				AutoSize = false,
				Location = new Point(19, 196),
				Size = new Size(311, 44),
				Visible = false,
				TextAlign = ContentAlignment.TopLeft,
				ForeColor = CardPalette.DangerRed,
				Font = new Font("Segoe UI", 8.75f)
			};
			this.sendButton = new RoundedButton
			{
				Text = "Send message",
				Size = new Size(116, 32),
				Radius = 4,
				Location = new Point(214, 200),
				Font = new Font("Segoe UI", 9f, FontStyle.Bold),
				FillTint = CardPalette.ActBlue,
				ForeColor = Color.White
			};
			this.sendButton.Click += SendClicked;
			this.composePanel.Controls.AddRange(new Control[]
			{
				this.toLabel,
				this.messageLabel,
				this.messageFrame,
				this.errorLabel,
				this.sendButton
			});
			this.donePanel = new Panel
			{
				Location = new Point(0, 40),
				Size = new Size(349, 247),
				BackColor = Color.White,
				Visible = false
			};
			// 156 + 36 / 2 = 174, which roughly centres the tick in the 349-pixel width.
			this.tickIcon = new Panel
			{
				Location = new Point(156, 26),
				Size = new Size(36, 36),
				BackColor = Color.White
			};
			this.tickIcon.Paint += PaintTick;
			this.sentLabel = new Label
			{
				AutoSize = false,
				Location = new Point(19, 78),
				Size = new Size(311, 46),
				TextAlign = ContentAlignment.TopCenter,
				ForeColor = CardPalette.TextColor,
				Font = new Font("Segoe UI", 9.75f)
			};
			this.anotherLink = new LinkLabel
			{
				AutoSize = false,
				Location = new Point(19, 132),
				Size = new Size(311, 20),
				TextAlign = ContentAlignment.MiddleCenter,
				Text = "Send another message?",
				Font = new Font("Segoe UI", 9f),
				LinkColor = CardPalette.ActBlue,
				ActiveLinkColor = CardPalette.ActBlue,
				LinkBehavior = LinkBehavior.HoverUnderline
			};
			this.anotherLink.LinkClicked += delegate
			{
				ShowCompose();
			};
			this.doneButton = new RoundedButton
			{
				Text = "Done",
				Size = new Size(90, 32),
				Radius = 4,
				Location = new Point(240, 200),
				Font = new Font("Segoe UI", 9f, FontStyle.Bold),
				FillTint = CardPalette.ActBlue,
				ForeColor = Color.White
			};
			this.doneButton.Click += delegate
			{
				Close();
			};
			this.donePanel.Controls.AddRange(new Control[]
			{
				this.tickIcon,
				this.sentLabel,
				this.anotherLink,
				this.doneButton
			});
			// closeBtn is added before headerPanel and then brought to the front, so the header
			// does not cover it.
			this.Controls.AddRange(new Control[]
			{
				this.closeBtn,
				this.headerPanel,
				this.composePanel,
				this.donePanel
			});
			this.closeBtn.BringToFront();
		}

		/// <summary>
		/// Text containing only whitespace counts as empty. For example, "   " trims to "", which
		/// disables the button and gives it the grey tint. Invalidate repaints the button so the
		/// new tint shows.
		/// </summary>
		private void UpdateSendEnabled()
		{
			bool enabled = Operators.CompareString(this.messageBox.Text.Trim(), "", TextCompare: false) != 0;
			this.sendButton.Enabled = enabled;
			this.sendButton.FillTint = (enabled ? CardPalette.ActBlue : Color.FromArgb(160, 180, 198));
			this.sendButton.Invalidate();
		}

		/// <summary>
		/// Sizes the error label to the text wrapped at 311 pixels, and falls back to 30 if
		/// measuring throws. Example: a height of 30 gives a label 34 tall, so errorRoom is 46, the
		/// button moves to 246, the compose panel becomes 293 tall and the client area 349 by 333.
		/// </summary>
		private void ShowSendError(string text)
		{
			if (this.errorLabel != null)
			{
				this.errorLabel.Text = text;
				int height = 30;
				try
				{
					using Graphics graphics = CreateGraphics();
					height = TextRenderer.MeasureText(graphics, text, this.errorLabel.Font, new Size(311, int.MaxValue), TextFormatFlags.WordBreak).Height;
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex2 = ex;
					ProjectData.ClearProjectError();
				}
				this.errorLabel.Height = height + 4;
				this.errorRoom = this.errorLabel.Height + 12;
				this.errorLabel.Visible = true;
				this.sendButton.Top = 200 + this.errorRoom;
				this.composePanel.Height = 287 + this.errorRoom - 40;
				base.ClientSize = new Size(349, 287 + this.errorRoom);
				// The card's height changed, so the rounded region is rebuilt to match.
				this.ApplyRoundedRegion();
			}
		}

		/// <summary>
		/// Does nothing unless an error is showing, so ordinary typing does not resize the window.
		/// Otherwise it restores the fixed 287-pixel layout.
		/// </summary>
		private void ClearSendError()
		{
			if (this.errorLabel != null && this.errorLabel.Visible)
			{
				this.errorLabel.Visible = false;
				this.errorLabel.Text = "";
				this.errorRoom = 0;
				this.sendButton.Top = 200;
				this.composePanel.Height = 247;
				base.ClientSize = new Size(349, 287);
				this.ApplyRoundedRegion();
			}
		}

		/// <summary>
		/// Runs at start-up and from the "Send another message?" link. Clearing the text also fires
		/// TextChanged, and the To line is rebuilt because the current contact may have changed
		/// since the last send.
		/// </summary>
		private void ShowCompose()
		{
			this.ClearSendError();
			this.donePanel.Visible = false;
			this.composePanel.Visible = true;
			this.toLabel.Text = "To: " + this.RecipientLine();
			this.messageBox.Text = "";
			this.UpdateSendEnabled();
			this.messageBox.Select();
		}

		/// <summary>
		/// An async void event handler. The button stays disabled while placeText is awaited, which
		/// blocks a second click during the send.
		/// </summary>
		private async void SendClicked(object sender, EventArgs e)
		{
			string text = this.messageBox.Text;
			if (Operators.CompareString(text.Trim(), "", TextCompare: false) == 0)
			{
				return;
			}
			this.ClearSendError();
			this.sendButton.Enabled = false;
			// Always passes the current contact, even when the company view is open, along with
			// the stored number and the raw, untrimmed text.
			bool sent = await API.placeText(Module1.actapp.ApplicationState.CurrentContact, this.actNumber, text, false, true);
			if (!sent)
			{
				// Shows API.LastSmsError when it is non-empty, and the generic message otherwise.
				// The typed text stays in the box so the user can retry.
				this.ShowSendError((Operators.CompareString(API.LastSmsError, "", TextCompare: false) != 0) ? API.LastSmsError : "Your message failed to send. Please try again.");
				this.sendButton.Enabled = true;
				this.messageBox.Select();
			}
			else
			{
				// After a success the send button stays disabled. It is enabled again only when
				// ShowCompose clears the text and calls UpdateSendEnabled.
				this.sentLabel.Text = this.SentSentence();
				this.composePanel.Visible = false;
				this.donePanel.Visible = true;
				this.doneButton.Select();
			}
		}

		/// <summary>
		/// Draws a one-pixel rounded outline with radius 4. Width - 1 and Height - 1 keep the right
		/// and bottom edges inside the control.
		/// </summary>
		private void PaintFrameBorder(object sender, PaintEventArgs e)
		{
			Control control = (Control)sender;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using GraphicsPath path = CardWindow.RoundedRectPath(new Rectangle(0, 0, control.Width - 1, control.Height - 1), 4);
			using Pen pen = new Pen(CardPalette.BorderColor);
			e.Graphics.DrawPath(pen, path);
		}

		/// <summary>
		/// Paints a green disc with a white check mark. All three points scale with the width, so
		/// the control is expected to be square. At 36 pixels the mark runs through (10.08, 18.72),
		/// (15.84, 24.48) and (26.64, 12.24).
		/// </summary>
		private void PaintTick(object sender, PaintEventArgs e)
		{
			Control control = (Control)sender;
			e.Graphics.Clear(control.BackColor);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (SolidBrush solidBrush = new SolidBrush(CardPalette.SuccessGreen))
			{
				e.Graphics.FillEllipse(solidBrush, 0, 0, control.Width - 1, control.Height - 1);
			}
			using Pen pen = new Pen(Color.White, 2.6f);
			pen.StartCap = LineCap.Round;
			pen.EndCap = LineCap.Round;
			pen.LineJoin = LineJoin.Round;
			float width = (float)control.Width;
			e.Graphics.DrawLines(pen, new PointF[3]
			{
				new PointF(width * 0.28f, width * 0.52f),
				new PointF(width * 0.44f, width * 0.68f),
				new PointF(width * 0.74f, width * 0.34f)
			});
		}

		/// <summary>
		/// In the company detail view, who is the company name and firm stays empty. Otherwise both
		/// come from the current contact. Exceptions are swallowed, leaving whatever was assigned
		/// before the failure.
		/// </summary>
		private void Recipient(ref string who, ref string firm)
		{
			who = "";
			firm = "";
			try
			{
				if (Operators.CompareString(Module1.actapp.CurrentViewName, "Act.UI.ICompanyDetailView", TextCompare: false) == 0)
				{
					who = Module1.actapp.ApplicationState.CurrentCompany.Name;
				}
				else
				{
					who = Module1.actapp.ApplicationState.CurrentContact.FullName;
					firm = Module1.actapp.ApplicationState.CurrentContact.Company;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				ProjectData.ClearProjectError();
			}
			// Nulls become "" so the Trim calls below and the callers' Trim calls cannot fail.
			if (who == null)
			{
				who = "";
			}
			if (firm == null)
			{
				firm = "";
			}
			// A company that matches the name exactly after trimming (case-sensitive) is dropped
			// as a duplicate.
			if (Operators.CompareString(firm.Trim(), who.Trim(), TextCompare: false) == 0)
			{
				firm = "";
			}
		}

		private string RecipientLine()
		{
			string who = "";
			string firm = "";
			Recipient(ref who, ref firm);
			// Gives "name  |  formatted number", with two spaces around the bar, or just the
			// formatted number when there is no name.
			string result = (Operators.CompareString(who.Trim(), "", TextCompare: false) == 0) ? API.FormatPhoneNumberNicely(actNumber) : (who.Trim() + "  |  " + API.FormatPhoneNumberNicely(actNumber));
			return result;
		}

		/// <summary>
		/// Builds "Your message to name at number was successfully sent.", leaving out " to name"
		/// when the name is blank.
		/// </summary>
		private string SentSentence()
		{
			string who = "";
			string text = "";
			Recipient(ref who, ref text);
			string text2 = "Your message";
			if (!string.IsNullOrWhiteSpace(who))
			{
				text2 = text2 + " to " + who.Trim();
			}
			text2 = text2 + " at " + API.FormatPhoneNumberNicely(actNumber) + " was successfully sent.";
			return text2;
		}
	}

	/// <summary>
	/// Marks the class as an Act layout control with its toolbox name and bitmap.
	/// </summary>
	[CustomControl(true)]
	[LayoutToolboxItemFriendlyName]
	[ToolboxBitmap(typeof(callButton), "CompanyTickBox.CheckBox.bmp")]
	public class textButton : PictureBox
	{
		[AccessedThroughProperty("actapp")]
		private Act.UI.ActApplication _actapp;

		[AccessedThroughProperty("textPicture")]
		private PictureBox _textPicture;

		/// <summary>
		/// True when the buttonTheme setting is exactly "Dark". It chooses between the black and
		/// white glyphs.
		/// </summary>
		private bool useDark;

		/// <summary>
		/// The constructor sets this to true, so mouse-leave and hover use the field glyphs even
		/// before UseFieldGlyphs is called.
		/// </summary>
		private bool insideField;

		private string _ActField;

		public string ActField
		{
			get
			{
				return _ActField;
			}
			set
			{
				_ActField = value;
			}
		}

		/// <summary>
		/// The setter detaches both change handlers from the previous application before attaching
		/// them to the new one, so reassigning does not stack handlers.
		/// </summary>
		private Act.UI.ActApplication actapp
		{
			get
			{
				return _actapp;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = delegate
				{
					changingContacts();
				};
				EventHandler obj2 = delegate
				{
					changingCompanies();
				};
				Act.UI.ActApplication actapp = _actapp;
				if (actapp != null)
				{
					actapp.CurrentContactChanged -= obj;
					actapp.CurrentCompanyChanged -= obj2;
				}
				_actapp = value;
				actapp = _actapp;
				if (actapp != null)
				{
					actapp.CurrentContactChanged += obj;
					actapp.CurrentCompanyChanged += obj2;
				}
			}
		}

		/// <summary>
		/// Rewires Click, MouseEnter and MouseLeave the same way whenever the inner picture is
		/// replaced.
		/// </summary>
		private PictureBox textPicture
		{
			get
			{
				return _textPicture;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = textPicture_Click;
				EventHandler value2 = textPicture_Over;
				EventHandler value3 = phonePicture_Leave;
				PictureBox textPicture = _textPicture;
				if (textPicture != null)
				{
					textPicture.Click -= eventHandler;
					textPicture.MouseEnter -= value2;
					textPicture.MouseLeave -= value3;
				}
				_textPicture = value;
				textPicture = _textPicture;
				if (textPicture != null)
				{
					textPicture.Click += eventHandler;
					textPicture.MouseEnter += value2;
					textPicture.MouseLeave += value3;
				}
			}
		}

		private Image IdleImage
		{
			get
			{
				Image result;
				if (insideField)
				{
					result = My.Resources.Resources.text_field;
				}
				else
				{
					Image image;
					if (!useDark)
					{
						image = My.Resources.Resources.text_white;
					}
					else
					{
						Image image2 = My.Resources.Resources.text_black;
						image = image2;
					}
					result = image;
				}
				return result;
			}
		}

		private Image HoverImage
		{
			get
			{
				Image result;
				if (insideField)
				{
					result = My.Resources.Resources.text_field_hover;
				}
				else
				{
					Image green = My.Resources.Resources.text_green;
					result = green;
				}
				return result;
			}
		}

		public static string LayoutToolboxFriendlyName
		{
			get
			{
				return "Text Button";
			}
		}

		/// <summary>
		/// Assigning textPicture here wires its mouse handlers. In design mode the picture is
		/// disabled and no application events are attached.
		/// </summary>
		public textButton(string actfield)
		{
			textPicture = new PictureBox();
			useDark = true;
			insideField = true;
			ActField = actfield;
			useDark = (Operators.CompareString(My.MySettingsProperty.Settings.buttonTheme, "Dark", TextCompare: false) == 0);
			textPicture.Image = (useDark ? My.Resources.Resources.text_black : My.Resources.Resources.text_white);
			if (base.DesignMode)
			{
				textPicture.Enabled = false;
			}
			else
			{
				textPicture.Enabled = true;
				actapp = Act.UI.ActApplication.Instance;
			}
			Controls.Add(textPicture);
		}

		public void UseFieldGlyphs()
		{
			insideField = true;
			textPicture.BackColor = Color.Transparent;
			textPicture.Image = IdleImage;
		}

		public Image Glyph
		{
			get
			{
				return textPicture.Image;
			}
		}

		public void changingContacts()
		{
			updatevisibility();
		}

		public void changingCompanies()
		{
			updatevisibility();
		}

		/// <summary>
		/// Returns false when there is no access token. Otherwise it reads ActField from the
		/// current company in the company detail view, or from the current contact elsewhere, and
		/// returns true when the value is not "". A field name that matches no descriptor gives "",
		/// so the button hides.
		/// </summary>
		public bool WillShow()
		{
			bool result;
			if (Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) == 0)
			{
				result = false;
			}
			else
			{
				result = ((Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", TextCompare: false) != 0) ? (Operators.ConditionalCompareObjectNotEqual(GetValue(actapp.ApplicationState.CurrentContact, ActField), "", TextCompare: false)) : (Operators.ConditionalCompareObjectNotEqual(GetValueC(actapp.ApplicationState.CurrentCompany, ActField), "", TextCompare: false)));
			}
			return result;
		}

		/// <summary>
		/// Depends only on the access token, unlike WillShow, so it returns true even when the
		/// field is empty.
		/// </summary>
		public bool TakesASlot()
		{
			return Operators.CompareString(TokenStore.AccessToken, "", TextCompare: false) != 0;
		}

		/// <summary>
		/// Both branches apply the same rule. A hidden button is also sent to the back, a shown one
		/// brought to the front. Any exception is swallowed and leaves visibility as it was.
		/// </summary>
		public void updatevisibility()
		{
			if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", TextCompare: false) == 0)
			{
				try
				{
					if (!WillShow())
					{
						Visible = false;
						SendToBack();
					}
					else
					{
						Visible = true;
						BringToFront();
					}
					return;
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex2 = ex;
					ProjectData.ClearProjectError();
					return;
				}
			}
			try
			{
				if (!WillShow())
				{
					Visible = false;
					SendToBack();
				}
				else
				{
					Visible = true;
					BringToFront();
				}
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				ProjectData.ClearProjectError();
			}
		}

		private void textPicture_Click(object sender, EventArgs e)
		{
			// Passes the field's display name, not its value.
			Module1.sendText(ActField);
		}

		private void textPicture_Over(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
			textPicture.Image = HoverImage;
		}

		private void phonePicture_Leave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			textPicture.Image = IdleImage;
		}

		/// <summary>
		/// Returns "" when no company field has the given display name, otherwise the descriptor's
		/// value for the record.
		/// </summary>
		public object GetValueC(object table, string fieldname)
		{
			object result;
			Act.Framework.Companies.CompanyFieldDescriptor descriptor = GetCompanyFieldDescriptorByDisplayName(actapp.ActFramework, fieldname);
			if (descriptor == null)
			{
				result = "";
			}
			else
			{
				result = descriptor.GetValue(RuntimeHelpers.GetObjectValue(table));
			}
			return result;
		}

		public object GetValue(object table, string fieldname)
		{
			object result;
			Act.Framework.Contacts.ContactFieldDescriptor descriptor = GetContactFieldDescriptorByDisplayName(actapp.ActFramework, fieldname);
			if (descriptor == null)
			{
				result = "";
			}
			else
			{
				result = descriptor.GetValue(RuntimeHelpers.GetObjectValue(table));
			}
			return result;
		}

		/// <summary>
		/// fieldname must be the display name of an existing contact field, because the lookup
		/// result is used without a null check.
		/// </summary>
		public void SetValue(object table, string fieldname, object newValue)
		{
			GetContactFieldDescriptorByDisplayName(actapp.ActFramework, fieldname).SetValue(RuntimeHelpers.GetObjectValue(table), RuntimeHelpers.GetObjectValue(newValue));
		}

		/// <summary>
		/// Scans every company field descriptor and compares display names after ToUpper, which
		/// makes the match case-insensitive. It returns the first match, or null when none matches
		/// or the array is empty, since a length of 0 gives num = -1 and the loop is skipped.
		/// </summary>
		public static Act.Framework.Companies.CompanyFieldDescriptor GetCompanyFieldDescriptorByDisplayName(Act.Framework.ActFramework HostFramework, string sDisplayName)
		{
			checked
			{
				Act.Framework.Companies.CompanyFieldDescriptor[] companyFieldDescriptors = HostFramework.Companies.GetCompanyFieldDescriptors();
				int num = companyFieldDescriptors.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					Act.Framework.Companies.CompanyFieldDescriptor companyFieldDescriptor = companyFieldDescriptors[i];
					if (Operators.CompareString(sDisplayName.ToUpper(), companyFieldDescriptor.DisplayName.ToUpper(), TextCompare: false) == 0)
					{
						return companyFieldDescriptor;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Does the same case-insensitive, first-match search over contact field descriptors.
		/// </summary>
		public static Act.Framework.Contacts.ContactFieldDescriptor GetContactFieldDescriptorByDisplayName(Act.Framework.ActFramework HostFramework, string sDisplayName)
		{
			checked
			{
				Act.Framework.Contacts.ContactFieldDescriptor[] contactFieldDescriptors = HostFramework.Contacts.GetContactFieldDescriptors();
				int num = contactFieldDescriptors.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					Act.Framework.Contacts.ContactFieldDescriptor contactFieldDescriptor = contactFieldDescriptors[i];
					if (Operators.CompareString(sDisplayName.ToUpper(), contactFieldDescriptor.DisplayName.ToUpper(), TextCompare: false) == 0)
					{
						return contactFieldDescriptor;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Matches on the descriptor's internal Name rather than its DisplayName, and returns the
		/// matching display name string, or null if none matches.
		/// </summary>
		public static string GetContactFieldDescriptorByRealName(Act.Framework.ActFramework HostFramework, string sRealName)
		{
			checked
			{
				Act.Framework.Contacts.ContactFieldDescriptor[] contactFieldDescriptors = HostFramework.Contacts.GetContactFieldDescriptors();
				int num = contactFieldDescriptors.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					Act.Framework.Contacts.ContactFieldDescriptor contactFieldDescriptor = contactFieldDescriptors[i];
					if (Operators.CompareString(sRealName.ToUpper(), contactFieldDescriptor.Name.ToUpper(), TextCompare: false) == 0)
					{
						return contactFieldDescriptor.DisplayName;
					}
				}
				return null;
			}
		}
	}
}
