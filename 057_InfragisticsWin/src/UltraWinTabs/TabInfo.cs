using System; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Collections;
using System.Drawing.Imaging;

using Infragistics.Shared;
using Infragistics.Win.Design;

using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Represents provider of tab UI information. Contains statistics and methods for tab UI management.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TabInfo : TabManager, ITabProvider
	{
		#region Constants

		/// <summary>
		/// Index value meaning no tab, used for both the selected and first displayed index.
		/// </summary>
		private const int			DefaultIndex =		-1;

		#endregion Constants

		#region Private Members
		
		private TabSettings			settings;
		private TabItemsCollection	tabs;
		private Control				control;
		private Font				baseFont;
		private int					selectedIndex =		DefaultIndex;
		private int					firstDisplayedIndex	= DefaultIndex;
		private Size				availableSize =		Size.Empty;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new TabInfo instance.
		/// </summary>
		public TabInfo()  : base(null)
		{
		}

		#endregion Constructor

		#region ITabProvider
		#region AllowTabMoving
		bool ITabProvider.AllowTabMoving
		{
			get
			{ 
				// Tabs can only be moved at design time, in a sited control.
				if ( null != this.AssociatedControl && null != this.AssociatedControl.Site && this.AssociatedControl.Site.DesignMode )
					return true;

				return false; 
			}
		}
		#endregion AllowTabMoving

		#region AutoSelect
		bool ITabProvider.AutoSelect
		{
			get { return this.Settings.AutoSelectResolved; }
		}
		#endregion AutoSelect

		#region AutoSelectDelay
		int ITabProvider.AutoSelectDelay
		{
			get { return this.Settings.AutoSelectDelay; }
		}
		#endregion AutoSelectDelay

		#region HotkeyPrefix
		System.Drawing.Text.HotkeyPrefix ITabProvider.HotkeyPrefix
		{
			get { return this.Settings.HotkeyPrefix; }
		}
		#endregion HotkeyPrefix

		#region HotTrack
		bool ITabProvider.HotTrack
		{
			get { return this.Settings.HotTracking; }
		}
		#endregion HotTrack

		#region ImageList

		ImageList ITabProvider.ImageList
		{
			get { return this.Settings.ImageList; }
		}

		#endregion ImageList


		#region ImageSize

		Size ITabProvider.ImageSize
		{
			get { return this.Settings.ImageSize; }
		}

		#endregion ImageSize

		#region ImageTransparentColor
		Color ITabProvider.ImageTransparentColor
		{
			get { return System.Drawing.Color.Transparent; }
		}
		#endregion ImageTransparentColor

		#region InterRowSpacing

		DefaultableInteger ITabProvider.InterRowSpacing 
		{ 
			get { return DefaultableInteger.Default; }
		}
		#endregion InterRowSpacing

		#region InterTabSpacing
		DefaultableInteger ITabProvider.InterTabSpacing
		{
			get { return this.Settings.InterTabSpacing; }
		}

		#endregion InterTabSpacing

		#region MaxAvailableTabAreaSize
		System.Drawing.Size ITabProvider.MaxAvailableTabAreaSize
		{
			get { return this.AvailableSize; }
		}
		#endregion MaxAvailableTabAreaSize

		#region MaxTabWidth
		int ITabProvider.MaxTabWidth
		{
			get { return this.Settings.MaxTabWidth; }
		}
		#endregion MaxTabWidth

		#region MaxVisibleTabRows
		int ITabProvider.MaxVisibleTabRows
		{
			// This provider always lays tabs out in a single row, which matches the SingleRow
			// layout styles below.
			get { return 1; }
		}
		#endregion MaxVisibleTabRows 

		#region MinTabWidth
		int ITabProvider.MinTabWidth
		{
			get { return 0; }
		}
		#endregion MinTabWidth

		#region MultiRowSelectionStyle
		MultiRowSelectionStyle ITabProvider.MultiRowSelectionStyle
		{
			get { return MultiRowSelectionStyle.SwapRow; }
		}
		#endregion MultiRowSelectionStyle

		#region ScaleImages
		ScaleImage ITabProvider.ScaleImages 
		{ 
			get { return this.Settings.ScaleImages; }
				 
		}
		#endregion ScaleImages 

		#region ScrollButtons
		TabScrollButtons ITabProvider.ScrollButtons
		{
			get { return this.Settings.ScrollButtons; }
		}
		#endregion ScrollButtons

		#region ScrollButtonTypes

		ScrollButtonTypes ITabProvider.ScrollButtonTypes { get { return ScrollButtonTypes.NextPrevious; } }
			
		#endregion ScrollButtonTypes

		#region ScrollArrowStyle
		ScrollArrowStyle ITabProvider.ScrollArrowStyle
		{
			get { return this.Settings.ScrollArrowStyle; }
		}
		#endregion ScrollArrowStyle

		#region ScrollButtonStyle
		UIElementButtonStyle ITabProvider.ScrollButtonStyle
		{
			get { return this.Settings.ButtonStyle;  }
		}
		#endregion ScrollButtonStyle

		#region ScrollTrackExtent
		int ITabProvider.ScrollTrackExtent
		{
			get { return 0; }
		}
		#endregion ScrollTrackExtent

		#region ShowButtonSeparators
		bool ITabProvider.ShowButtonSeparators { get { return this.Settings.ShowButtonSeparators; } }
		#endregion ShowButtonSeparators

		#region ShowCloseButton
		bool ITabProvider.ShowCloseButton { get { return this.Settings.ShowCloseButton; } }
		#endregion ShowCloseButton

		#region ShowFocus
		bool ITabProvider.ShowFocus { get { return false; } }
		#endregion ShowFocus 

		#region ShowToolTips
		bool ITabProvider.ShowToolTips { get { return this.Settings.ShowToolTips; } }
		#endregion ShowToolTips

		#region Style
		TabStyle ITabProvider.Style { get { return this.Settings.TabStyleResolved; } }
		#endregion Style

		#region TabButtonStyle

		UIElementButtonStyle ITabProvider.TabButtonStyle { get { return this.Settings.TabButtonStyle; } }

		#endregion TabButtonStyle

		#region TabLayoutStyle
		TabLayoutStyle ITabProvider.TabLayoutStyle
		{
			get
			{ 
				// Each sizing mode maps to its single-row layout; any other value becomes
				// SingleRowAutoSize.
				switch (this.Settings.TabSizingResolved)
				{
					case TabSizing.Fixed:
					return TabLayoutStyle.SingleRowFixed;

					case TabSizing.Justified:
						return TabLayoutStyle.SingleRowJustified;

					case TabSizing.Compressed:
						return TabLayoutStyle.SingleRowCompressed;

					case TabSizing.TabsPerRow:
						return TabLayoutStyle.SingleRowTabsPerRow;

					case TabSizing.SizeToFit:
						return TabLayoutStyle.SingleRowSizeToFit;

					default:
					{
						return TabLayoutStyle.SingleRowAutoSize;
					}
				}
			}
		}
		#endregion TabLayoutStyle
			
		#region TabOrientation
		TabOrientation ITabProvider.TabOrientation  
		{ 
			get
			{ 
				// Unknown locations are treated as Top.
				switch (this.Settings.TabLocation)
				{
					case TabLocation.Bottom:
					return TabOrientation.BottomLeft;

					case TabLocation.Left:
						return TabOrientation.LeftBottom;

					case TabLocation.Right:
						return TabOrientation.RightTop;

					case TabLocation.Top:
					default:
						return TabOrientation.TopLeft;
				}
			}	 
		}
		#endregion TabOrientation

		#region TabPadding

		System.Drawing.Size ITabProvider.TabPadding 
		{ 
			get { return this.Settings.Padding; } 
		}

		#endregion TabPadding

		#region Tabs
		IList ITabProvider.Tabs 
		{ 
			get { return this.Tabs;	}
		}
		#endregion Tabs

		#region TabSize
		Size ITabProvider.TabSize
		{
			get { return new Size(this.Settings.TabWidth, this.Settings.TabHeight); }
		}
		#endregion TabSize

		#region TabsPerRow
		int ITabProvider.TabsPerRow
		{
			get { return this.Settings.TabsPerRow; }
		}
		#endregion TabsPerRow

		#region TextOrientation
		TextOrientation ITabProvider.TextOrientation
		{
			get { return (TextOrientation)this.Settings.CaptionOrientation; }
		}
		#endregion TextOrientation

		#region VisibleTabsCount
		int ITabProvider.VisibleTabsCount
		{
			get { return this.Tabs.VisibleItemsCount; }
		}
		#endregion VisibleTabsCount
		
		#region CreateMetricsFont

		System.Drawing.Font ITabProvider.CreateMetricsFont()
		{
			Font font = this.baseFont;
			// The font comes from BaseFont, then from the associated control, then from the
			// default control font. A clone is returned, so the caller owns it and can dispose it.
			if ( null == font && null != this.AssociatedControl )
				font = this.AssociatedControl.Font;

			if ( null == font )
				font = Control.DefaultFont;
			return font.Clone() as Font;			
		}

		#endregion CreateMetricsFont

		#region ResolveClientAreaAppearance
		void ITabProvider.ResolveClientAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveTabItemAreaAppearance( ref appearance, ref requestedProps );
		}
		#endregion ResolveClientAreaAppearance

		#region ResolveDefaultAppearance
		void ITabProvider.ResolveDefaultAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveTabItemAreaAppearance( ref appearance, ref requestedProps );
		}

		#endregion ResolveDefaultAppearance

		#region ResolveScrollButtonAppearance
		void ITabProvider.ResolveScrollButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// nothing to do here
		}

		#endregion ResolveScrollButtonAppearance

		#region ResolveScrollTrackAppearance
		void ITabProvider.ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// nothing to do here

		}
		#endregion ResolveScrollTrackAppearance 

		#region GetTabItemState
		TabState ITabProvider.GetTabItemState( ITabItem tab )
		{
			TabState tabState = TabState.Normal;

			// Tabs do not have a settings object so check the hot tracking
			// setting before reporting the tab as hot.
			//
			if  ( this.Settings.HotTracking && tab == this.HotTrackTabItem )
				tabState |= TabState.Hot;

			if ( tab == this.SelectedTabItem )
				tabState |= TabState.Selected;

			return tabState;
		}
		#endregion GetTabItemState

		#endregion ITabProvider

		#region Settings
		/// <summary>
		/// Returns or sets an object containing display settings for the tabs.
		/// </summary>
		[LocalizedDescription("LD_TabInfo_P_Settings")]
		[LocalizedCategory("LC_Appearance")]
		public TabSettings Settings 
		{
			get
			{
				if (null == this.settings)
				{
					this.settings = new TabSettings();
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}

			set
			{
				// Handlers move from the old settings to the new one so that changes from a
				// replaced object no longer reach this instance.
				if (this.settings == value)
					return;

				if (null != this.settings)
					this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.settings = value;

				if (null != this.settings)
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				this.NotifyPropChange( TabPropertyIds.Settings );
			}
		}
		
		/// <summary>
		/// Returns true if Settings should be persisted.
		/// </summary>
		/// <returns>True it Settings object is not null and has modified values.</returns>
		public bool ShouldSerializeSettings()
		{
			return null != this.settings && this.settings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Settings to default values.
		/// </summary>
		public void ResetSettings()
		{
			if (null == this.settings)
				return;

			this.settings.Reset();	
			this.NotifyPropChange( TabPropertyIds.Settings );
		}
		#endregion Settings

		#region Tabs
		/// <summary>
		/// Returns the tabs in the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_TabInfo_P_Tabs")]
		[LocalizedCategory("LC_Collection")]
		public TabItemsCollection Tabs 
		{
			get
			{
				if (null == this.tabs)
				{
					this.tabs = new TabItemsCollection( this );
					this.tabs.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tabs;
			}
		}
		
		/// <summary>
		/// Returns true if Tabs should be persisted.
		/// </summary>
		/// <returns>True it Tabs object is not null and there are one or more tabs.</returns>
		public bool ShouldSerializeTabs()
		{
			return null != this.tabs && this.tabs.Count > 0;
		}

		/// <summary>
		/// Resets the Tabs to default values.
		/// </summary>
		public void ResetTabs()
		{
			if (null != this.tabs)
				this.tabs.Clear();	
		}
		#endregion Tabs

		#region AvailableSize

		/// <summary>
		/// Returns/Sets the available size for the tab item area. The tab area is calculated based
		/// on the available size and the settings. When the property is set to Empty, then the tab
		/// items area is auto-calculated based on the AssociatedControl. AssociatedControl is
		/// typocally the UltraTabControl and you don't need to set AvailableSize for this
		/// case at all.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public System.Drawing.Size AvailableSize 
		{
			get
			{
				return this.availableSize;
			}
			set
			{
				if ( this.availableSize == value )
					return;
				
				this.availableSize = value;
				// A new size affects only the layout metrics; the font stays valid.
				this.Dirty( true, false, true );
			}
		}

		#endregion AvailableSize

		#region AssociatedControl

		/// <summary>
		/// AssociatedControl is the control for which the metrics need to be calculated.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Control AssociatedControl 
		{
			get
			{
				return this.control;
			}
			set
			{
				if ( value == this.control )
					return;
				
				this.control = value;

				this.DirtyFont(  );
			}
		}

		#endregion AssociatedControl

		#region BaseFont

		/// <summary>
		/// The font to use to calculate the tab items widths and heights.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Font BaseFont
		{
			get
			{
				return this.baseFont;
			}
			set
			{
				if ( value == this.baseFont )
					return;

				this.baseFont = value;

				this.DirtyFont(  );
			}
		}

		#endregion BaseFont

		#region GetFirstVisibleTab

		/// <summary>
		/// Returns the first visible ITabItem in the collection
		/// </summary>
		/// <param name="ensureTabIsEnabled">If true, the first enabled and visible tab will be returned</param>
		/// <returns>The first visible ITabItem</returns>
		public ITabItem GetFirstVisibleTab( bool ensureTabIsEnabled )
		{
			// A tab must be visible, and also enabled when ensureTabIsEnabled is true; the scan
			// goes in collection order.
			for ( int i = 0; i < this.Tabs.Count; i++ )
			{
				ITabItem item = this.Tabs[i];

				if ( !ensureTabIsEnabled || item.Enabled )
				{
					if ( item.Visible )
						return item;
				}
			}

			return null;
		}

		#endregion //GetFirstVisibleTab

		#region GetLastVisibleTab

		/// <summary>
		/// Returns the last visible ITabItem in the collection
		/// </summary>
		/// <param name="ensureTabIsEnabled">If true, the last enabled and visible tab will be returned</param>
		/// <returns>The last visible ITabItem</returns>
		public ITabItem GetLastVisibleTab( bool ensureTabIsEnabled )
		{
			for ( int i = this.Tabs.Count - 1; i >= 0; i-- )
			{
				ITabItem item = this.Tabs[i];

				if ( !ensureTabIsEnabled || item.Enabled )
				{
					if ( item.Visible )
						return item;
				}
			}

			return null;
		}

		#endregion //GetLastVisibleTab

		#region GetNextVisibleTab

		/// <summary>
		/// Returns the next visible ITabItem instance following the ITabItem method parameter.
		/// </summary>
		/// <param name="tab">The current tab item. The next visible ITabItem will be returned.</param>
		/// <param name="ensureTabIsEnabled">If true, the next enabled and visible tab will be returned</param>
		/// <returns>The next visible ITabItem or null</returns>
		public ITabItem GetNextVisibleTab( ITabItem tab, bool ensureTabIsEnabled )
		{
			if ( null == tab )
				return null;
			int idx = this.Tabs.IndexOf(tab);

			// A tab not in the collection gives null rather than a search from either end.
			if ( idx >= 0 )
			{
				for ( int i = idx + 1; i < this.Tabs.Count; i++ )
				{
					ITabItem item = this.Tabs[i];

					if ( !ensureTabIsEnabled || item.Enabled )
					{
						if ( item.Visible )
							return item;
					}
				}
			}

			return null;
		}

		#endregion //GetNextVisibleTab

		#region GetPreviousVisibleTab

		/// <summary>
		/// Returns the previous visible ITabItem instance preceding the ITabItem method parameter.
		/// </summary>
		/// <param name="tab">The current tab item. The previous visible ITabItem will be returned.</param>
		/// <param name="ensureTabIsEnabled">If true, the previous enabled and visible tab will be returned</param>
		/// <returns>The previous visible ITabItem or null</returns>
		public ITabItem GetPreviousVisibleTab( ITabItem tab, bool ensureTabIsEnabled )
		{
			if ( null == tab )
				return null;
			int idx = this.Tabs.IndexOf(tab);

			if ( idx >= 0 )
			{
				for ( int i = idx - 1; i >= 0; i-- )
				{
					ITabItem item = this.Tabs[i];

					if ( !ensureTabIsEnabled || item.Enabled )
					{
						if ( item.Visible )
							return item;
					}
				}
			}

			return null;
		}

		#endregion //GetPreviousVisibleTab

		#region ResolveTabItemAreaAppearance

		/// <summary>
		/// Returns a resolved appearance for the given area.
		/// </summary>
		public virtual void ResolveTabItemAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.Settings.HasTabAreaAppearance )
				this.Settings.TabAreaAppearance.MergeData( ref appearance, ref requestedProps );
		}

		#endregion //ResolveTabItemAreaAppearance

		#region Reset

		/// <summary>
		/// Resets the TabInfo object.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void Reset()
		{
			if ( null != this.settings )
				this.settings.Reset(); 

			if ( null != this.tabs )
				this.tabs.Clear();

			// Through the setters, so that the font and metrics are marked dirty.
			this.AssociatedControl = null;
			this.BaseFont = null;

			this.AvailableSize = Size.Empty;
		}

		#endregion //Reset

		#region ShouldSerialize
		
		/// <summary>
		/// Called to see if the object model classes need to be serialized
		/// </summary>
		/// <returns>Returns true if there are properties that need to be serialized</returns>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeSettings() ||  this.ShouldSerializeTabs() || base.ShouldSerializeTag();
		}
		#endregion ShouldSerialize
 
		#region SelectTab

		/// <summary>
		/// Selects tab in the specified direction. If SelectedTabItem is null or is not visible, the first visible tab is selected.
		/// </summary>
		public void SelectTab( SelectTabDirection direction )
		{
			ITabItem selectedItem = this.SelectedTabItem;

			// With no selection every direction falls back to the first visible enabled tab. Next
			// or previous at either end selects null.
			if ( null == selectedItem )
				direction = SelectTabDirection.FirstVisibleTab;

			switch ( direction )
			{
				case SelectTabDirection.FirstVisibleTab:
					this.SelectedTabItem = this.GetFirstVisibleTab( true );
					break;

				case SelectTabDirection.LastVisibleTab:
					this.SelectedTabItem = this.GetLastVisibleTab( true );
					break;

				case SelectTabDirection.NextVisibleTab:
					this.SelectedTabItem = this.GetNextVisibleTab( selectedItem, true );
					break;

				case SelectTabDirection.PreviousVisibleTab:
					this.SelectedTabItem = this.GetPreviousVisibleTab( selectedItem, true );					
					break;
			}
		}

		#endregion //SelectTab

		#region Sort

		/// <summary>
		/// Sorts the tabs using the specified comparer.
		/// </summary>
		/// <param name="comparer">The comparer used to order the tabs.</param>
		public void Sort( IComparer comparer )
		{
			this.Tabs.Sort( comparer );
		}

		#endregion // Sort	
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property has been changed on a subobject of this instance.
		/// </summary>
		/// <param name="propChange">The source of the notification.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A sizing change can change which tabs fit, so the visible range is checked before
			// layout is marked dirty.
			if ( null != propChange.FindPropId( TabPropertyIds.TabSizing ) )
			{
				this.VerifyAllItemsInView();
			}


			this.Dirty( true, false, false );

			if ( this.tabs == propChange.Source )
			{
				// if we are getting the changed notifcation w/ no trigger then the
				// affected area is the whole control so make sure we dirty the provider
				// and metrics
				//
				if ( null == propChange.Trigger )
				{
					// Dirty the tab item heights so they are completely recalculated.
					//
					this.Dirty( true, true, true );				
				}

				// notify our listeners
				//
				this.NotifyPropChange( TabPropertyIds.Tabs, propChange );
			}
			else if (this.settings == propChange.Source)
			{
				if ( null == propChange.Trigger )
				{
					// We do need to dirty the font when the settings change. And recalculate
					// the metrics.
					//
					this.Dirty( true, true, true );
				}	

				this.NotifyPropChange( TabPropertyIds.Settings, propChange );
			}

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion //OnSubObjectPropChanged

		#region SynchronizeSelectedTab

		private void SynchronizeSelectedTab()
		{
			// An index outside the collection, including -1, clears the selection.
			if ( selectedIndex >= 0 && selectedIndex < this.Tabs.Count )
				this.SelectedTabItem = this.Tabs[selectedIndex];
			else
				this.SelectedTabItem = null;

		}

		#endregion //SynchronizeSelectedTab

		#region SynchronizeFirstDisplayedTab

		private void SynchronizeFirstDisplayedTab()
		{
			if ( firstDisplayedIndex >= 0 && firstDisplayedIndex < this.Tabs.Count )
				this.FirstDisplayedTabItem = this.Tabs[firstDisplayedIndex];
			else
				this.FirstDisplayedTabItem = null;
		}

		#endregion //SynchronizeFirstDisplayedTab
	}
}
