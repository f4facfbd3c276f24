using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Infragistics.Shared;
using Microsoft.Win32;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides a modifiable list of FontNames which can be used with cell style editors and token wizards, etc.
	/// </summary>
	public class FontNameEditor : EditorWithCombo, IEmbeddableTextBoxListener, ICloneable
	{
		#region Private Constants

		/// <summary>
		/// Point size used for drawn names when the resolved appearance leaves the size at zero.
		/// </summary>
		private const float defaultFontSize = 12;

		#endregion Private Constants

		#region Private Members

		/// <summary>
		/// Sorted installed family names, built lazily by GetFontNameList and cleared when
		/// installed fonts change.
		/// </summary>
		private ArrayList fontNameList = null;

		/// <summary>
		/// Kept in a field so that the same delegate instance added to SystemEvents can later be
		/// removed from it.
		/// </summary>
		private EventHandler installedFontsChangedHandler = null;

		private Bitmap trueTypeFontImage = null;

		private ValueList internalValueList = null;

		private DrawValueListItemEventHandler drawValueListItemHandler = null;

		private bool showFontNamesInFont = true;

		private bool showFontTypeIndicator = true;

		/// <summary>
		/// Set whenever the item list or a display option changes. PopulateValueListWithFontNames
		/// clears it, and the idle handler unhooks itself once it is false.
		/// </summary>
		private bool repopulateValueList = true;

		// We want to delay recalculating this until needed, since the list of font items may change as fonts
		// are added/removed while the editor/valuelist is in use.
		private int longestItemWidth = -1;

		/// <summary>
		/// Index restored when Esc closes the drop-down. It is captured in DoDropDown.
		/// </summary>
		private int selectedIndexBeforeDropDown = -1;

		#endregion Private Members

		#region Constructors
		/// <summary>
		/// Creates a new FontNameEditor
		/// </summary>
		public FontNameEditor() : base()
		{
			this.Initialize();
		}

		/// <summary>
		/// Creates a new FontNameEditor with the associated default owner.
		/// </summary>
		/// <param name="defaultOwner"></param>
		public FontNameEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
			this.Initialize();
		}

		#endregion Constructors

		#region Base class overrides

		#region OnDispose

		/// <summary>
		/// Unhooks the static SystemEvents handler, which would otherwise keep this editor alive. A
		/// failure is only traced, so the draw handler is still detached afterwards.
		/// </summary>
		protected override void OnDispose()
		{
			try
			{
				this.HookIntoInstalledFontsChangedEvent(false);
			}
			catch (Exception e)
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine(e, global::Act.Shared.Diagnostics.TraceCategory.Design, TraceLevel.Info);
			}

			this.InternalValueList.DrawValueListItem -= this.DrawValueListItemHandler;
			this.drawValueListItemHandler = null;

			base.OnDispose();
		}

		#endregion //OnDispose

		#endregion Base class overrides

		#region Private/Internal Methods

		#region GetFontNameList

		/// <summary>
		/// Builds the sorted family-name list once and returns the cached list until
		/// OnInstalledFontsChanged sets it back to null.
		/// </summary>
		internal ArrayList GetFontNameList()
		{
			if (this.fontNameList == null)
			{
				this.fontNameList = new ArrayList(50);

				InstalledFontCollection installedFontCollection = new InstalledFontCollection();
				foreach (FontFamily family in installedFontCollection.Families)
					this.fontNameList.Add(family.Name);

				this.fontNameList.Sort();
			}

			return this.fontNameList;
		}

		#endregion // GetFontNameList

		#region GetFontNameListCount

		/// <summary>
		/// Reads a fresh InstalledFontCollection on each call, so the idle check sees newly
		/// installed or removed fonts that the cached list does not yet contain.
		/// </summary>
		internal int GetFontNameListCount()
		{
			InstalledFontCollection installedFontCollection = new InstalledFontCollection();
			if ( installedFontCollection != null )
				return installedFontCollection.Families.GetLength(0);

			return 0;
		}

		#endregion // GetFontNameListCount

		#region PopulateValueListWithFontNames

		/// <summary>
		/// Does nothing unless repopulateValueList is set. It compares item counts only, so a list
		/// with the same count but different names is kept as it is, and only its contents version
		/// is bumped.
		/// </summary>
		internal void PopulateValueListWithFontNames()
		{
			if (!this.repopulateValueList)
				return;

			// Cleared before the rebuild so that a re-entrant call made while items are being
			// added returns at once.
			this.repopulateValueList = false;

			ArrayList list = this.GetFontNameList();		

			if (this.InternalValueList.ValueListItems.Count == list.Count)
			{
				this.InternalValueList.BumpContentsVersion();
				return;
			}
			
			this.InternalValueList.ValueListItems.Clear(); 
			
			ValueListItem vli = null;

			foreach (string fontName in list)
			{
				vli = this.InternalValueList.ValueListItems.Add(fontName);
				// Only set the font name on the item when the names are to be drawn in their own font
				// so that the font data isn't created needlessly.
				if (this.showFontNamesInFont)
					vli.Appearance.FontData.Name = fontName;
			}

			// Bumps the contents version so that the value list reflects the new items.
			this.InternalValueList.BumpContentsVersion();
		}

		#endregion // PopulateValueListWithFontNames

		#region PermissionsSafeIsFontHumanReadable

		/// <summary>
		/// Asks DrawUtility whether the font is readable, under an UnmanagedCode assert. If that
		/// throws, it falls back to creating the font and checking whether its GDI character set is
		/// the symbol set.
		/// </summary>
		internal bool PermissionsSafeIsFontHumanReadable(string fontName)
		{
			try
			{
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();
				return DrawUtility.IsFontHumanReadable(fontName);
			}
			catch
			{
				Font font = new Font(fontName, 8.25F);
				if (font == null)
					return false;

				int charSet = font.GdiCharSet; 
				// 2 is the GDI symbol character set
				bool isFontHumanReadable = (charSet != 2);

				font.Dispose();

				return isFontHumanReadable;
			}
		}

		#endregion // PermissionsSafeIsFontHumanReadable

		#region GetImageRect

		/// <summary>
		/// Fits the image to the row height minus a 1-pixel margin on each side, keeping the aspect
		/// ratio, and never scales it up. Example: a 20px row with a 32x32 image gives an 18x18
		/// rectangle at left+1, top+1.
		/// </summary>
		private Rectangle GetImageRect( Rectangle bounds, ref Image image )
		{
			if ( image == null )
				return Rectangle.Empty;

			float ratio = (float)image.Width / (float)image.Height;

			Size srcSize = new System.Drawing.Size( image.Width, image.Height );

			Size destImageSize = new Size(
				(int)((bounds.Height - 2) * ratio),
				bounds.Height - 2);

			srcSize.Width = Math.Min(destImageSize.Width, srcSize.Width);
			srcSize.Height = Math.Min(destImageSize.Height, srcSize.Height);

			return new Rectangle(
				bounds.Left + 1,
				bounds.Top + bounds.Height / 2 - srcSize.Height / 2,
				srcSize.Width,
				srcSize.Height );
		}

		#endregion // GetImageRect

		#region LongestItemWidth

		/// <summary>
		/// Measures the widest item once and caches the result until fonts change. It returns -1
		/// when there is no owner control to measure with, and this case is not cached.
		/// </summary>
		private int LongestItemWidth
		{
			get 
			{
				// We want to delay recalculating this until needed, since the list of font items may change as fonts
				// are added/removed while the editor/valuelist is in use.
				if (this.longestItemWidth >= 0)
					return this.longestItemWidth;

				if (this.InternalValueList.Owner.Control == null)
					return -1;

				Graphics g = this.InternalValueList.Owner.Control.CreateGraphics();
				Font defaultFont = new Font(FontFamily.GenericSansSerif.Name, 8.25F );

				Font item_font = null;

				// we will represent the maximum height by the height of the standard
				// font item
				int maxHeight        = 0;
				// Per-item width. For a symbol font this is the name in the default font plus 2,
				// then the sample text in the item's own font.
				int tempItemWidth    = 0;
				
				// Find the maximum width
				//
				foreach (ValueListItem item in this.InternalValueList.ValueListItems)
				{
					tempItemWidth	= 0; 
					maxHeight = 0;
					Size fontItemSize;

					string displayedItem = item.DisplayString;

					if (this.ShowFontNamesInFont)
					{
						// Only show the font name in a font that is human readable
						//
						if ( ! this.PermissionsSafeIsFontHumanReadable(displayedItem) )
						{
							fontItemSize = g.MeasureString(displayedItem, defaultFont).ToSize();
							tempItemWidth += fontItemSize.Width + 2;
							// A symbol font is measured by this readable sample rather than by its
							// glyphs, to match what OnDrawValueListItem draws.
							displayedItem = "AbCdEfGhIj";
							maxHeight = fontItemSize.Height;
						}
					}

					// Gets the font to use for drawing the font name 
					AppearanceData fontNameAppearanceData = item.Appearance.Data;

					AppearancePropFlags flags = AppearancePropFlags.FontData;

					this.InternalValueList.Owner.ResolveValueListAppearance(ref fontNameAppearanceData, flags);

					// We need to account for fontdata a little differently because
					// in some instances we are willing to go with a LogFont object
					if (fontNameAppearanceData.HasFontData)
					{
						if (fontNameAppearanceData.FontData.SizeInPoints == 0)
							fontNameAppearanceData.FontData.SizeInPoints = defaultFontSize;

						item_font = fontNameAppearanceData.FontData.CreateFont(this.InternalValueList.Owner.Control.Font);
					}

					Font fontToUse;
					if ( item_font != null )
						fontToUse = item_font;
					else
						fontToUse = this.InternalValueList.Owner.Control.Font;

					fontItemSize = g.MeasureString(displayedItem, fontToUse).ToSize();
					tempItemWidth += fontItemSize.Width;
					
					// Use the max height of both fonts
					maxHeight = Math.Max(maxHeight, fontItemSize.Height);

					// Don't leak fonts
					if (item_font != null)
					{
						item_font.Dispose();
						item_font = null;
					}

					// Starts from -1, so the first item always replaces it.
					this.longestItemWidth = Math.Max(tempItemWidth, this.longestItemWidth);
				}

				if (this.ShowFontTypeIndicator)
				{
					int imageWidth = this.TrueTypeFontImage.Width;
					// Caps the icon at the last item's height plus 2, the same bound GetImageRect
					// applies to the drawn icon.
					imageWidth = Math.Min(imageWidth, maxHeight + 2);

					// Add the width of the image if the editor shows the font type image
					//
					this.longestItemWidth = this.longestItemWidth + imageWidth; 
				}

				// Cleanup
				//
				g.Dispose();
				defaultFont.Dispose();

				// Get the vertical scrollbar width and add it to the longestItemWidth variable
				// so that if the ValueList has more items than it shows we won't have the ValueList
				// scrollbar cover up the item
				//
				if (this.InternalValueList != null)
				{
					// Reserves room for the vertical scrollbar only when the items exceed the
					// visible row count.
					if (this.InternalValueList.ValueListItems.Count > this.InternalValueList.MaxDropDownItems)
					{
						this.longestItemWidth += SystemInformation.VerticalScrollBarWidth;
					}
				}
				
				return this.longestItemWidth;
			}
		}

		#endregion // LongestItemWidth

		#region InternalOnEmbeddableTextBoxListenerKeyDown

		/// <summary>
		/// With an empty list, navigation keys first load the fonts, so the key acts on a populated
		/// list.
		/// </summary>
		internal protected override void InternalOnEmbeddableTextBoxListenerKeyDown(KeyEventArgs e)
		{
			if (this.InternalValueList.ValueListItems.Count == 0)
			{
				if (this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList)
				{
					if (e.KeyData == Keys.Right || e.KeyData == Keys.Left)
						this.RefreshList();
				}

				if (e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Next ||
					e.KeyData == Keys.Prior || e.KeyData == Keys.Home || e.KeyData == Keys.End)
					this.RefreshList();
			}

			// The user has pressed Esc when the drop down window is visible, so restore
			// the selection from before the drop down and close it.
			//
			if (e.KeyData == Keys.Escape && this.IsDroppedDown)
			{
				if (this.ValueList != null)
				{
					this.ValueList.SelectedItemIndex = this.selectedIndexBeforeDropDown;
					this.ValueList.CloseUp();

					e.Handled = true;
					return;
				}
			}

			// The user has pressed enter and the drop down window isn't visible, so commit the
			// current item to the MRU list.
			//
			if (e.KeyData == Keys.Return )
			{
				// Enter with the list closed records the current font in the MRU list. The key is
				// then consumed so that the base handling does not act on it again.
				if (this.HasMRUList && !this.IsDroppedDown)
				{
					IMRUListProvider mruListProvider = (IMRUListProvider)this;
					ValueListItem currentItem = this.InternalValueList.SelectedItem as ValueListItem;

					if (mruListProvider != null && currentItem != null)
					{
						// Add the item to MRU list and commit it.
						//
						mruListProvider.OnSelectionChangeCommitted(currentItem);

						this.InternalValueList.BumpContentsVersion();

						// consume the key event
						e.Handled = true;
						return;
					}
				}
			}

			base.InternalOnEmbeddableTextBoxListenerKeyDown(e);
		}
		#endregion // InternalOnEmbeddableTextBoxListenerKeyDown

		#region Initialize

		/// <summary>
		/// Hooks are attempted first and their failure is only traced, so the list setup below
		/// still runs.
		/// </summary>
		internal void Initialize()
		{
			try
			{
				try
				{
					this.HookIntoInstalledFontsChangedEvent(true);
					this.HookIntoApplicationIdleEvent(true);
				}
				catch (Exception e)
				{
					global::Act.Shared.Diagnostics.Trace.WriteLine(e, global::Act.Shared.Diagnostics.TraceCategory.Design, TraceLevel.Info);
				}

				this.HasMRUList = true;

				// Twelve visible rows. More items than this adds the scrollbar width in
				// LongestItemWidth.
				this.InternalValueList.MaxDropDownItems = 12;
				this.DrawMode = DrawMode.OwnerDrawFixed;
				this.InternalValueList.DrawMode = this.DrawMode;
				this.MaxMRUItems = 10;

				// -1 means auto width: DropDownListWidthResolved then measures the items through
				// LongestItemWidth.
				this.InternalValueList.DropDownListWidth = -1;
				this.InternalValueList.DrawMode = DrawMode.OwnerDrawFixed;
				this.InternalValueList.DropDownListAlignment = DropDownListAlignment.Left;
				this.InternalValueList.MRUListProvider = this;
				this.InternalValueList.DrawValueListItem += this.DrawValueListItemHandler;
			}
			catch (Exception ex)
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine(ex, global::Act.Shared.Diagnostics.TraceCategory.Design, TraceLevel.Info);
			}
		}

		#endregion // Initialize

		#region HookIntoInstalledFontsChangedEvent

		private void HookIntoInstalledFontsChangedEvent(bool hook)
		{
			if (hook)
				Microsoft.Win32.SystemEvents.InstalledFontsChanged += this.InstalledFontsChangedHandler;
			else
			{
				Microsoft.Win32.SystemEvents.InstalledFontsChanged -= this.InstalledFontsChangedHandler;
				this.installedFontsChangedHandler = null;
			}
		}

		#endregion // HookIntoInstalledFontsChangedEvent

		#region HookIntoApplicationIdleEvent

		private void HookIntoApplicationIdleEvent(bool hook)
		{
			if (hook)
				Application.Idle += new EventHandler(this.OnApplicationIdle);
			else
				Application.Idle -= new EventHandler(this.OnApplicationIdle);
		}

		#endregion // HookIntoApplicationIdleEvent

		#region GetItemFont

		/// <summary>
		/// Returns a font created from fontData and shrunk until its text fits the row height. It
		/// returns false, along with the owner control's font, when fontData yields no font; that
		/// font is not owned and must not be disposed.
		/// </summary>
		private bool GetItemFont(FontData fontData, DrawValueListItemEventArgs args, out Font font, out int itemWidth)
		{
			// create the font described by the font data
			Font returnedFont = fontData.CreateFont(this.InternalValueList.Owner.Control.Font);

			if ( returnedFont == null )
			{
				font = this.InternalValueList.Owner.Control.Font;
				Graphics measureGraphics = this.InternalValueList.Owner.Control.CreateGraphics();
				itemWidth = measureGraphics.MeasureString(args.ValueListItem.DisplayText, font).ToSize().Width;
				measureGraphics.Dispose();

				return false;
			}

			int height = args.DrawItemEventArgs.Bounds.Height;
			Graphics g = this.InternalValueList.Owner.Control.CreateGraphics();

			bool increase = false;

			itemWidth = 0;
			float fOriginalSize = returnedFont.SizeInPoints;

			// Steps down 0.5pt at a time while the text is as tall as the row or taller, stopping
			// at 1pt.
			while (!increase)
			{
				Size textSize = g.MeasureString(args.ValueListItem.DisplayText, returnedFont).ToSize();
				itemWidth = textSize.Width;

				// This is the size in points
				float size = returnedFont.SizeInPoints;

				FontStyle style = returnedFont.Style;
				string family = returnedFont.Name;

				if (textSize.Height >= args.DrawItemEventArgs.Bounds.Height)
				{
					size = returnedFont.SizeInPoints;
					size -= .5f;

					if (size < 1.0F)
					{
						size = 1;
						increase = true;
					}

					// Dispose of the old font, since we won't be using it any more
					if (returnedFont != null)
						returnedFont.Dispose();

					returnedFont = new Font(family, size, style);
				}
				else
				{
					increase = true;

					// We need to redo some size measuring to get the .05 pt increments
					if (fOriginalSize != size)
					{
						// After shrinking, it climbs back in 0.05pt steps inside the last 0.5pt
						// gap and keeps the largest size that fits. Example: 12pt too tall and
						// 11.5pt fits, so sizes 11.5 to 12 are tried.
						for (float f = size; f < size + 0.5F; f = f + 0.05F)
						{
							if (returnedFont != null)
								returnedFont.Dispose();

							returnedFont = new Font(returnedFont.Name, f, style);

							textSize = g.MeasureString(args.ValueListItem.DisplayText, returnedFont).ToSize();

							if (textSize.Height >= args.DrawItemEventArgs.Bounds.Height)
							{
								if (returnedFont != null)
									returnedFont.Dispose();

								returnedFont = new Font(returnedFont.Name, f - .05F, style);
								break;
							}							
						}
					}
				}
			}

			font = returnedFont;
			g.Dispose();

			return true;
		}

		#endregion // GetItemFont

		#endregion Private/Internal Methods

		#region Protected Methods

		#region DoDropDown

		/// <summary>
		/// The order matters. The previous index is saved for Esc, the items are populated before
		/// the width is measured, and the width is never narrower than the edit element plus the
		/// owner's extra width.
		/// </summary>
		protected override bool DoDropDown()
		{
			this.selectedIndexBeforeDropDown = this.ValueList.SelectedItemIndex;
			this.ValueList.Activate(this);
			this.PopulateValueListWithFontNames();
			this.InternalValueList.DropDownListWidth = this.DropDownListWidthResolved;
			int editControlDropDownAdditionalWidth = this.ElementBeingEdited.Owner.GetDropDownListAdditionalWidth(this.ElementBeingEdited.OwnerContext);
			editControlDropDownAdditionalWidth += this.ElementBeingEdited.Rect.Width;
			this.InternalValueList.DropDown.Parent = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
			this.InternalValueList.DropDownListWidth = Math.Max(this.InternalValueList.DropDownListWidth, editControlDropDownAdditionalWidth);
			this.InternalValueList.DropDown.DrawMode = this.DrawMode;

			if (this.ShowFontNamesInFont)
			{
				AppearanceData fontAppData = new AppearanceData();

				AppearancePropFlags flag = AppearancePropFlags.FontSize;
				((IValueListOwner)this).ResolveValueListAppearance(ref fontAppData, flag);

				// A zero size here means nothing resolved it, so the default of 12pt is used.
				if (fontAppData.FontData.SizeInPoints == 0)
					fontAppData.FontData.SizeInPoints = FontNameEditor.defaultFontSize;

				this.InternalValueList.DropDown.Font = new Font(FontFamily.GenericSansSerif, fontAppData.FontData.SizeInPoints);
			}
			else
			{
				IValueListOwner valueListOwner = this;
				if (valueListOwner != null)
				{
					AppearanceData ownerAppData = new AppearanceData();
					AppearancePropFlags ownerFlags = AppearancePropFlags.FontData;
					valueListOwner.ResolveValueListAppearance(ref ownerAppData, ownerFlags);

					if (ownerAppData.HasFontData)
					{
						Font dropDownFont = ownerAppData.CreateFont(this.InternalValueList.DropDown.Font);
						if (dropDownFont != null)
							this.InternalValueList.DropDown.Font = dropDownFont;
					}
					else
					{
						System.Windows.Forms.Control editControl = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
						if (editControl != null)
							this.InternalValueList.DropDown.Font = editControl.Font;
					}
				}
			}

			return base.DoDropDown();
		}
		#endregion DoDropDown

		#region InternalResolveValueListAppearance

		/// <summary>
		/// Takes the owner's appearance when an element is being edited, then fills the remaining
		/// properties with defaults either way.
		/// </summary>
		protected internal override void InternalResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
			if (this.ElementBeingEdited != null)
			{
				this.ElementBeingEdited.Owner.ResolveAppearance(this.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps);

				this.ResolveRemainingDefaults(ref appData, requestedProps);
			}
			else
				this.ResolveRemainingDefaults(ref appData, requestedProps);
		}		

		#endregion InternalResolveValueListAppearance

		#endregion Protected Methods

		#region Public Properties

		#region ShowFontNamesInFont

		/// <summary>
		/// Indicates whether the font names are drawn to be representative of the font before showing it in the ValueList area of the dropdown or not.
		/// </summary>
		public bool ShowFontNamesInFont
		{
			get
			{
				return this.showFontNamesInFont;
			}
			set
			{
				// Rewrites each item's font name, or resets it, so that the per-item fonts match
				// the new setting. It also forces a later repopulate.
				if (value != this.showFontNamesInFont)
				{
					this.showFontNamesInFont = value;

					if (!this.showFontNamesInFont)
					{
						foreach (ValueListItem vli in this.InternalValueList.ValueListItems)
						{
							vli.Appearance.FontData.Reset();
						}
					}
					else
					{
						foreach (ValueListItem vli in this.InternalValueList.ValueListItems)
						{
							vli.Appearance.FontData.Name = vli.DisplayText;
						}
					}

					this.repopulateValueList = true;
				}
			}
		}

		#endregion // ShowFontNamesInFont

		#region ShowFontTypeIndicator

		/// <summary>
		/// Indicates whether a True Type Font type indicator is shown next to each item in the dropdown.
		/// </summary>
		public bool ShowFontTypeIndicator
		{
			get
			{
				return this.showFontTypeIndicator;
			}
			set
			{
				if (value != this.showFontTypeIndicator)
				{
					this.showFontTypeIndicator = value;
					this.repopulateValueList = true;
				}
			}
		}

		#endregion ShowFontTypeIndicator

		#region TrueTypeFontImage

		/// <summary>
		/// Loaded once from the embedded resource next to this type and kept for the editor's
		/// lifetime.
		/// </summary>
		internal Bitmap TrueTypeFontImage
		{
			get 
			{
				if (this.trueTypeFontImage == null)
				{
					Stream trueTypeFontImageStream = base.GetType().Module.Assembly.GetManifestResourceStream(base.GetType(), "TrueTypeFont.ico");
					this.trueTypeFontImage = (Bitmap)Bitmap.FromStream(trueTypeFontImageStream);
					trueTypeFontImageStream.Close();
				}
				return this.trueTypeFontImage;
			}
		}

		#endregion // TrueTypeFontImage

		#region InternalValueList
		/// <summary>
		/// Returns the ValueList associated with this item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual ValueList InternalValueList
		{
			get
			{
				// Created on first access and activated against this editor as its owner.
				if (this.internalValueList == null)
				{
					this.internalValueList = new ValueList();
					((IValueList)this.internalValueList).Activate(this);
				}

				return this.internalValueList;
			}
		}

		#endregion InternalValueList

		#region ValueList
		/// <summary>
		/// Returns the Infragistics.Win.ValueList instance to be used to provide the items that make up the dropdown.
		/// </summary>
		public override IValueList ValueList
		{
			get
			{
				return this.InternalValueList;
			}
		}


		#endregion ValueList

		#region DropDownListWidthResolved

		internal int DropDownListWidthResolved
		{
			get
			{
				// -1 is the auto-width marker set in Initialize.
				if (this.InternalValueList.DropDownListWidth == -1)
					return this.LongestItemWidth;
				else
					return this.InternalValueList.DropDownListWidth;
			}
		}

		#endregion DropDownListWidthResolved

		#endregion Public Properties

		#region Public Methods

		#region IsSymbolFont
		/// <summary>
		/// Returns whether the font is a symbol font.
		/// </summary>
		public bool IsSymbolFont(string fontName)
		{
			return !this.PermissionsSafeIsFontHumanReadable(fontName);
		}
		#endregion IsSymbolFont

		#region RefreshList
		/// <summary>
		/// Refresh the list of fonts that belong to the underlying ValueList so that recently added or removed fonts are repopulated.  
		/// </summary>
		/// <remarks>
		/// <p class='body'>Call this method in cases where you haven't handled the <b>InstalledFontsChanged</b> event from the SystemEvents class.  In all
		/// other situations, the list of fonts will be refreshed automatically.</p>
		/// </remarks>
		public void RefreshList()
		{
			this.repopulateValueList = true;
			this.PopulateValueListWithFontNames();
		}
		#endregion RefreshList

		#region GetValueList

		protected internal override IValueList GetValueList(EmbeddableUIElementBase element)
		{
			return this.ValueList;
		}

		#endregion // GetValueList

		#endregion Public Methods 

		#region Protected Properties

		#region InstalledFontsChangedHandler

		protected EventHandler InstalledFontsChangedHandler
		{
			get
			{
				if (this.installedFontsChangedHandler == null)
					this.installedFontsChangedHandler = new EventHandler(this.OnInstalledFontsChanged);
				return this.installedFontsChangedHandler;
			}
		}

		#endregion // InstalledFontsChangedHandler

		#region DrawValueListItemHandler

		protected DrawValueListItemEventHandler DrawValueListItemHandler
		{
			get
			{
				if (this.drawValueListItemHandler == null)
					this.drawValueListItemHandler = new DrawValueListItemEventHandler(this.OnDrawValueListItem);

				return this.drawValueListItemHandler;
			}
		}

		#endregion //DrawValueListItemHandler

		#endregion Protected Properties

		#region Event Handlers

		#region OnInstalledFontsChanged

		/// <summary>
		/// Drops the cached names and the width so the next use rebuilds both. The list itself is
		/// reloaded by the idle handler or on drop-down.
		/// </summary>
		protected virtual void OnInstalledFontsChanged(object sender, EventArgs e)
		{
			if (this.fontNameList != null)
				this.fontNameList.Clear();
			this.fontNameList = null;
			this.repopulateValueList = true;
			this.longestItemWidth = -1;
		}

		#endregion // OnInstalledFontsChanged

		#region OnApplicationIdle

		/// <summary>
		/// Runs on each idle event until repopulation is no longer pending, then unhooks. It
		/// repopulates only when the system font count differs from the item count.
		/// </summary>
		protected virtual void OnApplicationIdle(object sender, EventArgs e)
		{
			if (!this.repopulateValueList)
			{
				try
				{
					this.HookIntoApplicationIdleEvent(false);
				}
				catch (Exception ex)
				{
					global::Act.Shared.Diagnostics.Trace.WriteLine(ex, global::Act.Shared.Diagnostics.TraceCategory.Design, TraceLevel.Info);
				}
				return;
			}

			int currentSystemFontsCount = this.GetFontNameListCount();

			if (this.InternalValueList != null && this.InternalValueList.ValueListItems.Count != currentSystemFontsCount)
				this.PopulateValueListWithFontNames();	
			else
				this.repopulateValueList = false;
		}

		#endregion // OnApplicationIdle

		#region OnDrawValueListItem

		/// <summary>
		/// Draws only when names are shown in their own fonts. Otherwise the default drawing is
		/// left on.
		/// </summary>
		internal void OnDrawValueListItem(object sender, DrawValueListItemEventArgs args)
		{
			if (!this.ShowFontNamesInFont)
				return;

			int width = 0;
			args.DoDefaultDrawing = false;
			//Draw the item.  Use the new way(passing DrawItemEventArgs)
			DrawItemEventArgs drawArgs = args.DrawItemEventArgs;
			AppearanceData appearance = args.ResolvedAppearance;
			bool isItemSelected = (drawArgs.State & DrawItemState.Selected) != 0;
			Graphics g = drawArgs.Graphics;

			if (isItemSelected)
			{
				appearance.ForeColor = SystemColors.HighlightText;
				appearance.BackColor = SystemColors.Highlight;
			}

			DrawUtility.DrawBackColor(sender as System.Windows.Forms.Control, drawArgs.Graphics, ref appearance, drawArgs.Bounds, drawArgs.Bounds, true);

			int widthsUsed = 1;

			// Draw the resolved image from the appearance (either from the stock symbols
			// image list or a valuelist.storeimages
			//
			Image image = null;

			// The font type icon takes the place of any image set on the appearance.
			if (this.ShowFontTypeIndicator)
			{
				// Show the font type indicator if the user wants to and overwrite any specified
				// image as the font type image will override it.
				//
				image = TrueTypeFontImage;
			}
			else if (appearance.Image != null)
			{
				ImageList imageList = null;
				IValueListOwner owner = this;
				if (owner != null)
					imageList = owner.ImageList;

				image = DrawUtility.GetImageFromAppearanceData(appearance, imageList);
			}

			if (image != null)
			{
				Rectangle imageRect = this.GetImageRect( drawArgs.Bounds, ref image );

				ImageAttributes imageAttributes = new ImageAttributes();
				drawArgs.Graphics.DrawImage(
					image,
					imageRect,
					0,
					0,
					imageRect.Width,
					imageRect.Height,
					GraphicsUnit.Pixel,
					imageAttributes);

				// The text starts one pixel right of the image.
				widthsUsed = imageRect.Right + 1;
				width += imageRect.Width + 1;
			}


			Font itemFont = null;


			Brush brush = new SolidBrush(appearance.ForeColor);
			int top = 0;
			string toDraw = args.ValueListItem.DisplayString;
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Near;	

			// Only show the font name in a font that is human readable
			//
			if (!this.PermissionsSafeIsFontHumanReadable(args.ValueListItem.DisplayString))
			{
				itemFont = new Font(FontFamily.GenericSansSerif.Name, 8.25F);

				Size fontSize = g.MeasureString(args.ValueListItem.DisplayString, itemFont).ToSize();

				top = drawArgs.Bounds.Top + drawArgs.Bounds.Height / 2 - fontSize.Height / 2;

				g.DrawString(args.ValueListItem.DisplayString, itemFont, brush, 
					new Rectangle(widthsUsed, top, drawArgs.Bounds.Width - 2, fontSize.Height), format);

				widthsUsed += fontSize.Width + 2;
				toDraw = "AbCdEfGhIj";
				width += fontSize.Width + 2;
			}

			if (appearance.FontData.SizeInPoints == 0)
				appearance.FontData.SizeInPoints = FontNameEditor.defaultFontSize;

			Font drawFont = null;
			int maxItemWidth = 0;
			// drawFont is disposed below only if GetItemFont created it, because the fallback font
			// belongs to the owner control.
			bool isCreatedNewFont = this.GetItemFont(appearance.FontData, args, out drawFont, out maxItemWidth);

			top = drawArgs.Bounds.Top + drawArgs.Bounds.Height / 2 - drawFont.Height / 2;

			g.DrawString(toDraw, drawFont, brush,
				new Rectangle(widthsUsed, top, drawArgs.Bounds.Width - 2, drawArgs.Bounds.Height), format);

			width += maxItemWidth;

			// MRU
			// 
			if (this.HasMRUList && this.InternalValueList.IsLastMRUItem(drawArgs.Index))
			{
				Pen linePen = new Pen(SystemColors.ControlDark, 1);
				g.DrawLine(linePen, drawArgs.Bounds.Left + 1, drawArgs.Bounds.Bottom - 2, drawArgs.Bounds.Right, drawArgs.Bounds.Bottom - 2);
				linePen.Dispose();
			}

			if (this.HasMRUList && this.InternalValueList.IsFirstNonMRUItem(drawArgs.Index))
			{
				Pen linePen = new Pen(SystemColors.ControlDark, 1);
				g.DrawLine(linePen, drawArgs.Bounds.Left + 1, drawArgs.Bounds.Top, drawArgs.Bounds.Right, drawArgs.Bounds.Top);
				linePen.Dispose();
			}

			if (itemFont != null)
				itemFont.Dispose();

			if (isCreatedNewFont)
				drawFont.Dispose();

			if (brush != null)
				brush.Dispose();
		}

		#endregion // OnDrawValueListItem

		#endregion Event Handlers

		#region ICloneable implementation
		object ICloneable.Clone()
		{		
			FontNameEditor editor = new FontNameEditor();

			editor.InitializeFrom(this);

			return editor;
		}
		#endregion

		#region InitializeFrom

		/// <summary>
		/// Copies the state of one editor over another editor.
		/// </summary>
		/// <param name="source"></param>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			base.InitializeFrom(source);
			FontNameEditor srcEditor = source as FontNameEditor;

			this.ShowFontNamesInFont = srcEditor.showFontNamesInFont;
			this.ShowFontTypeIndicator = srcEditor.showFontTypeIndicator;
		}
		#endregion // InitializeFrom
	}
}
