using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
	[DesignerGenerated()]
	public partial class notesPanel : System.Windows.Forms.UserControl
	{
		// UserControl overrides Dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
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

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		// NOTE: The following procedure is required by the Windows Form Designer
		// You can modify it using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(notesPanel));
			ToolStrip1 = new System.Windows.Forms.ToolStrip();
			fontNameComboBox = new System.Windows.Forms.ToolStripComboBox();
			fontSizeDropDown = new System.Windows.Forms.ToolStripComboBox();
			fontColorToolStripButton = new System.Windows.Forms.ToolStripButton();
			fontHighlightToolstripButton = new System.Windows.Forms.ToolStripButton();
			bulletPointsToolStripButton = new System.Windows.Forms.ToolStripButton();
			AIToolStripBtn = new System.Windows.Forms.ToolStripDropDownButton();
			btnFixSpelling = new System.Windows.Forms.ToolStripMenuItem();
			btnRewrite = new System.Windows.Forms.ToolStripMenuItem();
			btnSummarize = new System.Windows.Forms.ToolStripMenuItem();
			btnCustomPrompt = new System.Windows.Forms.ToolStripMenuItem();
			datestampToolStripButton = new System.Windows.Forms.ToolStripButton();
			ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			boldToolStripButton = new System.Windows.Forms.ToolStripButton();
			italicToolStripButton = new System.Windows.Forms.ToolStripButton();
			underlineToolStripButton = new System.Windows.Forms.ToolStripButton();
			ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			leftAlignToolStripButton = new System.Windows.Forms.ToolStripButton();
			centerToolStripButton = new System.Windows.Forms.ToolStripButton();
			alignRightToolStripButton = new System.Windows.Forms.ToolStripButton();
			Panel1 = new System.Windows.Forms.Panel();
			Panel2 = new System.Windows.Forms.Panel();
			ToolStrip1.SuspendLayout();
			Panel1.SuspendLayout();
			SuspendLayout();
			// 
			// ToolStrip1
			// 
			ToolStrip1.AutoSize = false;
			ToolStrip1.BackColor = System.Drawing.Color.White;
			ToolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			ToolStrip1.Font = new System.Drawing.Font("Segoe UI", 8F);
			ToolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
			ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fontNameComboBox, fontSizeDropDown, fontColorToolStripButton, fontHighlightToolstripButton, bulletPointsToolStripButton, AIToolStripBtn, datestampToolStripButton, ToolStripSeparator2, boldToolStripButton, italicToolStripButton, underlineToolStripButton, ToolStripSeparator1, leftAlignToolStripButton, centerToolStripButton, alignRightToolStripButton });
			ToolStrip1.Location = new System.Drawing.Point(0, 0);
			ToolStrip1.Name = "ToolStrip1";
			ToolStrip1.Padding = new System.Windows.Forms.Padding(2);
			ToolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			ToolStrip1.Size = new System.Drawing.Size(563, 26);
			ToolStrip1.TabIndex = 18;
			ToolStrip1.Text = "ToolStrip1";
			// 
			// fontNameComboBox
			// 
			fontNameComboBox.AutoSize = false;
			fontNameComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			fontNameComboBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			fontNameComboBox.Name = "fontNameComboBox";
			fontNameComboBox.Size = new System.Drawing.Size(140, 21);
			fontNameComboBox.Text = "Microsoft Sans Serif";
			// 
			// fontSizeDropDown
			// 
			fontSizeDropDown.AutoSize = false;
			fontSizeDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			fontSizeDropDown.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
			fontSizeDropDown.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22" });
			fontSizeDropDown.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
			fontSizeDropDown.Name = "fontSizeDropDown";
			fontSizeDropDown.Size = new System.Drawing.Size(40, 21);
			fontSizeDropDown.Text = "8";
			// 
			// fontColorToolStripButton
			// 
			fontColorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			fontColorToolStripButton.Image = (System.Drawing.Image)resources.GetObject("fontColorToolStripButton.Image");
			fontColorToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			fontColorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			fontColorToolStripButton.Name = "fontColorToolStripButton";
			fontColorToolStripButton.Size = new System.Drawing.Size(23, 19);
			fontColorToolStripButton.Text = "Font Color";
			// 
			// fontHighlightToolstripButton
			// 
			fontHighlightToolstripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			fontHighlightToolstripButton.Image = (System.Drawing.Image)resources.GetObject("fontHighlightToolstripButton.Image");
			fontHighlightToolstripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			fontHighlightToolstripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			fontHighlightToolstripButton.Name = "fontHighlightToolstripButton";
			fontHighlightToolstripButton.Size = new System.Drawing.Size(23, 19);
			fontHighlightToolstripButton.Text = "Highlight Color";
			fontHighlightToolstripButton.ToolTipText = "Highlight";
			// 
			// bulletPointsToolStripButton
			// 
			bulletPointsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			bulletPointsToolStripButton.Image = (System.Drawing.Image)resources.GetObject("bulletPointsToolStripButton.Image");
			bulletPointsToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			bulletPointsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			bulletPointsToolStripButton.Name = "bulletPointsToolStripButton";
			bulletPointsToolStripButton.Size = new System.Drawing.Size(23, 19);
			bulletPointsToolStripButton.Text = "Bullet Points";
			bulletPointsToolStripButton.ToolTipText = "Bullet Points";
			// 
			// AIToolStripBtn
			// 
			AIToolStripBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			AIToolStripBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { btnFixSpelling, btnRewrite, btnSummarize, btnCustomPrompt });
			AIToolStripBtn.Image = (System.Drawing.Image)resources.GetObject("AIToolStripBtn.Image");
			AIToolStripBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
			AIToolStripBtn.Name = "AIToolStripBtn";
			AIToolStripBtn.Size = new System.Drawing.Size(29, 19);
			AIToolStripBtn.ToolTipText = "AI";
			// 
			// btnFixSpelling
			// 
			btnFixSpelling.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			btnFixSpelling.Name = "btnFixSpelling";
			btnFixSpelling.Size = new System.Drawing.Size(167, 22);
			btnFixSpelling.Text = "Spelling/Grammer";
			// 
			// btnRewrite
			// 
			btnRewrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			btnRewrite.Name = "btnRewrite";
			btnRewrite.Size = new System.Drawing.Size(167, 22);
			btnRewrite.Text = "Rewrite";
			// 
			// btnSummarize
			// 
			btnSummarize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			btnSummarize.Name = "btnSummarize";
			btnSummarize.Size = new System.Drawing.Size(167, 22);
			btnSummarize.Text = "Summarize";
			// 
			// btnCustomPrompt
			// 
			btnCustomPrompt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			btnCustomPrompt.Name = "btnCustomPrompt";
			btnCustomPrompt.Size = new System.Drawing.Size(167, 22);
			btnCustomPrompt.Text = "Custom Prompt...";
			// 
			// datestampToolStripButton
			// 
			datestampToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			datestampToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			datestampToolStripButton.Image = (System.Drawing.Image)resources.GetObject("datestampToolStripButton.Image");
			datestampToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			datestampToolStripButton.Name = "datestampToolStripButton";
			datestampToolStripButton.Size = new System.Drawing.Size(23, 19);
			datestampToolStripButton.Text = "ToolStripButton1";
			datestampToolStripButton.ToolTipText = "Date Stamp";
			// 
			// ToolStripSeparator2
			// 
			ToolStripSeparator2.Name = "ToolStripSeparator2";
			ToolStripSeparator2.Size = new System.Drawing.Size(6, 22);
			// 
			// boldToolStripButton
			// 
			boldToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			boldToolStripButton.Image = (System.Drawing.Image)resources.GetObject("boldToolStripButton.Image");
			boldToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			boldToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			boldToolStripButton.Name = "boldToolStripButton";
			boldToolStripButton.Size = new System.Drawing.Size(23, 19);
			boldToolStripButton.Text = "ToolStripButton1";
			boldToolStripButton.ToolTipText = "Bold";
			// 
			// italicToolStripButton
			// 
			italicToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			italicToolStripButton.Image = (System.Drawing.Image)resources.GetObject("italicToolStripButton.Image");
			italicToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			italicToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			italicToolStripButton.Name = "italicToolStripButton";
			italicToolStripButton.Size = new System.Drawing.Size(23, 19);
			italicToolStripButton.Text = "ToolStripButton2";
			italicToolStripButton.ToolTipText = "Italic";
			// 
			// underlineToolStripButton
			// 
			underlineToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			underlineToolStripButton.Image = (System.Drawing.Image)resources.GetObject("underlineToolStripButton.Image");
			underlineToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			underlineToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			underlineToolStripButton.Name = "underlineToolStripButton";
			underlineToolStripButton.Size = new System.Drawing.Size(23, 19);
			underlineToolStripButton.Text = "ToolStripButton3";
			underlineToolStripButton.ToolTipText = "Underline";
			// 
			// ToolStripSeparator1
			// 
			ToolStripSeparator1.Name = "ToolStripSeparator1";
			ToolStripSeparator1.Size = new System.Drawing.Size(6, 22);
			// 
			// leftAlignToolStripButton
			// 
			leftAlignToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			leftAlignToolStripButton.Image = (System.Drawing.Image)resources.GetObject("leftAlignToolStripButton.Image");
			leftAlignToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			leftAlignToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			leftAlignToolStripButton.Name = "leftAlignToolStripButton";
			leftAlignToolStripButton.Size = new System.Drawing.Size(23, 19);
			leftAlignToolStripButton.Text = "ToolStripButton4";
			leftAlignToolStripButton.ToolTipText = "Align Left";
			// 
			// centerToolStripButton
			// 
			centerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			centerToolStripButton.Image = (System.Drawing.Image)resources.GetObject("centerToolStripButton.Image");
			centerToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			centerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			centerToolStripButton.Name = "centerToolStripButton";
			centerToolStripButton.Size = new System.Drawing.Size(23, 19);
			centerToolStripButton.Text = "ToolStripButton5";
			centerToolStripButton.ToolTipText = "Center";
			// 
			// alignRightToolStripButton
			// 
			alignRightToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			alignRightToolStripButton.Image = (System.Drawing.Image)resources.GetObject("alignRightToolStripButton.Image");
			alignRightToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			alignRightToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			alignRightToolStripButton.Name = "alignRightToolStripButton";
			alignRightToolStripButton.Size = new System.Drawing.Size(23, 19);
			alignRightToolStripButton.Text = "ToolStripButton6";
			alignRightToolStripButton.ToolTipText = "Align Right";
			// 
			// Panel1
			// 
			Panel1.BackColor = System.Drawing.Color.White;
			Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			Panel1.Location = new System.Drawing.Point(0, 27);
			Panel1.Name = "Panel1";
			Panel1.Padding = new System.Windows.Forms.Padding(10);
			Panel1.Size = new System.Drawing.Size(563, 333);
			Panel1.TabIndex = 20;
			// 
			// Panel2
			// 
			Panel2.BackColor = System.Drawing.SystemColors.Control;
			Panel2.Dock = System.Windows.Forms.DockStyle.Top;
			Panel2.Location = new System.Drawing.Point(0, 26);
			Panel2.Name = "Panel2";
			Panel2.Size = new System.Drawing.Size(563, 1);
			Panel2.TabIndex = 21;
			// 
			// notesPanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(Panel1);
			Controls.Add(Panel2);
			Controls.Add(ToolStrip1);
			Name = "notesPanel";
			Size = new System.Drawing.Size(563, 360);
			ToolStrip1.ResumeLayout(false);
			ToolStrip1.PerformLayout();
			Panel1.ResumeLayout(false);
			ResumeLayout(false);
		}

		internal virtual System.Windows.Forms.ToolStrip ToolStrip1 { get; set; }

		private System.Windows.Forms.ToolStripComboBox _fontNameComboBox;

		internal virtual System.Windows.Forms.ToolStripComboBox fontNameComboBox
		{
			get
			{
				return _fontNameComboBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler fontNameComboBox_SelectedIndexChangedEventHandler = (sender, e) => fontNameComboBox_SelectedIndexChanged();
				if (_fontNameComboBox is not null)
				{
					_fontNameComboBox.SelectedIndexChanged -= fontNameComboBox_SelectedIndexChangedEventHandler;
				}

				_fontNameComboBox = value;
				if (_fontNameComboBox is not null)
				{
					_fontNameComboBox.SelectedIndexChanged += fontNameComboBox_SelectedIndexChangedEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripComboBox _fontSizeDropDown;

		internal virtual System.Windows.Forms.ToolStripComboBox fontSizeDropDown
		{
			get
			{
				return _fontSizeDropDown;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler fontSizeDropDown_SelectedIndexChangedEventHandler = (sender, e) => fontSizeDropDown_SelectedIndexChanged();
				if (_fontSizeDropDown is not null)
				{
					_fontSizeDropDown.SelectedIndexChanged -= fontSizeDropDown_SelectedIndexChangedEventHandler;
				}

				_fontSizeDropDown = value;
				if (_fontSizeDropDown is not null)
				{
					_fontSizeDropDown.SelectedIndexChanged += fontSizeDropDown_SelectedIndexChangedEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _fontColorToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton fontColorToolStripButton
		{
			get
			{
				return _fontColorToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler fontColorToolStripButton_ClickEventHandler = (sender, e) => fontColorToolStripButton_Click();
				if (_fontColorToolStripButton is not null)
				{
					_fontColorToolStripButton.Click -= fontColorToolStripButton_ClickEventHandler;
				}

				_fontColorToolStripButton = value;
				if (_fontColorToolStripButton is not null)
				{
					_fontColorToolStripButton.Click += fontColorToolStripButton_ClickEventHandler;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator2 { get; set; }

		private System.Windows.Forms.ToolStripButton _boldToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton boldToolStripButton
		{
			get
			{
				return _boldToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler boldToolStripButton_ClickEventHandler = (sender, e) => boldToolStripButton_Click();
				if (_boldToolStripButton is not null)
				{
					_boldToolStripButton.Click -= boldToolStripButton_ClickEventHandler;
				}

				_boldToolStripButton = value;
				if (_boldToolStripButton is not null)
				{
					_boldToolStripButton.Click += boldToolStripButton_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _italicToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton italicToolStripButton
		{
			get
			{
				return _italicToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler italicToolStripButton_ClickEventHandler = (sender, e) => italicToolStripButton_Click();
				if (_italicToolStripButton is not null)
				{
					_italicToolStripButton.Click -= italicToolStripButton_ClickEventHandler;
				}

				_italicToolStripButton = value;
				if (_italicToolStripButton is not null)
				{
					_italicToolStripButton.Click += italicToolStripButton_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _underlineToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton underlineToolStripButton
		{
			get
			{
				return _underlineToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler underlineToolStripButton_ClickEventHandler = (sender, e) => underlineToolStripButton_Click();
				if (_underlineToolStripButton is not null)
				{
					_underlineToolStripButton.Click -= underlineToolStripButton_ClickEventHandler;
				}

				_underlineToolStripButton = value;
				if (_underlineToolStripButton is not null)
				{
					_underlineToolStripButton.Click += underlineToolStripButton_ClickEventHandler;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator1 { get; set; }

		private System.Windows.Forms.ToolStripButton _leftAlignToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton leftAlignToolStripButton
		{
			get
			{
				return _leftAlignToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler leftAlignToolStripButton_ClickEventHandler = (sender, e) => leftAlignToolStripButton_Click();
				if (_leftAlignToolStripButton is not null)
				{
					_leftAlignToolStripButton.Click -= leftAlignToolStripButton_ClickEventHandler;
				}

				_leftAlignToolStripButton = value;
				if (_leftAlignToolStripButton is not null)
				{
					_leftAlignToolStripButton.Click += leftAlignToolStripButton_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _centerToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton centerToolStripButton
		{
			get
			{
				return _centerToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler centerToolStripButton_ClickEventHandler = (sender, e) => centerToolStripButton_Click();
				if (_centerToolStripButton is not null)
				{
					_centerToolStripButton.Click -= centerToolStripButton_ClickEventHandler;
				}

				_centerToolStripButton = value;
				if (_centerToolStripButton is not null)
				{
					_centerToolStripButton.Click += centerToolStripButton_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _alignRightToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton alignRightToolStripButton
		{
			get
			{
				return _alignRightToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler alignRightToolStripButton_ClickEventHandler = (sender, e) => alignRightToolStripButton_Click();
				if (_alignRightToolStripButton is not null)
				{
					_alignRightToolStripButton.Click -= alignRightToolStripButton_ClickEventHandler;
				}

				_alignRightToolStripButton = value;
				if (_alignRightToolStripButton is not null)
				{
					_alignRightToolStripButton.Click += alignRightToolStripButton_ClickEventHandler;
				}
			}
		}

		internal virtual System.Windows.Forms.Panel Panel1 { get; set; }
		internal virtual System.Windows.Forms.Panel Panel2 { get; set; }

		private System.Windows.Forms.ToolStripButton _datestampToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton datestampToolStripButton
		{
			get
			{
				return _datestampToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler datestampToolStripButton_ClickEventHandler = (sender, e) => datestampToolStripButton_Click();
				if (_datestampToolStripButton is not null)
				{
					_datestampToolStripButton.Click -= datestampToolStripButton_ClickEventHandler;
				}

				_datestampToolStripButton = value;
				if (_datestampToolStripButton is not null)
				{
					_datestampToolStripButton.Click += datestampToolStripButton_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _fontHighlightToolstripButton;

		internal virtual System.Windows.Forms.ToolStripButton fontHighlightToolstripButton
		{
			get
			{
				return _fontHighlightToolstripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler fontHighlightToolstripButton_ClickEventHandler = (sender, e) => fontHighlightToolstripButton_Click();
				if (_fontHighlightToolstripButton is not null)
				{
					_fontHighlightToolstripButton.Click -= fontHighlightToolstripButton_ClickEventHandler;
				}

				_fontHighlightToolstripButton = value;
				if (_fontHighlightToolstripButton is not null)
				{
					_fontHighlightToolstripButton.Click += fontHighlightToolstripButton_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripButton _bulletPointsToolStripButton;

		internal virtual System.Windows.Forms.ToolStripButton bulletPointsToolStripButton
		{
			get
			{
				return _bulletPointsToolStripButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler bulletPointsToolStripButton_ClickEventHandler = bulletPointsToolStripButton_Click;
				if (_bulletPointsToolStripButton is not null)
				{
					_bulletPointsToolStripButton.Click -= bulletPointsToolStripButton_ClickEventHandler;
				}

				_bulletPointsToolStripButton = value;
				if (_bulletPointsToolStripButton is not null)
				{
					_bulletPointsToolStripButton.Click += bulletPointsToolStripButton_ClickEventHandler;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripDropDownButton AIToolStripBtn { get; set; }

		private System.Windows.Forms.ToolStripMenuItem _btnFixSpelling;

		internal virtual System.Windows.Forms.ToolStripMenuItem btnFixSpelling
		{
			get
			{
				return _btnFixSpelling;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler btnFixSpelling_ClickEventHandler = (sender, e) => mnuSpellingGrammar_Click();
				if (_btnFixSpelling is not null)
				{
					_btnFixSpelling.Click -= btnFixSpelling_ClickEventHandler;
				}

				_btnFixSpelling = value;
				if (_btnFixSpelling is not null)
				{
					_btnFixSpelling.Click += btnFixSpelling_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripMenuItem _btnRewrite;

		internal virtual System.Windows.Forms.ToolStripMenuItem btnRewrite
		{
			get
			{
				return _btnRewrite;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler btnRewrite_ClickEventHandler = (sender, e) => mnuRewrite_Click();
				if (_btnRewrite is not null)
				{
					_btnRewrite.Click -= btnRewrite_ClickEventHandler;
				}

				_btnRewrite = value;
				if (_btnRewrite is not null)
				{
					_btnRewrite.Click += btnRewrite_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripMenuItem _btnSummarize;

		internal virtual System.Windows.Forms.ToolStripMenuItem btnSummarize
		{
			get
			{
				return _btnSummarize;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler btnSummarize_ClickEventHandler = (sender, e) => mnuSummarize_Click();
				if (_btnSummarize is not null)
				{
					_btnSummarize.Click -= btnSummarize_ClickEventHandler;
				}

				_btnSummarize = value;
				if (_btnSummarize is not null)
				{
					_btnSummarize.Click += btnSummarize_ClickEventHandler;
				}
			}
		}

		private System.Windows.Forms.ToolStripMenuItem _btnCustomPrompt;

		internal virtual System.Windows.Forms.ToolStripMenuItem btnCustomPrompt
		{
			get
			{
				return _btnCustomPrompt;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler btnCustomPrompt_ClickEventHandler = (sender, e) => mnuCustom_Click();
				if (_btnCustomPrompt is not null)
				{
					_btnCustomPrompt.Click -= btnCustomPrompt_ClickEventHandler;
				}

				_btnCustomPrompt = value;
				if (_btnCustomPrompt is not null)
				{
					_btnCustomPrompt.Click += btnCustomPrompt_ClickEventHandler;
				}
			}
		}
	}
}
