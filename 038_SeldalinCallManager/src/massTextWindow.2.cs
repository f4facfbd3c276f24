/*
 * Lets the user send one text message to each contact with a mobile number in the current contact,
 * the current lookup or a chosen group. It appears as a borderless card with three panels that
 * ShowPanel swaps: compose, progress and result. While the user composes, changes to the radios
 * and the group list call UpdateRecipientSummary, which counts matching contacts through the Act
 * framework and then runs UpdateSendEnabled. SendClicked builds a recipient list with duplicate
 * numbers removed, then awaits API.placeText for each recipient. It pauses after every 40 attempts
 * until a minute has passed, and gives up on account-level errors or after three identical
 * failures in a row. Contacts that were not sent to are kept by ID, so the result panel can open
 * them as a lookup in the host application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager;

public class massTextWindow : CardWindow
{
	private const int CardWidth = 380;

	private const int CardHeight = 508;

	private const int HeaderHeight = 40;

	private const int SideMargin = 19;

	private const int BodyWidth = 342;

	private const int ActionTop = 422;

	/// <summary>
	/// Attempts allowed per pacing window. The send loop and EstimateText both work at this rate of
	/// 40 per minute.
	/// </summary>
	private const int SendsPerMinute = 40;

	/// <summary>
	/// A recipient count above this makes SendClicked ask for confirmation through ConfirmLargeSend
	/// before anything is sent.
	/// </summary>
	private const int ConfirmAbove = 250;

	/// <summary>
	/// At or above this count, the confirmation text adds advice about bulk messaging tools.
	/// </summary>
	private const int SuggestMarketingAbove = 500;

	private GlyphButton closeBtn;

	private Panel composePanel;

	private Label sendToLabel;

	private RadioButton contactRadio;

	private RadioButton lookupRadio;

	private RadioButton groupsRadio;

	private Panel groupsFrame;

	private ListBox groupsList;

	private Label countLabel;

	private Label messageLabel;

	private Panel messageFrame;

	private RichTextBox messageBox;

	private RoundedButton sendButton;

	private RoundedButton cancelButton;

	private Panel busyPanel;

	private Label busyLabel;

	private Label busyDetail;

	private RoundedButton stopButton;

	private Panel donePanel;

	private Panel tickIcon;

	private Label sentLabel;

	private LinkLabel unsentLink;

	private RoundedButton doneButton;

	/// <summary>
	/// Set by the Stop and close buttons. The send loop checks it before each message and while
	/// pausing, so a stop takes effect only after the message in flight has returned.
	/// </summary>
	private bool stopRequested;

	/// <summary>
	/// Non-empty once a send has been given up on. It holds the error text from API, and Outcome
	/// then reports that text instead of the counts.
	/// </summary>
	private string abandonedBecause;

	/// <summary>
	/// Number of consecutive failures with the same non-empty error code that ends a send.
	/// </summary>
	private const int SameFailureLimit = 3;

	/// <summary>
	/// Last result of CountWithMobile: -1 when the count could not be made, otherwise the number of
	/// contacts. UpdateSendEnabled blocks sending only at zero.
	/// </summary>
	private int recipientCount;

	/// <summary>
	/// IDs of contacts that failed or were never reached, with no repeats. It is cleared at the
	/// start of each send.
	/// </summary>
	private readonly List<Guid> unsentIds;

	/// <summary>
	/// Set when the window loses focus. The next activation then recounts, because the current
	/// contact or lookup may have changed in the host meanwhile.
	/// </summary>
	private bool wasAway;

	private Act.Framework.Contacts.ContactFieldDescriptor mobileField;

	/// <summary>
	/// Tells "not looked up yet" apart from "looked up and not found", so the field lookup runs at
	/// most once per window.
	/// </summary>
	private bool mobileFieldResolved;

	public massTextWindow()
	{
		stopRequested = false;
		abandonedBecause = "";
		recipientCount = 0;
		unsentIds = new List<Guid>();
		wasAway = false;
		mobileField = null;
		mobileFieldResolved = false;
		FormBorderStyle = FormBorderStyle.None;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new Size(380, 508);
		BackColor = Color.White;
		Font = new Font("Segoe UI", 9.0f);
		DoubleBuffered = true;
		ShowInTaskbar = false;
		HeaderDraggable = true;
		BuildControls();
		ApplyRoundedRegion();
		// Groups load before a starting option is picked. Checking a radio here fires
		// UpdateRecipientSummary, which does nothing until the window handle exists, so the label
		// keeps the placeholder below until Shown recounts.
		LoadGroups();
		PickAStartingOption();
		countLabel.Text = "Checking mobile numbers...";
		base.Shown += delegate
		{
			UpdateRecipientSummary();
		};
		base.Deactivate += delegate
		{
			wasAway = true;
		};
		base.Activated += delegate
		{
			// Recounts only when returning from another window while still composing, so the busy
			// and done panels are left alone.
			if (wasAway && composePanel.Visible)
			{
				wasAway = false;
				UpdateRecipientSummary();
			}
		};
	}

	private void BuildControls()
	{
		BuildHeader(380, 40, "Text message");
		closeBtn = HeaderButton(GlyphButton.Kind.Close, new Point(346, 9));
		closeBtn.Click += delegate
		{
			// Setting the flag ends a running send loop at its next check. Once the await returns,
			// the loop sees IsDisposed and stops without touching controls.
			stopRequested = true;
			Close();
		};
		// All three panels share this location and size below the header, and ShowPanel makes
		// exactly one of them visible.
		composePanel = new Panel
		{
			Location = new Point(0, 40),
			Size = new Size(380, ActionTop + 46),
			BackColor = Color.White
		};
		sendToLabel = new Label
		{
			AutoSize = true,
			Location = new Point(19, 14),
			ForeColor = CardPalette.MutedColor,
			Font = new Font("Segoe UI", 8.25f),
			Text = "SEND TO"
		};
		contactRadio = MakeRadio("Current contact", 36);
		lookupRadio = MakeRadio("Current lookup", 62);
		groupsRadio = MakeRadio("Selected group", 88);
		groupsRadio.CheckedChanged += delegate
		{
			// The list is usable only while its radio is checked. Invalidate repaints the rows so
			// DrawGroupRow switches between the normal and muted colours.
			groupsList.Enabled = groupsRadio.Checked;
			groupsList.Invalidate();
		};
		groupsFrame = new Panel
		{
			Location = new Point(19, 114),
			Size = new Size(342, 132),
			BackColor = Color.White,
			Padding = new Padding(1)
		};
		groupsFrame.Paint += PaintFrameBorder;
		groupsList = new ListBox
		{
			Dock = DockStyle.Fill,
			BorderStyle = BorderStyle.None,
			IntegralHeight = false,
			Sorted = true,
			SelectionMode = SelectionMode.One,
			DrawMode = DrawMode.OwnerDrawFixed,
			ItemHeight = 22,
			Font = new Font("Segoe UI", 9.0f),
			ForeColor = CardPalette.TextColor
		};
		groupsList.DrawItem += DrawGroupRow;
		groupsList.SelectedIndexChanged += delegate
		{
			UpdateRecipientSummary();
		};
		groupsFrame.Controls.Add(groupsList);
		countLabel = new Label
		{
			AutoSize = false,
			Location = new Point(19, 252),
			Size = new Size(342, 18),
			TextAlign = ContentAlignment.MiddleLeft,
			ForeColor = CardPalette.MutedColor,
			Font = new Font("Segoe UI", 9.0f)
		};
		messageLabel = new Label
		{
			AutoSize = true,
			Location = new Point(19, 278),
			ForeColor = CardPalette.MutedColor,
			Font = new Font("Segoe UI", 8.25f),
			Text = "MESSAGE"
		};
		messageFrame = new Panel
		{
			Location = new Point(19, 298),
			Size = new Size(342, 110),
			BackColor = Color.White,
			Padding = new Padding(10, 8, 8, 8)
		};
		messageFrame.Paint += PaintFrameBorder;
		messageBox = new RichTextBox
		{
			Dock = DockStyle.Fill,
			BorderStyle = BorderStyle.None,
			ScrollBars = RichTextBoxScrollBars.Vertical,
			Font = new Font("Segoe UI Emoji", 9.75f),
			ForeColor = CardPalette.TextColor
		};
		messageBox.TextChanged += delegate
		{
			UpdateSendEnabled();
		};
		messageFrame.Controls.Add(messageBox);
		sendButton = new RoundedButton
		{
			Text = "Send message",
			Size = new Size(116, 32),
			Radius = 4,
			Location = new Point(245, ActionTop),
			Font = new Font("Segoe UI", 9f, FontStyle.Bold),
			FillTint = CardPalette.ActBlue,
			ForeColor = Color.White
		};
		sendButton.Click += SendClicked;
		cancelButton = new RoundedButton
		{
			Text = "Cancel",
			Size = new Size(84, 32),
			Radius = 4,
			Location = new Point(153, ActionTop),
			Font = new Font("Segoe UI", 9f, FontStyle.Bold),
			FillTint = Color.White,
			ForeColor = CardPalette.ActBlue,
			BorderTint = CardPalette.ActBlue
		};
		cancelButton.Click += delegate
		{
			Close();
		};
		composePanel.Controls.AddRange(new Control[10] { sendToLabel, contactRadio, lookupRadio, groupsRadio, groupsFrame, countLabel, messageLabel, messageFrame, cancelButton, sendButton });
		busyPanel = new Panel
		{
			Location = new Point(0, 40),
			Size = new Size(380, ActionTop + 46),
			BackColor = Color.White,
			Visible = false
		};
		busyLabel = new Label
		{
			AutoSize = false,
			Location = new Point(19, 120),
			Size = new Size(342, 24),
			TextAlign = ContentAlignment.MiddleCenter,
			ForeColor = CardPalette.TextColor,
			Font = new Font("Segoe UI", 11f)
		};
		busyDetail = new Label
		{
			AutoSize = false,
			Location = new Point(19, 148),
			Size = new Size(342, 44),
			TextAlign = ContentAlignment.TopCenter,
			ForeColor = CardPalette.MutedColor,
			Font = new Font("Segoe UI", 9f)
		};
		stopButton = new RoundedButton
		{
			Text = "Stop",
			Size = new Size(84, 32),
			Radius = 4,
			Location = new Point(277, ActionTop),
			Font = new Font("Segoe UI", 9f, FontStyle.Bold),
			FillTint = Color.White,
			ForeColor = CardPalette.ActBlue,
			BorderTint = CardPalette.ActBlue
		};
		stopButton.Click += delegate
		{
			stopRequested = true;
			stopButton.Text = "Stopping";
			stopButton.Enabled = false;
		};
		busyPanel.Controls.AddRange(new Control[3] { busyLabel, busyDetail, stopButton });
		donePanel = new Panel
		{
			Location = new Point(0, 40),
			Size = new Size(380, ActionTop + 46),
			BackColor = Color.White,
			Visible = false
		};
		tickIcon = new Panel
		{
			Location = new Point(172, 96),
			Size = new Size(36, 36),
			BackColor = Color.White
		};
		tickIcon.Paint += PaintTick;
		sentLabel = new Label
		{
			AutoSize = false,
			Location = new Point(19, 148),
			Size = new Size(342, 60),
			TextAlign = ContentAlignment.TopCenter,
			ForeColor = CardPalette.TextColor,
			Font = new Font("Segoe UI", 9.75f)
		};
		unsentLink = new LinkLabel
		{
			AutoSize = false,
			Location = new Point(19, 216),
			Size = new Size(342, 20),
			TextAlign = ContentAlignment.MiddleCenter,
			Visible = false,
			Font = new Font("Segoe UI", 9f),
			LinkColor = CardPalette.ActBlue,
			ActiveLinkColor = CardPalette.ActBlue,
			LinkBehavior = LinkBehavior.HoverUnderline
		};
		unsentLink.LinkClicked += delegate
		{
			ShowUnsentLookup();
		};
		doneButton = new RoundedButton
		{
			Text = "Done",
			Size = new Size(90, 32),
			Radius = 4,
			Location = new Point(271, ActionTop),
			Font = new Font("Segoe UI", 9f, FontStyle.Bold),
			FillTint = CardPalette.ActBlue,
			ForeColor = Color.White
		};
		doneButton.Click += delegate
		{
			Close();
		};
		donePanel.Controls.AddRange(new Control[4] { tickIcon, sentLabel, unsentLink, doneButton });
		// The close button overlaps the header area, so it is raised above headerPanel to stay
		// clickable.
		Controls.AddRange(new Control[5] { closeBtn, headerPanel, composePanel, busyPanel, donePanel });
		closeBtn.BringToFront();
	}

	private RadioButton MakeRadio(string text, int top)
	{
		RadioButton radioButton = new RadioButton
		{
			AutoSize = true,
			Location = new Point(19, top),
			Text = text,
			Font = new Font("Segoe UI", 9.75f),
			ForeColor = CardPalette.TextColor,
			FlatStyle = FlatStyle.System
		};
		// CheckedChanged fires both for the radio losing the check and the one gaining it.
		// Reacting only to the gaining radio avoids a second recount.
		radioButton.CheckedChanged += delegate
		{
			if (radioButton.Checked)
			{
				UpdateRecipientSummary();
			}
		};
		return radioButton;
	}

	private void DrawGroupRow(object sender, DrawItemEventArgs e)
	{
		// A negative index arrives when there is no item to draw, for example in an empty list.
		if (e.Index < 0)
		{
			return;
		}
		bool enabled = groupsList.Enabled;
		// A kept selection is not highlighted while the list is disabled, so it does not look
		// active.
		bool selected = enabled && (e.State & DrawItemState.Selected) == DrawItemState.Selected;
		using (SolidBrush brush = new SolidBrush(selected ? CardPalette.ActBlue : Color.White))
		{
			e.Graphics.FillRectangle(brush, e.Bounds);
		}
		using SolidBrush textBrush = new SolidBrush((selected ? Color.White : (enabled ? CardPalette.TextColor : CardPalette.MutedColor)));
		using StringFormat stringFormat = new StringFormat();
		stringFormat.LineAlignment = StringAlignment.Center;
		stringFormat.Trimming = StringTrimming.EllipsisCharacter;
		stringFormat.FormatFlags = StringFormatFlags.NoWrap;
		// Text is inset 8 pixels on the left and 4 on the right, and is trimmed with an ellipsis
		// instead of wrapping.
		RectangleF layoutRectangle = new RectangleF(e.Bounds.X + 8, e.Bounds.Y, e.Bounds.Width - 12, e.Bounds.Height);
		e.Graphics.DrawString(Conversions.ToString(groupsList.Items[e.Index]), e.Font, textBrush, layoutRectangle, stringFormat);
	}

	private void LoadGroups()
	{
		// If reading groups fails, the names added so far stay in the list and the window still
		// opens.
		try
		{
			IEnumerator enumerator = Module1.actapp.ActFramework.Groups.GetGroups(null).GetEnumerator();
			while (enumerator.MoveNext())
			{
				Act.Framework.Groups.Group group = (Act.Framework.Groups.Group)enumerator.Current;
				groupsList.Items.Add(group.Name);
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
		// Stays disabled until the group radio is checked.
		groupsList.Enabled = false;
	}

	private void PickAStartingOption()
	{
		// Defaults to the current contact when it has a mobile number. Otherwise that option is
		// disabled and relabelled, and the current lookup is selected instead.
		if (CurrentContactHasMobile())
		{
			contactRadio.Checked = true;
			return;
		}
		contactRadio.Enabled = false;
		contactRadio.Text = "Current contact (no mobile number)";
		lookupRadio.Checked = true;
	}

	private bool CurrentContactHasMobile()
	{
		return !string.IsNullOrWhiteSpace(MobileOf(CurrentContact()));
	}

	private Act.Framework.Contacts.Contact CurrentContact()
	{
		try
		{
			return Module1.actapp.ApplicationState.CurrentContact;
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
			return null;
		}
	}

	private Act.Framework.Contacts.ContactFieldDescriptor MobilePhoneField()
	{
		// The flag is set before the lookup, so a failure is cached as null and the lookup is not
		// retried on later counts.
		if (!mobileFieldResolved)
		{
			mobileFieldResolved = true;
			try
			{
				mobileField = Module1.GetContactFieldDescriptorByDisplayName("Mobile Phone");
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				mobileField = null;
				ProjectData.ClearProjectError();
			}
		}
		return mobileField;
	}

	private string MobileOf(Act.Framework.Contacts.Contact contact)
	{
		// Returns "" when there is no contact or no mobile field, so callers can test the result
		// with IsNullOrWhiteSpace.
		if (contact == null)
		{
			return "";
		}
		Act.Framework.Contacts.ContactFieldDescriptor contactFieldDescriptor = MobilePhoneField();
		if (contactFieldDescriptor == null)
		{
			return "";
		}
		try
		{
			// `as string` gives null for a value that is not a string. Callers treat null and
			// empty alike as having no number.
			return contactFieldDescriptor.GetValue(contact) as string;
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
			return "";
		}
	}

	private void UpdateRecipientSummary()
	{
		// Does nothing before the handle exists, which skips the recounts set off while the
		// constructor picks a starting radio.
		if (base.IsHandleCreated)
		{
			recipientCount = CountWithMobile();
			if (recipientCount < 0)
			{
				// -1 means the mobile field was not found or counting threw, so the label is left
				// blank rather than showing a wrong number.
				countLabel.Text = "";
			}
			else if (recipientCount == 0)
			{
				countLabel.Text = "No contacts with a mobile number in this selection";
			}
			else
			{
				// For example, a count of 1 reads "1 contact with a mobile number  |  under a
				// minute".
				countLabel.Text = Conversions.ToString(recipientCount) + ((recipientCount == 1) ? " contact" : " contacts") + " with a mobile number  |  " + EstimateText(recipientCount);
			}
			UpdateSendEnabled();
		}
	}

	/// <summary>
	/// Counts through the Act framework instead of reading each contact. Numbers shared by several
	/// contacts are each counted here, while Recipients sends once per number, so the real send can
	/// be smaller than the figure shown.
	/// </summary>
	private int CountWithMobile()
	{
		Act.Framework.Contacts.ContactFieldDescriptor contactFieldDescriptor = MobilePhoneField();
		if (contactFieldDescriptor == null)
		{
			return -1;
		}
		try
		{
			if (contactRadio.Checked)
			{
				return CurrentContactHasMobile() ? 1 : 0;
			}
			if (lookupRadio.Checked)
			{
				// Narrows the current contact list to contacts whose mobile field is not empty and
				// counts what remains.
				return Module1.actapp.ActFramework.Lookups.LookupContactsNarrow(Module1.actapp.ApplicationState.CurrentContactList, Act.Framework.Lookups.ValueEnum.fvEmpty, Act.Framework.Lookups.OperatorEnum.opcIsNotEmpty, contactFieldDescriptor).GetContacts(null).Count;
			}
			string text = Conversions.ToString(groupsList.SelectedItem);
			if (text == null)
			{
				return 0;
			}
			IEnumerator enumerator = Module1.actapp.ActFramework.Groups.GetGroups(null).GetEnumerator();
			while (enumerator.MoveNext())
			{
				Act.Framework.Groups.Group group = (Act.Framework.Groups.Group)enumerator.Current;
				// Group names are matched without regard to case, and the first match is counted.
				// If no group matches, the method falls through to return 0.
				if (string.Equals(group.Name, text, StringComparison.OrdinalIgnoreCase))
				{
					return Module1.actapp.ActFramework.Lookups.LookupContactsNarrow(Act.Framework.Lookups.ValueEnum.fvEmpty, Act.Framework.Lookups.OperatorEnum.opcIsNotEmpty, contactFieldDescriptor, group).GetContacts(null).Count;
				}
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
			return -1;
		}
		return 0;
	}

	private string EstimateText(int count)
	{
		// Counts up to 40 fit in the first minute. Above that, minutes = ceiling(count / 40): 41
		// gives 2, so the minutes wording is always plural.
		if (count <= 40)
		{
			return "under a minute";
		}
		int minutes = checked((int)Math.Ceiling((double)count / 40.0));
		if (minutes < 60)
		{
			return "about " + Conversions.ToString(minutes) + " minutes";
		}
		// For example, 2500 gives 63 minutes, shown as "about 1 hour 3 minutes"; 2400 gives
		// exactly "about 1 hour".
		int hours = minutes / 60;
		int restMinutes = minutes % 60;
		string text = "about " + Conversions.ToString(hours) + ((hours == 1) ? " hour" : " hours");
		if (restMinutes > 0)
		{
			text = text + " " + Conversions.ToString(restMinutes) + " minutes";
		}
		return text;
	}

	private void UpdateSendEnabled()
	{
		// Sending needs non-blank text. Each check below can only turn it off, and an unknown
		// count of -1 does not block it.
		bool flag = Operators.CompareString(messageBox.Text.Trim(), "", TextCompare: false) != 0;
		if (recipientCount == 0)
		{
			flag = false;
		}
		if (groupsRadio.Checked && groupsList.SelectedIndex < 0)
		{
			flag = false;
		}
		if (contactRadio.Checked && !contactRadio.Enabled)
		{
			flag = false;
		}
		sendButton.Enabled = flag;
		// A disabled button gets a pale fill colour, because RoundedButton draws its own tint.
		sendButton.FillTint = (flag ? CardPalette.ActBlue : Color.FromArgb(160, 180, 198));
		sendButton.Invalidate();
	}

	private void AddRecipient(List<KeyValuePair<Act.Framework.Contacts.Contact, string>> list, HashSet<string> seen, Act.Framework.Contacts.Contact c)
	{
		string text = MobileOf(c);
		// Numbers are trimmed and compared without regard to case. The first contact holding a
		// number keeps it, and later contacts with the same number are skipped.
		if (!string.IsNullOrWhiteSpace(text) && seen.Add(text.Trim()))
		{
			list.Add(new KeyValuePair<Act.Framework.Contacts.Contact, string>(c, text.Trim()));
		}
	}

	/// <summary>
	/// Builds (contact, mobile number) pairs for the chosen option. If an exception occurs, the
	/// pairs gathered so far are returned, so a partial list can be sent.
	/// </summary>
	private List<KeyValuePair<Act.Framework.Contacts.Contact, string>> Recipients()
	{
		HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		List<KeyValuePair<Act.Framework.Contacts.Contact, string>> list = new List<KeyValuePair<Act.Framework.Contacts.Contact, string>>();
		try
		{
			if (contactRadio.Checked)
			{
				AddRecipient(list, seen, CurrentContact());
			}
			else
			{
				if (lookupRadio.Checked)
				{
					IEnumerator enumerator = Module1.actapp.ApplicationState.CurrentContactList.GetEnumerator();
					while (enumerator.MoveNext())
					{
						Act.Framework.Contacts.Contact c = (Act.Framework.Contacts.Contact)enumerator.Current;
						AddRecipient(list, seen, c);
					}
					// This branch returns from inside the try. The other branches reach the shared
					// return at the end.
					return list;
				}
				string text = Conversions.ToString(groupsList.SelectedItem);
				if (text != null)
				{
					IEnumerator groupEnumerator = Module1.actapp.ActFramework.Groups.GetGroups(null).GetEnumerator();
					// Every group whose name matches is walked. Members of several same-named
					// groups merge, and the seen set drops repeated numbers.
					while (groupEnumerator.MoveNext())
					{
						Act.Framework.Groups.Group group = (Act.Framework.Groups.Group)groupEnumerator.Current;
						if (string.Equals(group.Name, text, StringComparison.OrdinalIgnoreCase))
						{
							IEnumerator contactEnumerator = group.GetContacts(null).GetEnumerator();
							while (contactEnumerator.MoveNext())
							{
								Act.Framework.Contacts.Contact member = (Act.Framework.Contacts.Contact)contactEnumerator.Current;
								AddRecipient(list, seen, member);
							}
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
		return list;
	}

	private async void SendClicked(object sender, EventArgs e)
	{
		string text = messageBox.Text;
		// Whitespace-only text sends nothing. UpdateSendEnabled normally keeps the button disabled
		// in that case.
		if (Operators.CompareString(text.Trim(), "", TextCompare: false) == 0)
		{
			return;
		}
		List<KeyValuePair<Act.Framework.Contacts.Contact, string>> rows = Recipients();
		if (rows.Count == 0)
		{
			// With no recipients, the done panel explains that nothing was sent and the Stop and
			// pacing steps are skipped.
			sentLabel.Text = "Nobody in that selection has a mobile number, so nothing was sent.";
			ShowPanel(donePanel);
		}
		else
		{
			if (rows.Count > 250 && !ConfirmLargeSend(rows.Count))
			{
				return;
			}
			// Resets the state left by any earlier send in this window before the busy panel
			// appears.
			stopRequested = false;
			stopButton.Text = "Stop";
			stopButton.Enabled = true;
			ShowPanel(busyPanel);
			unsentIds.Clear();
			abandonedBecause = "";
			int sent = 0;
			int failed = 0;
			int sameFailures = 0;
			string lastErrorCode = "";
			int sinceLastPause = 0;
			Stopwatch sw = new Stopwatch();
			sw.Start();
			// Stays at rows.Count unless Stop breaks the loop. The rows from stoppedAt onward are
			// then recorded as unsent after the loop.
			int stoppedAt = rows.Count;
			int lastIndex = checked(rows.Count - 1);
			for (int i = 0; i <= lastIndex; i = checked(i + 1))
			{
				if (stopRequested)
				{
					stoppedAt = i;
					break;
				}
				busyLabel.Text = $"Sending {checked(i + 1)} of {rows.Count}";
				// Remaining counts the rows after the current one. For example, with 100 rows and
				// i = 0, 99 are left.
				busyDetail.Text = ProgressDetail(sent, failed, checked(rows.Count - i - 1));
				bool delivered = await API.placeText(rows[i].Key, rows[i].Value, text);
				if (delivered)
				{
					sent = checked(sent + 1);
					sameFailures = 0;
					lastErrorCode = "";
				}
				else
				{
					failed = checked(failed + 1);
					RememberUnsent(rows[i].Key);
					// An account-level error ends the send at once, whatever the earlier codes
					// were.
					if (API.IsAccountLevelSmsError(API.LastSmsErrorCode))
					{
						abandonedBecause = API.LastSmsError;
					}
					else
					{
						// Only identical non-empty codes in a row are counted. For example, codes
						// A, A, A reach 3 and stop the send, while A, B, A stay at 1. An empty
						// code always resets the count to 1, and a success resets it to 0.
						if (Operators.CompareString(API.LastSmsErrorCode, "", TextCompare: false) != 0 && Operators.CompareString(API.LastSmsErrorCode, lastErrorCode, TextCompare: false) == 0)
						{
							sameFailures = checked(sameFailures + 1);
						}
						else
						{
							sameFailures = 1;
							lastErrorCode = API.LastSmsErrorCode;
						}
						if (sameFailures >= 3)
						{
							abandonedBecause = API.LastSmsError;
						}
					}
					if (Operators.CompareString(abandonedBecause, "", TextCompare: false) != 0)
					{
						// When abandoning, every later row is recorded as unsent here. stoppedAt
						// is left at rows.Count, so the link wording says these did not go
						// through.
						for (int rest = checked(i + 1); rest <= lastIndex; rest = checked(rest + 1))
						{
							RememberUnsent(rows[rest].Key);
						}
						break;
					}
				}
				sinceLastPause = checked(sinceLastPause + 1);
				// Failed attempts count toward the 40 as well. No pause follows the last row.
				if (sinceLastPause >= 40 && i < lastIndex)
				{
					// Waits out the rest of the minute since the stopwatch last started. For
					// example, 40 messages taking 15 seconds leave a 45-second pause, and taking
					// over 60 seconds leaves none.
					int waitMilliseconds = checked(60000 - (int)sw.ElapsedMilliseconds);
					if (waitMilliseconds > 0)
					{
						busyDetail.Text = Conversions.ToString(sent) + " sent\r\nPausing so RingCentral's limit is not exceeded";
						DateTime endOfPause = DateTime.UtcNow.AddMilliseconds(waitMilliseconds);
						// Polls every 250 ms instead of one long delay, so Stop or close ends the
						// pause quickly.
						while (DateTime.Compare(DateTime.UtcNow, endOfPause) < 0 && !stopRequested)
						{
							await Task.Delay(250);
						}
					}
					sw.Restart();
					sinceLastPause = 0;
				}
			}
			// The window may have been closed during an await, and its controls must not be
			// touched after disposal.
			if (base.IsDisposed)
			{
				return;
			}
			for (int j = stoppedAt; j <= lastIndex; j = checked(j + 1))
			{
				RememberUnsent(rows[j].Key);
			}
			sentLabel.Text = Outcome(sent, failed, rows.Count);
			unsentLink.Visible = unsentIds.Count > 0;
			// True only when Stop broke the loop. This picks the "were not sent to" wording over
			// "did not go through".
			unsentLink.Text = UnsentLinkText(stoppedAt < rows.Count);
			ShowPanel(donePanel);
			doneButton.Select();
		}
	}

	private string ProgressDetail(int sent, int failed, int remaining)
	{
		string text = Conversions.ToString(sent) + " sent";
		if (failed > 0)
		{
			text = text + ", " + Conversions.ToString(failed) + " failed";
		}
		if (remaining > 0)
		{
			text = text + "\r\n" + EstimateText(remaining) + " left";
		}
		return text;
	}

	private bool ConfirmLargeSend(int count)
	{
		string text = "This sends " + Conversions.ToString(count) + " messages and takes " + EstimateText(count) + ".\r\n\r\nYou can carry on working in Act! while it runs, and you can stop it part way.";
		// Sends of 500 or more add advice about bulk tools and plan limits to the prompt.
		if (count >= 500)
		{
			text += "\r\n\r\nA send this size may be better suited to an email or SMS marketing tool. How many messages an account can send also depends on its RingCentral plan and messaging registration.";
		}
		return MessageBox.Show(this, text, "Send to " + Conversions.ToString(count) + " contacts?", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
	}

	private string Outcome(int sent, int failed, int total)
	{
		// A send that was given up on reports the error text first, plus how many messages had
		// already gone out.
		if (Operators.CompareString(abandonedBecause, "", TextCompare: false) != 0)
		{
			string text = abandonedBecause;
			if (sent > 0)
			{
				text = text + "\r\n" + $"{sent} {((sent == 1) ? "message" : "messages")} went out before it stopped.";
			}
			return text;
		}
		string text2 = $"Your message was sent to {sent} {((sent == 1) ? "contact" : "contacts")}.";
		if (failed > 0)
		{
			text2 = text2 + "\r\n" + $"{failed} did not go through.";
		}
		// Adds the stopped line only when Stop left some rows unattempted. For example, with 100
		// rows, 30 sent and 5 failed, it reports 65 still to send.
		if (stopRequested && checked(sent + failed) < total)
		{
			text2 = text2 + "\r\n" + $"Stopped with {checked(total - sent - failed)} still to send.";
		}
		return text2;
	}

	private void RememberUnsent(Act.Framework.Contacts.Contact contact)
	{
		if (contact == null)
		{
			return;
		}
		try
		{
			// Contains checks the list item by item, which keeps each ID once even when a failed
			// row is later covered again by the stop or abandon ranges.
			if (!unsentIds.Contains(contact.ID))
			{
				unsentIds.Add(contact.ID);
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
	}

	private string UnsentLinkText(bool stopped)
	{
		// The wording switches between one contact and several, and between stopped and failed
		// sends.
		string text = ((unsentIds.Count != 1) ? ("Look up the " + Conversions.ToString(unsentIds.Count) + " contacts that " + (stopped ? "were not sent to" : "did not go through")) : (stopped ? "Look up the contact that was not sent to" : "Look up the contact that did not go through"));
		return text;
	}

	private void ShowUnsentLookup()
	{
		if (unsentIds.Count != 0)
		{
			// The IDs are copied to an array before the delegate runs on the host's thread.
			Guid[] ids = unsentIds.ToArray();
			try
			{
				((Control)Module1.actapp).Invoke(new Action(delegate
				{
					try
					{
						Act.Framework.Contacts.ContactList contactsByID = Module1.actapp.ActFramework.Contacts.GetContactsByID(null, ids);
						Module1.actapp.ApplicationState.SetCurrentContactList(contactsByID);
						// A single contact opens in detail view, while several open as a list.
						if (ids.Length == 1)
						{
							Module1.actapp.UIContactManager.ShowDetailView();
						}
						else
						{
							Module1.actapp.UIContactManager.ShowListView();
						}
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
				}));
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			// The window closes after trying to open the lookup, whether or not that worked.
			Close();
		}
	}

	private void ShowPanel(Panel which)
	{
		composePanel.Visible = which == composePanel;
		busyPanel.Visible = which == busyPanel;
		donePanel.Visible = which == donePanel;
	}

	private void PaintFrameBorder(object sender, PaintEventArgs e)
	{
		Control control = (Control)sender;
		e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		using System.Drawing.Drawing2D.GraphicsPath path = CardWindow.RoundedRectPath(checked(new Rectangle(0, 0, control.Width - 1, control.Height - 1)), 4);
		using Pen pen = new Pen(CardPalette.BorderColor);
		e.Graphics.DrawPath(pen, path);
	}

	private void PaintTick(object sender, PaintEventArgs e)
	{
		Control control = (Control)sender;
		e.Graphics.Clear(control.BackColor);
		e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		using (SolidBrush brush = new SolidBrush(CardPalette.SuccessGreen))
		{
			e.Graphics.FillEllipse(brush, 0, 0, checked(control.Width - 1), checked(control.Height - 1));
		}
		using Pen pen = new Pen(Color.White, 2.6f);
		pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
		pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
		pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
		// The check-mark points are fractions of the width, used for both axes, which fits the
		// square 36 by 36 icon panel.
		float width = control.Width;
		e.Graphics.DrawLines(pen, new PointF[3]
		{
			new PointF(width * 0.28f, width * 0.52f),
			new PointF(width * 0.44f, width * 0.68f),
			new PointF(width * 0.74f, width * 0.34f)
		});
	}
}
