/*
 * Hosts a WPF rich text editor inside a WinForms user control, with a toolbar for formatting and
 * optional AI edits. The editor does not exist until the Load handler builds it and places it in
 * Panel1 through an ElementHost. Until then, RtfText and PlainText only buffer their value in
 * pendingText, and assigning richTextBoxUsed applies that buffer. Toolbar clicks change the
 * editor's selection, and the SelectionChanged handler copies the selection's formatting back onto
 * the toolbar. The AI menu items all go through RunAiOperationAsync: it reads the selection or the
 * whole document, sends at most MaxInputChars characters to API.GroqSummarizeAsync, and writes the
 * reply back.
 */
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ColorDialog = System.Windows.Forms.ColorDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using DockStyle = System.Windows.Forms.DockStyle;
using Font = System.Drawing.Font;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.Forms.MessageBox;
using RichTextBox = System.Windows.Controls.RichTextBox;
using ToolStripDropDownMenu = System.Windows.Forms.ToolStripDropDownMenu;
using UserControl = System.Windows.Forms.UserControl;

namespace Seldalin.CallManager
{
	public partial class notesPanel : UserControl
	{
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private Act.UI.ActApplication _actapp;

		/// <summary>
		/// Public field set from outside this control.
		/// </summary>
		public Act.Framework.CustomEntities.CustomSubEntity @record;

		/// <summary>
		/// Host application object; the date stamp handler reads the current user's first and last
		/// name through it.
		/// </summary>
		public virtual Act.UI.ActApplication actapp
		{
			get
			{
				return _actapp;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_actapp = value;
			}
		}

		public string Actfield { get; set; }

		/// <summary>
		/// Load is subscribed before InitializeComponent runs. Any exception thrown by
		/// InitializeComponent is recorded and then cleared, so construction still completes.
		/// </summary>
		public notesPanel()
		{
			Load += notesPanel_Load;
			Actfield = "";
			pendingText = null;
			pendingIsRtf = false;
			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void notesPanel_Load(object sender, EventArgs e)
		{
			// The AI drop-down is shown only when API.CallManagerAiAvailable returns true. Its
			// image and check margins are hidden because its items are text only.
			ToolStrip1.Renderer = new CustomRenderer();
			((ToolStripDropDownMenu)AIToolStripBtn.DropDown).ShowImageMargin = false;
			((ToolStripDropDownMenu)AIToolStripBtn.DropDown).ShowCheckMargin = false;
			AIToolStripBtn.Visible = API.CallManagerAiAvailable();

			// Default font name and size come from the history settings. The size goes through
			// Conversions.ToSingle before the Font is built.
			Font DefaultFont = new Font(My.MySettingsProperty.Settings.historyFontName, Conversions.ToSingle(My.MySettingsProperty.Settings.historyFontSize));
			var fonts = new InstalledFontCollection();
			foreach (var item in fonts.Families)
				fontNameComboBox.Items.Add(item.Name);
			// If this selection raises SelectedIndexChanged, the handler does nothing, because
			// richTextBoxUsed is still null on the first Load.
			fontNameComboBox.SelectedItem = DefaultFont.Name;
			fontSizeDropDown.Text = Conversions.ToString(DefaultFont.Size);

			var richTextBoxUsed = new RichTextBox();
			richTextBoxUsed.SpellCheck.IsEnabled = true;
			richTextBoxUsed.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
			richTextBoxUsed.AcceptsReturn = true;
			richTextBoxUsed.AcceptsTab = true;
			richTextBoxUsed.FontFamily = new FontFamily(DefaultFont.Name);
			// WinForms sizes are in points and WPF sizes are in 1/96-inch units, so a 12 pt
			// setting becomes 12 * 96 / 72 = 16.
			richTextBoxUsed.FontSize = DefaultFont.Size * 96f / 72f;
			richTextBoxUsed.BorderThickness = new Thickness(0);

			// With paragraph margins at zero, pressing Enter starts a line with no extra gap above
			// it.
			var paragraphStyle = new Style(typeof(Paragraph));
			// Remove all margins from Paragraph
			paragraphStyle.Setters.Add(new Setter(Block.MarginProperty, new Thickness(0)));
			// Apply the style to every paragraph in the editor
			richTextBoxUsed.Resources.Add(typeof(Paragraph), paragraphStyle);

			var richTextBoxHost = new ElementHost();
			richTextBoxHost.Dock = DockStyle.Fill;
			richTextBoxHost.Child = richTextBoxUsed;
			Panel1.Controls.Add(richTextBoxHost);
			richTextBoxHost.BringToFront();
			// Goes through the public property, which hooks the editor events and then flushes
			// pendingText. It is the last step, so pending content loads into an editor that is
			// already fully configured.
			this.richTextBoxUsed = richTextBoxUsed;
		}

		private RichTextBox _richTextBoxUsed;
		/// <summary>
		/// Setter moves the PreviewKeyDown and SelectionChanged handlers from the old editor to the
		/// new one. Removing the freshly created KeyEventHandler still works, because delegates
		/// compare equal when their target and method match.
		/// </summary>
		private RichTextBox _richTextBoxEvents
		{
			get
			{
				return _richTextBoxUsed;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var richTextBoxUsedKeyDownEventHandler = new KeyEventHandler(richTextBoxUsed_PreviewKeyDown);
				if (_richTextBoxUsed is not null)
				{
					_richTextBoxUsed.PreviewKeyDown -= richTextBoxUsedKeyDownEventHandler;
					_richTextBoxUsed.SelectionChanged -= richTextBoxUsed_SelectionChanged;
				}

				_richTextBoxUsed = value;
				if (_richTextBoxUsed is not null)
				{
					_richTextBoxUsed.PreviewKeyDown += richTextBoxUsedKeyDownEventHandler;
					_richTextBoxUsed.SelectionChanged += richTextBoxUsed_SelectionChanged;
				}
			}
		}

		/// <summary>
		/// Setting this property also applies any text that was assigned before the editor existed.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RichTextBox richTextBoxUsed
		{
			get
			{
				return _richTextBoxEvents;
			}

			set
			{
				_richTextBoxEvents = value;
				ApplyPendingText();
			}
		}

		/// <summary>
		/// Only this many characters go to the model. ApplyResultToEditor appends the rest of the
		/// text back unchanged.
		/// </summary>
		private const int MaxInputChars = 2000;
		/// <summary>
		/// Token cap for the spelling and rewrite actions; summarize and custom prompts pass 150.
		/// </summary>
		private const int MaxOutputTokens = 300;

		/// <summary>
		/// RTF of the whole document, captured by SaveUndoSnapshot just before an AI edit.
		/// </summary>
		private string _lastRtfSnapshot;

		private void richTextBoxUsed_PreviewKeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// After toggling, the button state is read back from the selection. A selection with mixed
		/// weights returns UnsetValue, which leaves the button unchecked. Focus goes back to the
		/// editor so typing continues there.
		/// </summary>
		private void boldToolStripButton_Click()
		{
			EditingCommands.ToggleBold.Execute(null, richTextBoxUsed);
			var currentWeight = richTextBoxUsed.Selection.GetPropertyValue(TextElement.FontWeightProperty);
			bool isBold = !ReferenceEquals(currentWeight, DependencyProperty.UnsetValue) && currentWeight.Equals(FontWeights.Bold);
			boldToolStripButton.Checked = isBold;
			richTextBoxUsed.Focus();
		}

		private void italicToolStripButton_Click()
		{
			EditingCommands.ToggleItalic.Execute(null, richTextBoxUsed);
			var currentStyle = richTextBoxUsed.Selection.GetPropertyValue(TextElement.FontStyleProperty);
			bool isItalic = !ReferenceEquals(currentStyle, DependencyProperty.UnsetValue) && currentStyle.Equals(FontStyles.Italic);
			italicToolStripButton.Checked = isItalic;
			richTextBoxUsed.Focus();
		}

		/// <summary>
		/// Marked underlined only when the selection's decorations contain the standard underline
		/// entry.
		/// </summary>
		private void underlineToolStripButton_Click()
		{
			EditingCommands.ToggleUnderline.Execute(null, richTextBoxUsed);
			var textDecorations = richTextBoxUsed.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
			bool isUnderlined = false;
			if (!ReferenceEquals(textDecorations, DependencyProperty.UnsetValue))
			{
				if (textDecorations is TextDecorationCollection && ((TextDecorationCollection)textDecorations).Contains(TextDecorations.Underline[0]))
					isUnderlined = true;
			}
			underlineToolStripButton.Checked = isUnderlined;
			richTextBoxUsed.Focus();
		}

		/// <summary>
		/// Only the paragraph at the selection start is aligned. When that position is not inside a
		/// Paragraph, neither the text nor the buttons change.
		/// </summary>
		private void leftAlignToolStripButton_Click()
		{
			var paragraph = richTextBoxUsed.Selection.Start.Paragraph;
			if (paragraph is not null)
			{
				paragraph.TextAlignment = TextAlignment.Left;
				// Update button checked states manually
				leftAlignToolStripButton.Checked = true;
				centerToolStripButton.Checked = false;
				alignRightToolStripButton.Checked = false;
			}
		}

		private void centerToolStripButton_Click()
		{
			var paragraph = richTextBoxUsed.Selection.Start.Paragraph;
			if (paragraph is not null)
			{
				paragraph.TextAlignment = TextAlignment.Center;
				// Update button checked states manually
				leftAlignToolStripButton.Checked = false;
				centerToolStripButton.Checked = true;
				alignRightToolStripButton.Checked = false;
			}
		}

		private void alignRightToolStripButton_Click()
		{
			var paragraph = richTextBoxUsed.Selection.Start.Paragraph;
			if (paragraph is not null)
			{
				paragraph.TextAlignment = TextAlignment.Right;
				// Update button checked states manually
				leftAlignToolStripButton.Checked = false;
				centerToolStripButton.Checked = false;
				alignRightToolStripButton.Checked = true;
			}
		}

		/// <summary>
		/// Copies the selection's formatting onto the toolbar. Mixed values come back as UnsetValue
		/// and leave the related control unchecked or untouched.
		/// </summary>
		private void richTextBoxUsed_SelectionChanged(object sender, RoutedEventArgs e)
		{
			var selection = richTextBoxUsed.Selection;

			// Bold
			var weightValue = selection.GetPropertyValue(TextElement.FontWeightProperty);
			boldToolStripButton.Checked = !ReferenceEquals(weightValue, DependencyProperty.UnsetValue) && weightValue is FontWeight && (FontWeight)weightValue == FontWeights.Bold;

			// Italic
			var styleValue = selection.GetPropertyValue(TextElement.FontStyleProperty);
			italicToolStripButton.Checked = !ReferenceEquals(styleValue, DependencyProperty.UnsetValue) && styleValue is FontStyle && (FontStyle)styleValue == FontStyles.Italic;

			// Underline
			var textDecorations = selection.GetPropertyValue(Inline.TextDecorationsProperty);
			bool isUnderlined = false;
			if (!ReferenceEquals(textDecorations, DependencyProperty.UnsetValue))
			{
				var decorationsCollection = textDecorations as TextDecorationCollection;
				if (decorationsCollection is not null && decorationsCollection.Count > 0)
				{
					isUnderlined = decorationsCollection.Contains(TextDecorations.Underline[0]);
				}
			}
			underlineToolStripButton.Checked = isUnderlined;

			// Font Family
			var fontFamilyValue = selection.GetPropertyValue(TextElement.FontFamilyProperty);
			if (!ReferenceEquals(fontFamilyValue, DependencyProperty.UnsetValue))
			{
				var fontFamily = fontFamilyValue as FontFamily;
				if (fontFamily is not null && !string.Equals(fontNameComboBox.Text, fontFamily.Source, StringComparison.Ordinal))
				{
					fontNameComboBox.Text = fontFamily.Source;
				}
			}

			// Font Size
			var fontSizeValue = selection.GetPropertyValue(TextElement.FontSizeProperty);
			if (!ReferenceEquals(fontSizeValue, DependencyProperty.UnsetValue) && fontSizeValue is double)
			{
				// Converts WPF units back to points, rounding halves away from zero: 16 gives 12,
				// and 14.67 gives 15.
				double fontSizeInPoints = Math.Round(Conversions.ToDouble(fontSizeValue) * 72.0d / 96.0d, 0, MidpointRounding.AwayFromZero);
				string fontSizeText = fontSizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture);
				// The combo box text is written only when it differs, which avoids needless
				// updates while the caret moves.
				if (!string.Equals(fontSizeDropDown.Text, fontSizeText, StringComparison.Ordinal))
				{
					fontSizeDropDown.Text = fontSizeText;
				}
			}

			// Alignment
			var alignmentValue = selection.GetPropertyValue(Block.TextAlignmentProperty);
			// Reset alignment buttons before setting
			leftAlignToolStripButton.Checked = false;
			centerToolStripButton.Checked = false;
			alignRightToolStripButton.Checked = false;
			// A mixed alignment across several paragraphs returns UnsetValue, so all three buttons
			// stay unchecked.
			if (!ReferenceEquals(alignmentValue, DependencyProperty.UnsetValue) && (alignmentValue is TextAlignment))
			{
				switch ((TextAlignment)alignmentValue)
				{
					case TextAlignment.Left:
						{
							leftAlignToolStripButton.Checked = true;
							break;
						}

					case TextAlignment.Center:
						{
							centerToolStripButton.Checked = true;
							break;
						}

					case TextAlignment.Right:
						{
							alignRightToolStripButton.Checked = true;
							break;
						}
				}
			}
			// Checked only when both ends of the selection lie inside a list item.
			bulletPointsToolStripButton.Checked = IsInsideList(selection.Start) && IsInsideList(selection.End);
		}

		/// <summary>
		/// Climbs the logical tree from the pointer's parent element and returns true at the first
		/// ListItem found.
		/// </summary>
		private bool IsInsideList(TextPointer pos)
		{
			for (var parent = pos.Parent; parent != null; parent = LogicalTreeHelper.GetParent(parent))
			{
				if (parent is ListItem)
					return true;
			}
			return false;
		}

		private void fontColorToolStripButton_Click()
		{
			using (ColorDialog colorDialog = new ColorDialog())
			{
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					// Copies the dialog's System.Drawing color into a WPF Color channel by
					// channel, alpha included.
					var wpfColor = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
					richTextBoxUsed.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(wpfColor));
				}
			}
		}

		private void fontHighlightToolstripButton_Click()
		{
			using (ColorDialog colorDialog = new ColorDialog())
			{
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					var wpfColor = Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
					richTextBoxUsed.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, new SolidColorBrush(wpfColor));
				}
			}
		}

		private void fontSizeDropDown_SelectedIndexChanged()
		{
			// Text that does not parse is ignored. Parsed sizes are in points, so "10" is applied
			// as 13.33 WPF units.
			if (richTextBoxUsed is not null && double.TryParse(fontSizeDropDown.Text, out double fontSize))
			{
				double fontSizeInWpfUnits = fontSize * 96.0d / 72.0d;
				richTextBoxUsed.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, fontSizeInWpfUnits);
			}
		}

		private void fontNameComboBox_SelectedIndexChanged()
		{
			if (richTextBoxUsed is not null)
			{
				if (!string.IsNullOrWhiteSpace(fontNameComboBox.Text))
					richTextBoxUsed.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, new FontFamily(fontNameComboBox.Text));
			}
		}

		private void bulletPointsToolStripButton_Click(object sender, EventArgs e)
		{
			EditingCommands.ToggleBullets.Execute(null, richTextBoxUsed);
			var selection = richTextBoxUsed.Selection;
			bool bulletsEnabled = IsInsideList(selection.Start) && IsInsideList(selection.End);
			bulletPointsToolStripButton.Checked = bulletsEnabled;
			richTextBoxUsed.Focus();
		}

		private void datestampToolStripButton_Click()
		{
			try
			{
				// The stamp is the short date, plus "-" and the first letters of the user's first
				// and last names when both are non-empty. With initials A and B it reads
				// "<date>-AB: ".
				string stampText = DateAndTime.Today.ToShortDateString();
				try
				{
					if (!string.Equals(actapp.ActFramework.CurrentUser.Contact.FirstName, "", StringComparison.Ordinal) && !string.Equals(actapp.ActFramework.CurrentUser.Contact.LastName, "", StringComparison.Ordinal))
					{
						string initials = actapp.ActFramework.CurrentUser.Contact.FirstName[0].ToString() + actapp.ActFramework.CurrentUser.Contact.LastName[0].ToString();
						stampText = stampText + "-" + initials + ": ";
					}
					else
					{
						stampText += ": ";
					}
				}
				catch (Exception ex)
				{
					// If reading the user or their names throws, the stamp is just the date
					// followed by ": ".
					ProjectData.SetProjectError(ex);
					stampText += ": ";
					ProjectData.ClearProjectError();
				}

				// The stamp becomes a new first paragraph. It holds a bold run and an empty
				// normal-weight run, and the caret is placed in the empty run so new typing is not
				// bold.
				var notepad = new Paragraph();
				notepad.Inlines.Add(new Run(stampText) { FontWeight = FontWeights.Bold });
				notepad.Inlines.Add(new Run("") { FontWeight = FontWeights.Normal });
				if (richTextBoxUsed.Document.Blocks.FirstBlock is null)
					richTextBoxUsed.Document.Blocks.Add(notepad);
				else
					richTextBoxUsed.Document.Blocks.InsertBefore(richTextBoxUsed.Document.Blocks.FirstBlock, notepad);
				richTextBoxUsed.CaretPosition = notepad.Inlines.LastInline.ContentStart;
				richTextBoxUsed.Focus();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Before the editor exists, the getter returns the buffered text whether it was stored as
		/// RTF or as plain text.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string RtfText
		{
			get
			{
				if (richTextBoxUsed is null)
				{
					return pendingText ?? "";
				}

				return GetRtfFromDocument();
			}

			set
			{
				if (richTextBoxUsed is null)
				{
					pendingText = value;
					pendingIsRtf = true;
					return;
				}
				LoadRtfIntoDocument(value);
			}
		}

		/// <summary>
		/// The setter replaces the whole document with a single unformatted paragraph; null becomes
		/// empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PlainText
		{
			get
			{
				if (richTextBoxUsed is null)
				{
					return pendingText ?? "";
				}

				var range = new TextRange(richTextBoxUsed.Document.ContentStart, richTextBoxUsed.Document.ContentEnd);
				return range.Text;
			}
			set
			{
				if (richTextBoxUsed is null)
				{
					pendingText = value;
					pendingIsRtf = false;
					return;
				}
				richTextBoxUsed.Document.Blocks.Clear();
				richTextBoxUsed.Document.Blocks.Add(new Paragraph(new Run(value ?? string.Empty)));
			}
		}

		// Apply earlier text if it was assigned before the editor existed
		private void ApplyPendingText()
		{
			if (richTextBoxUsed is not null && pendingText is not null)
			{
				// pendingText is cleared before the setter runs, so the buffered value is applied
				// once only.
				string t = pendingText;
				pendingText = null;
				if (pendingIsRtf)
					RtfText = t;
				else
					PlainText = t;
			}
		}

		/// <summary>
		/// Saves the full document as RTF into memory and decodes the bytes as UTF-8, the same
		/// encoding LoadRtfIntoDocument uses.
		/// </summary>
		private string GetRtfFromDocument()
		{
			var range = new TextRange(richTextBoxUsed.Document.ContentStart, richTextBoxUsed.Document.ContentEnd);
			using (var ms = new MemoryStream())
			{
				range.Save(ms, DataFormats.Rtf);
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		private void LoadRtfIntoDocument(string rtf)
		{
			// The document is always cleared first, so null or whitespace input leaves an empty
			// editor.
			richTextBoxUsed.Document.Blocks.Clear();
			if (!string.IsNullOrWhiteSpace(rtf))
			{
				byte[] bytes = Encoding.UTF8.GetBytes(rtf);
				using (var ms = new MemoryStream(bytes))
				{
					var range = new TextRange(richTextBoxUsed.Document.ContentStart, richTextBoxUsed.Document.ContentEnd);
					range.Load(ms, DataFormats.Rtf);
				}
			}
		}

		private void SaveUndoSnapshot()
		{
			_lastRtfSnapshot = GetRtfFromDocument();
		}

		/// <summary>
		/// Uses the selection, or the whole document when the selection is empty or only
		/// whitespace. Returns empty when there is no text, and cuts longer text to the first 2000
		/// characters.
		/// </summary>
		private string GetTrimmedTextToProcess()
		{
			var sel = richTextBoxUsed.Selection;
			var selRange = new TextRange(sel.Start, sel.End);

			string t = selRange.Text;
			if (sel.IsEmpty || string.IsNullOrWhiteSpace(t))
			{
				var rangeAll = new TextRange(richTextBoxUsed.Document.ContentStart, richTextBoxUsed.Document.ContentEnd);
				t = rangeAll.Text;
			}
			if (string.IsNullOrWhiteSpace(t)) return string.Empty;

			if (t.Length > MaxInputChars)
				t = t.Substring(0, MaxInputChars);
			return t;
		}

		// Replace the selection, or the whole editor content, with the AI result
		private void ApplyResultToEditor(string result)
		{
			// Setting TextRange.Text inserts plain text, so formatting in the replaced range is
			// lost. For a 2500-character range, the result plus its last 500 original characters
			// replaces it.
			if (!richTextBoxUsed.Selection.IsEmpty)
			{
				var sel = richTextBoxUsed.Selection;
				var selRange = new TextRange(sel.Start, sel.End);
				string selText = selRange.Text;
				if (selText.Length > MaxInputChars)
					result += selText.Substring(MaxInputChars);
				selRange.Text = result;
			}
			else
			{
				var rangeAll = new TextRange(richTextBoxUsed.Document.ContentStart, richTextBoxUsed.Document.ContentEnd);
				string allText = rangeAll.Text;
				if (allText.Length > MaxInputChars)
					result += allText.Substring(MaxInputChars);
				rangeAll.Text = result;
			}
		}

		private async Task<string> CallAiAsync(string systemPrompt, string userText, int maxTokens)
		{
			// Thin wrapper that passes the system prompt, text and token cap to
			// API.GroqSummarizeAsync.
			string result = await API.GroqSummarizeAsync(systemPrompt, userText, maxTokens);
			return result;
		}

		// Common async runner for AI actions
		private async Task RunAiOperationAsync(string operationLabel, string systemPrompt, int maxTokens)
		{
			// Returns before changing anything when there is no text.
			string text = GetTrimmedTextToProcess();
			if (string.IsNullOrWhiteSpace(text))
			{
				MessageBox.Show("There is no text to process.");
				return;
			}

			SaveUndoSnapshot();

			// The AI button and the editor are disabled while the request runs; the finally block
			// restores them on success, early return or error.
			AIToolStripBtn.Enabled = false;
			AIToolStripBtn.Text = "Working...";
			richTextBoxUsed.IsEnabled = false;
			try
			{
				// Awaited from a UI event, so the code after this line resumes on the UI thread
				// where the editor can be changed.
				string result = await CallAiAsync(systemPrompt, text, maxTokens);
				if (string.IsNullOrWhiteSpace(result))
				{
					MessageBox.Show("No response from model.");
					return;
				}
				richTextBoxUsed.IsEnabled = true;
				ApplyResultToEditor(result);
			}
			catch (Exception ex)
			{
				// Request failures are reported in a message box, and the editor content is left
				// unchanged.
				MessageBox.Show("Error: " + ex.Message);
			}
			finally
			{
				richTextBoxUsed.IsEnabled = true;
				AIToolStripBtn.Enabled = true;
				AIToolStripBtn.Text = "";
			}
		}

		// Menu handlers

		private async void mnuSpellingGrammar_Click()
		{
			// These handlers are async void; RunAiOperationAsync catches request errors itself, so
			// they do not escape to the toolbar.
			string systemPrompt =
				"You correct spelling and grammar without changing the meaning. " +
				"Do not add new information. Return only the corrected text.";
			await RunAiOperationAsync("working...", systemPrompt, MaxOutputTokens);
		}

		private async void mnuRewrite_Click()
		{
			string systemPrompt =
				"Rewrite the text so it is clear, concise, and professional. " +
				"Keep the original meaning and key details. Return only the rewritten text.";
			await RunAiOperationAsync("rewriting...", systemPrompt, MaxOutputTokens);
		}

		private async void mnuSummarize_Click()
		{
			string systemPrompt =
				"Shorten and summarize this text while keeping the important information. " +
				"Use a clear, professional tone. Return only the shortened text.";
			await RunAiOperationAsync("summarizing...", systemPrompt, 150);
		}

		private async void mnuCustom_Click()
		{
			// InputBox returns an empty string on Cancel, which ends the action here. Otherwise
			// the user's text is used as the system prompt.
			string userInstruction = Interaction.InputBox("Describe how you want the AI to modify the text:", "  ");
			if (string.IsNullOrWhiteSpace(userInstruction)) return;

			await RunAiOperationAsync("summarizing...", userInstruction, 150);
		}

		// Shared HTTP client

		private static readonly System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();

		// Text assigned before the editor exists
		private string pendingText = null;
		/// <summary>
		/// Picks whether ApplyPendingText routes the buffered value through RtfText or through
		/// PlainText.
		/// </summary>
		private bool pendingIsRtf = false;
	}
}
