using System;
using Infragistics.Win;
using Infragistics.Shared;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Text;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// Base class for EditorWithMask sections.
    /// </summary>
    public abstract class SectionBase : SubObjectBase
	{
		#region Private Vars

		// SectionsCollection instance
		private SectionsCollection sections = null;

		// DisplayChars of this section
		private DisplayCharsCollection displayChars = null;

		// AppearanceHolder allows for this section to have its own own appearance
		private AppearanceHolder appearanceHolder = null;

		// Hold information about strings measurments
		private MeasureCharCache measureCharCache = null;

		#endregion	// Private Vars

		#region ValidateString
		/// <summary>
		/// Checks whether the given string is validly compliant with the current section.
		/// </summary>
		/// <param name="str">string that will be checked whether it will fit into this section</param>
		/// <returns></returns>
		public abstract bool ValidateString ( ref string str ) ;
		#endregion ValidateString

        #region InternalClone

        internal abstract SectionBase InternalClone(SectionsCollection sections);
        #endregion //InternalClone
        
        #region Constructors

        internal SectionBase()
		{
		}

        #endregion //Constructors

        #region Initializers

        internal void InitSectionsCollection(SectionsCollection sections)
		{
			// A section must always belong to a collection, since Index, MaskInfo and the font
			// lookups all go through it.
			if (sections == null)
			{
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_69"));
			}
			this.sections = sections;
		}
        #endregion //Initializers
        
        #region Properties

		#region Public

        /// <summary>
        /// Retrieves the sections collection.
        /// </summary>
		public SectionsCollection Sections 
		{
			get { return this.sections; }
		}

        /// <summary>
        /// Sets a filter for all the background DisplayChars of the section.
        /// </summary>
        /// <param name="filter">filter that is being set to all the chars</param>
		internal virtual void SetFilterToAllChars ( FilterType filter )
		{
			for ( int i = 0; i < this.DisplayChars.Count; i ++ )
			{
				this.DisplayChars[i].FilterType = filter;
			}
		}

        #region DisplayChars

        /// <summary>
        /// Gets the DisplayCharsCollection. 
        /// </summary>
        public DisplayCharsCollection DisplayChars
        {
            get
            {
                if (this.displayChars == null)
                {
                    this.displayChars = new DisplayCharsCollection();
                    // The collection is created on first access and wired to the change handler,
                    // so this getter is never null and changes to chars bubble up as DisplayChars
                    // changes.
                    this.displayChars.SubObjectPropChanged += new SubObjectPropChangeEventHandler(base.SubObjectPropChangeHandler);
                }

                return this.displayChars;
            }
        }

        #endregion  DisplayChars

		#endregion Public

		#region Index

		internal int Index 
		{ 
			get 
			{ 
				SectionsCollection sections = this.Sections;
				int count = sections.Count;

				// just check to see if the last used index is still pointing to the
				// same section. If it is, we are done.
				if (this.index >= 0 && this.index < count && this == sections[this.index])
					return this.index;

				// the index has not been initialized or the Section may have been moved to another index.
				this.index = sections.IndexOf( this );
				
				return this.index;	
			} 
		}

		// cached value of the index
		private int index = -1;

		#endregion Index

		#region PrevSection

		/// <summary>
        /// Returns the section previous to the current one. Can be null if the current section is the first one.
		/// </summary>
		public virtual SectionBase PrevSection 
		{ 
			get 
			{
				// Index is -1 when not found, so a section outside the collection has no previous
				// section.
				if ( this.Index <= 0 )
					return null;
				return this.Sections[this.Index - 1];
			} 
		}

		/// <summary>
        /// Returns the previous literal section. Can be null if there is not such literal section before the current one.
		/// </summary>
		public virtual LiteralSection PrevLiteralSection 
		{
			get
			{
				SectionBase section = this.PrevSection;
				if ( section == null )
					return null;

				if ( section is LiteralSection )
					return section as LiteralSection;

				// Skips edit sections by recursion until a literal or the start is reached; depth
				// grows with the number of sections skipped.
				return section.PrevLiteralSection;
			}
		}

        /// <summary>
        /// Returns the next section. Can be null if this is the last section.
        /// </summary>
		public virtual SectionBase NextSection 
		{ 
			get 
			{
				int index = this.Index;
				// With Index -1 this returns the first section of the collection.
				if ( 1 + index < this.Sections.Count )
					return this.Sections[1+index];
				return null;
			} 
		}

		#endregion PrevSection

        #region PrevEditSection

        /// <summary>
        /// Returns the previous editable section. May be null.
        /// </summary>
		public virtual EditSectionBase PrevEditSection
		{
			get
			{
				// get the previous section
				SectionBase section = this.PrevSection;

				// if there is no previous section return null
				if ( section == null )
					return null;

				if ( section is EditSectionBase )
					return section as EditSectionBase;

				// recursive call to the previous section
				return section.PrevEditSection;
			}
		}

		#endregion PrevEditSection

		#region FirstLastDisplayChars

		internal DisplayCharBase FirstDisplayChar
		{
			get
			{
				if ( this.DisplayChars.Count <= 0 )
					return null;
				return this.DisplayChars[0];
			}
		}

		internal DisplayCharBase LastDisplayChar
		{
			get
			{
				if ( this.DisplayChars.Count <= 0 )
					return null;
				return this.DisplayChars[this.DisplayChars.Count-1];
			}
		}

		#endregion FirstLastDisplayChars

        #region NextEditSection

        /// <summary>
        /// Returns the next editable section. May be null.
        /// </summary>
		public virtual EditSectionBase NextEditSection
		{
			get
			{
				// just call the base's NextSection
				SectionBase section = this.NextSection;

				// if there is no next section return null
				if ( section == null )
					return null;

				if ( section is EditSectionBase )
					return section as EditSectionBase;

				// recursive call to the next section
				return section.NextEditSection;
			}
		}

        #endregion NextEditSection

        #region NextLiteralSection

        /// <summary>
        /// Returns the next literal section. Can be null if there is not such literal section after the current one.
        /// </summary>
		public virtual LiteralSection NextLiteralSection 
		{ 
			get 
			{
				SectionBase section = this.NextSection;
				if ( section == null )
					return null;
				
				if ( section is LiteralSection )
					return section as LiteralSection;
				
				return section.NextLiteralSection;
			} 
		}

		#endregion NextLiteralSection

        #region MaskedEdit

        /// <summary>
        /// Returns the control with mask if there is such control associated with this section. Otherwise returns null.
        /// </summary>
        internal EditorWithMask MaskedEdit
        {
            get
            {
              
				return this.Sections.MaskedEdit;
            }
        }

        #endregion MaskedEdit

        internal MaskInfo MaskInfo
        {
            get 
            {
                
                return this.Sections.MaskInfo;
            }
        }

        #region CommaChar

        internal char DecimalSeperatorChar
        {
            get
            {
                // The mask's own separator wins; otherwise the format provider's culture char is
                // used, and '.' when that lookup yields '\0'. The sign and comma chars below
                // follow the same rule.
                if (this.MaskInfo != null)
                    return this.MaskInfo.DecimalSeperatorChar;

                char c = EditorWithMask.GetCultureChar('.',
                    this.Sections.FormatProvider);
                if ( c == '\0' )
                    c = '.';
                return c;
            }
        }

        internal char PlusSignChar
        {
            get
            {
                if (this.MaskInfo != null)
                    return this.MaskInfo.PlusSignChar;

                char c = EditorWithMask.GetCultureChar('+',
                    this.Sections.FormatProvider);
                if ( c == '\0' )
                    c = '+';
                return c;
            }
        }

        internal char MinusSignChar
        {
            get
            {
                if (this.MaskInfo != null)
                    return this.MaskInfo.MinusSignChar;

                char c = EditorWithMask.GetCultureChar('-',
                    this.Sections.FormatProvider);
                if ( c == '\0' )
                    c = '-';
                return c;
            }
        }

        /// <summary>
        /// Determines whether the section consists only of spaces.
        /// </summary>
        /// <returns>true if the section consists only of spaces, false otherwise.</returns>
        internal bool IsAllSpaces()
        {
            int count = this.DisplayChars.Count;
            for (int i = 0; i < count; i++)
            {
                if ( ' ' != this.DisplayChars[i].Char)
                    return false;
            }
            return true;
        }

        internal char CommaChar
        {
            get
            {
                if (this.MaskInfo != null)
                    return this.MaskInfo.CommaChar;

                char c = EditorWithMask.GetCultureChar(',',
                    this.Sections.FormatProvider);
                if ( c == '\0' )
                    c = ',';
                return c;
            }
        }
        #endregion CommaChar

        #endregion Properties

        #region GetString

        /// <summary>
        /// Retrieves the string of chars of the section.
        /// </summary>
        /// <returns>string that represents the section</returns>
        public string GetText()
        {
            // The public form includes literals and returns an empty string, never null, for a
            // section with no chars.
            string ret = this.GetText(MaskMode.IncludeLiterals);
            if (ret == null)
                return "";
            return ret;
        }

        internal virtual string GetText(MaskMode maskMode)
        {
            if (this.DisplayChars == null ||
                this.DisplayChars.Count <= 0)
            {
                return null;
            }

            int count = this.DisplayChars.Count;
            // Capacity 1 + count leaves room for every char; chars that GetChar maps to '\0' for
            // this mask mode are left out, so the text may be shorter than the chars.
            StringBuilder builder = new StringBuilder( 1 + count );
            for (int i = 0; i < count; i++)
            {
                DisplayCharBase dc = this.DisplayChars[i];
                if (dc == null)
                {
                    continue;
                }
                char c = dc.GetChar(maskMode);
                if (c != '\0')
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
        #endregion GetString

        #region AppearanceNonGeneric

		/// <summary>
		/// Gets/sets the appearance object that will be used to render the section.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get 
			{ 
                // Without an editor no holder is created and null is returned, so reading
                // Appearance on a detached section has no side effect.
                if (this.appearanceHolder == null)
                {
                    if (this.MaskedEdit == null)
                        return null;

                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.appearanceHolder.Appearance;
            }

			set 
			{ 
				// The setter writes and notifies only when there is no holder, no appearance yet,
				// or a different appearance object.
				if ( this.appearanceHolder == null ||
					 !this.appearanceHolder.HasAppearance ||
					 value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler ); 
					}
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
        /// Returns true if the the section has its own appearance.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		private bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		private void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		#endregion AppearanceNonGeneric

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when one of the sub objects notifies it's parent that
		/// one or more of its properties have been changed.
		/// </summary>
		/// <param name="info">Information about the change that occured</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo info )
		{
			// Changes from the chars collection and from the section's own root appearance are
			// forwarded under different property ids; others are ignored.
			if ( info.Source == this.DisplayChars )
			{
				this.NotifyPropChange( PropertyIds.DisplayChars, info );
			}
			else if ( this.HasAppearance && 
					info.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.Appearance, info);
			}
		}
		#endregion	// OnSubObjectPropChanged

		#region Dispose
		
		/// <summary>
		/// Called when the object is disposed
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.appearanceHolder != null )
			{
				// The handler is unhooked before reset so that resetting the holder does not raise
				// a change on a disposing section.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}
			base.OnDispose();
		}

		#endregion	// Dispose

		#region MeasureCharCache

		/// <summary>
		/// Provides information about characters' measurments.
		/// </summary>
		internal MeasureCharCache MeasureCharCache
		{
			get 
			{ 
				if ( this.measureCharCache == null )
					this.measureCharCache = new MeasureCharCache();
				return this.measureCharCache; 
			}
		}

		/// <summary>
		/// Measures the given char.
		/// </summary>
		/// <param name="gr">Graphics object that is used to measure the string.</param>
		/// <param name="dc">Display char object, whose char needs to be measured.</param>
		/// <param name="sizeWithoutOverhangs">Returns the size of the actual character with no wide character padding (overhangs).</param>
		/// <param name="sizeWithOverhangs">Returns the size of the actual character with wide character padding.</param>
        /// <param name="commaWidth">Returns the width of the comma.</param>
        /// <param name="maskInfo">MaskInfo object required for getting comma char and/or resolving appearances</param>
		internal void MeasureChar( Graphics gr, DisplayCharBase dc, out Size sizeWithoutOverhangs, out Size sizeWithOverhangs, out int commaWidth, MaskInfo maskInfo )
		{
			commaWidth = 0;

			// dc is used here before the null test below, so a null dc throws rather than
			// returning empty sizes.
			char c = dc.GetDrawChar( );

			if ( null != gr && null != dc && c != '\0' )
			{
                // maskInfo must not be null on the drawing path; its Owner and OwnerContext choose
                // the base font.
                Font font = this.MaskedEdit.GetBaseFont(maskInfo.Owner, maskInfo.OwnerContext);

                // Get modified font based on the section appearance. Even if it's not spcified, 
                // we should still call ResolveAppearance of the sectionBase because that function
                // resolves applicable appearance from the mask and its parent objects.
                //
                AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                AppearanceData appData = new AppearanceData();
                this.ResolveAppearance(ref appData, ref requestedProps, maskInfo.Owner, maskInfo.OwnerContext, false);

				Font newFont = null;
                if ( appData.HasFontData )
                {
                    newFont = appData.CreateFont(font);
                }

				if ( null != newFont )
					font = newFont;

				StringFormat sf = new StringFormat();

				// Every digit is measured as '0', so all digits get one width and a cache of
				// widths stays valid whatever digit is typed.
				if ( Char.IsDigit( c ) ) c = '0';
				string dcString = new string( c, 1 );

				sf.Alignment = StringAlignment.Near;
				sf.FormatFlags = StringFormatFlags.FitBlackBox;

				
				// Measuring "WW" with FitBlackBox gives the width of the two outer glyphs, so
				// subtracting it from "W?W" leaves the advance of the middle char without the
				// padding that a lone char would get.
				SizeF sf2 = gr.MeasureString( "WW", font, Point.Empty, sf );


				sf.FormatFlags = (StringFormatFlags)0;
				// Measuring the char between two 'W's keeps GDI+ from adding leading and trailing
				// padding to it alone; flags are cleared so the spacing is measured as it is
				// drawn.
				SizeF sf1 = gr.MeasureString( "W" + dcString + "W", font, Point.Empty, sf );
				// Ceiling of the sandwich minus floor of the pair rounds the width up, e.g. 21.3
				// and 14.8 give 22 - 14 = 8.
				sf1.Width = (int)(Math.Ceiling( sf1.Width ) - Math.Floor( sf2.Width ) );

				// A lone prompt char would be cut off on both ends, so one extra pixel is added.
				if ( c == this.MaskInfo.PromptChar )
				{
					// we need to add 1 because a single char would be cutoff on both ends
					sf1.Width += 1;
				}

				// When a comma is drawn after this char, its width is measured the same way and
				// added, so the char cell includes the comma; commaWidth reports that part on its
				// own.
				if ( dc.DrawComma )
				{
					dcString = new string( this.MaskInfo.CommaChar, 1 );

					sf.Alignment = StringAlignment.Near;
					sf.FormatFlags = StringFormatFlags.FitBlackBox;
            				
					SizeF sfc2 = gr.MeasureString( "WW", font, Point.Empty, sf );

					sf.FormatFlags = (StringFormatFlags)0;
					SizeF sfc1 = gr.MeasureString( "W" + dcString + "W", font, Point.Empty, sf );
					commaWidth = (int)Math.Ceiling( Math.Ceiling( sfc1.Width ) - Math.Floor( sfc2.Width ) );

					sf1.Width += commaWidth;
				}

				sizeWithoutOverhangs = new Size( (int)Math.Ceiling( sf1.Width ),
												 (int)Math.Ceiling( sf1.Height ) );
				sizeWithOverhangs = sizeWithoutOverhangs;

				// Only a font made from the resolved appearance is disposed; the base font is
				// never disposed here.
				if ( null != newFont )
					newFont.Dispose( );
				newFont = null;
			}
			else
			{
				sizeWithoutOverhangs = Size.Empty;
				sizeWithOverhangs = Size.Empty;
			}
		}

		/// <summary>
		/// Char regions come from the mask info, so the section must belong to a collection that
		/// has one.
		/// </summary>
		internal Rectangle[] CalcCharRegions()
		{
			return this.MaskInfo.GetDisplayCharRegions( this );
		}

		internal Size CalcSize()
		{
			Rectangle[] rects = this.CalcCharRegions( );
			if ( null == rects || 0 == rects.Length )
				return Size.Empty;

			// Width runs from the left of the first char to the right of the last, so gaps between
			// chars are counted; height is the tallest char.
			int w = rects[rects.Length-1].Right - rects[0].Left, 
				h = rects[0].Height;

			for ( int i = 1; i < rects.Length; i++ )
			{
				if ( h < rects[i].Height )
					h =  rects[i].Height;
			}

			MaskInfo maskInfo = this.MaskInfo;
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
			AppearanceData appData = new AppearanceData();
			this.ResolveAppearance( ref appData, ref requestedProps, maskInfo.Owner, maskInfo.OwnerContext, false );

			// Use the font from resolved appearance.
			//
			Font font = this.MaskedEdit.GetBaseFont( maskInfo.Owner, maskInfo.OwnerContext );
			Font font2 = appData.CreateFont( font );
			if ( null != font2 )
				font = font2;

			// Height is never less than the resolved font height, so a section of short or empty
			// chars still gets a full line.
			if ( null != font && h < font.Height ) 
				h = font.Height;

			if ( null != font2 )
				font2.Dispose( );

			return new Size( w, h );
		}

		internal void ResolveAppearance( ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps, 
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement, 			
			bool forceLiterals )
		{
			this.ResolveAppearance( ref appData, ref requestedProps, maskedEditEmbeddableElement.Owner, maskedEditEmbeddableElement.OwnerContext, forceLiterals );
		}

		internal void ResolveAppearance( ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps, 
			EmbeddableEditorOwnerBase owner, object ownerContext,
			bool forceLiterals )
		{
			// A section's own appearance is merged first; when it satisfies every requested
			// property, editor and literal appearances are skipped.
			if ( this.HasAppearance )
			{
				this.Appearance.MergeData( ref appData, ref requestedProps );
       
				if ( 0 == requestedProps )
					return;
            
			}

            bool isLiteral = this is LiteralSection;

            // Literal sections, or any section when forceLiterals is set, take the mask-literals
            // appearance before the editor's appearance.
            if (isLiteral ||
                forceLiterals)
            {
                this.MaskedEdit.ResolveMaskLiteralsAppearance(ref appData, ref requestedProps, owner, ownerContext);
            }

            // These appearance flags are cleared before the editor resolves the rest, so the
            // editor-level resolution never supplies them to a section.
            requestedProps = requestedProps & ~((AppearancePropFlags)0x1C001101);

			this.MaskedEdit.ResolveAppearance( ref appData, ref requestedProps, owner, ownerContext );
		}

        internal virtual void InternalCopy(SectionBase dest)
        {
            // The copy is only between sections of the same runtime type, because subclasses add
            // their own state.
            if (base.GetType() != dest.GetType())
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_145"),
                    SR.GetString("LE_ArgumentException_145"));
            }

            // The width cache is cleared because the source's appearance may give the copy another
            // font.
            dest.measureCharCache = null;

            // The copy shares the source's appearance object; when the source has none, any
            // appearance the copy had is reset.
            if (this.HasAppearance)
            {
                dest.Appearance = this.Appearance;
            }
            else if (dest.HasAppearance)
            {
                dest.ResetAppearance();
            }

            // only need to clone it if it isn't already 'dirty' - will
            // be regenerated on demand
            if (null == dest.displayChars)
                dest.displayChars = this.displayChars.InternalClone(dest);
            
        }

		#endregion MeasureCharCache
    }

    /// <summary>
    /// This section does not permit the user to modify its chars at run time. 
    /// </summary>
    public sealed class LiteralSection : SectionBase
    {

		#region Constructor
        /// <summary>
        /// Constructs an instance of LiteralSection.
        /// </summary>
		public LiteralSection()
		{
		}
		#endregion Constructor

        #region SetFilterToAllChars

        /// <summary>
        /// Literal chars keep their filter; filters are applied only to editable sections.
        /// </summary>
        internal override void SetFilterToAllChars(FilterType filter)
        {
            // this section shouldn't set any filter to its chars
        }
		#endregion SetFilterToAllChars

        #region ValidateString
        /// <summary>
        /// Checks whether the given string is validly compliant with the current section.
        /// </summary>
        /// <param name="str">string that will be checked whether it will fit into this section</param>
        /// <returns></returns>
        public override bool ValidateString(ref string str)
        {
            // A literal string must match char for char and be exactly as long as the section;
            // null never matches.
            if (str == null || this.DisplayChars.Count != str.Length)
                return false;

            for (int i = 0; i < this.DisplayChars.Count; i++)
            {
                DisplayCharBase dc = this.DisplayChars[i];

                if (!dc.MatchChar(str[i]))
                    return false;
            }
            return true;
        }
        #endregion ValidateString

        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            LiteralSection clone = new LiteralSection();

            // State is copied before the collection is set, and the clone then belongs to the
            // given collection, not the source's.
            this.InternalCopy(clone);

            clone.InitSectionsCollection(sections);
            
            return clone;
        }
    }

	/// <summary>
	/// Base class for all editable sections.
	/// </summary>
	public abstract class EditSectionBase : SectionBase
	{

        #region Constructor
        internal EditSectionBase()
		{
		}
		#endregion Constructor

        #region SetText
        /// <summary>
        /// Sets the given text without checking whether it fits into the section. 
        /// It is better to use ValidateSetText for setting the text its more secure.
        /// </summary>
        /// <param name="text">string to be set to the section</param>
        internal abstract void SetText(string text);
		#endregion SetText

        #region ValidateSetText

        internal bool ValidateSetText(string text)
        {
            // ValidateString takes the string by ref, so the text set is the one validation
            // leaves, which may differ from the text passed in.
            if (this.ValidateString(ref text))
            {
                this.SetText(text);
                return true;
            }
            return false;
        }
		#endregion ValidateSetText

        #region SafeDisplayCharAt

        protected DisplayCharBase SafeDisplayCharAt(int index)
        {
            if (index >= 0 && index < this.DisplayChars.Count)
                return this.DisplayChars[index];
            return null;
        }
		#endregion SafeDisplayCharAt

        #region CanShift

        private bool CanShift(int from, int positionsToShift, bool left)
        {
            int count = this.DisplayChars.Count;
            if (from < 0 || from >= count)
                return false;
            if (positionsToShift < 0)
                return false;
            // from + positionsToShift may equal count, so a shift may move everything past the end
            // and leave empties.
            if (from + positionsToShift > count)
                return false;

            bool ret = true;
            if (left)
            {
                // Left shift walks forward: each editable slot takes the char from
                // positionsToShift ahead, and a non-editable source is skipped until an editable
                // one, so literals inside the section never move.
                for (int i = from; i < this.DisplayChars.Count; i++)
                {
                    // get current and the next display char
                    DisplayCharBase dc = this.SafeDisplayCharAt(i);
                    DisplayCharBase next = this.SafeDisplayCharAt(i + positionsToShift);

                    // if the current display char is editable ...
                    if (dc == null || dc.IsEditable)
                    {
                        // count the positions to shift not regarding whether the positions
                        // are editable or not....
                        if (next != null && !next.IsEditable)
                        {
                            // The search goes on from one past the nominal source; running off the
                            // end gives null, which counts as an empty char.
                            int j = positionsToShift + 1;

                            // then look for the next editable position
                            while (next != null && !next.IsEditable)
                            {
                                next = this.SafeDisplayCharAt(i + j);
                                j++;
                            }
                        }

                        // char to be repalced
                        char c = '\0';

                        // if the next display char is not null 
                        if (next != null)
                        {
                            // then retrieve its char and set it to the new display char
                            c = next.Char;
                        }

                        // if the display char is missing or does not accept the shifted char,
                        // the shift is not possible
                        if (dc == null || (c != '\0' && !dc.MatchChar(c)))
                        {
                            // A missing or rejecting slot blocks the shift only when a real char
                            // would land there; shifting in an empty char is always allowed.
                            if (c != '\0')
                            {
                                ret = false;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Right shift walks backwards from the end so each char is read before it is
                // overwritten; sources before from count as empty.
                for (int i = this.DisplayChars.Count - 1; i >= from; i--)
                {
                    // get current and the next display char. Note the positiosn are reversed because we are
                    // iterating in the opposite direction
                    DisplayCharBase dc = this.SafeDisplayCharAt(i);
                    DisplayCharBase next = null;
                    if (i - positionsToShift >= from)
                        next = this.SafeDisplayCharAt(i - positionsToShift);

                    // if the current display char is editable ...
                    if (dc == null || dc.IsEditable)
                    {
                        // count the positions to shift not regarding whether the positions
                        // are editable or not....
                        if (next != null && !next.IsEditable)
                        {
                            int j = positionsToShift + 1;

                            // then look for the next editable position
                            while (next != null && !next.IsEditable)
                            {
                                next = this.SafeDisplayCharAt(i - j);
                                j++;
                            }
                        }

                        // char to be repalced
                        char c = '\0';

                        // if the next display char is not null 
                        if (next != null)
                        {
                            // then retrieve its char and set it to the new display char
                            c = next.Char;
                        }

                        // if the display char is missing or does not accept the shifted char,
                        // the shift is not possible
                        if (dc == null || (c != '\0' && !dc.MatchChar(c)))
                        {
                            if (c != '\0')
                            {
                                ret = false;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        #endregion CanShift

        #region Shift


        // from is the index of the first element which starts to shift
        private bool Shift(int from, int positionsToShift, bool left)
        {
            // CanShift runs first over the same walk, so chars are changed only when the whole
            // shift will succeed; the checks after it repeat the same bounds.
            if (!this.CanShift(from, positionsToShift, left))
                return false;

            int count = this.DisplayChars.Count;
            if (from < 0 || from >= count)
                return false;
            if (positionsToShift < 0)
                return false;
            if (from + positionsToShift > count)
                return false;

            bool ret = true;
            if (left)
            {
                for (int i = from; i < this.DisplayChars.Count; i++)
                {
                    // get current and the next display char
                    DisplayCharBase dc = this.SafeDisplayCharAt(i);
                    DisplayCharBase next = this.SafeDisplayCharAt(i + positionsToShift);

                    // if the current display char is editable ...
                    if (dc == null || dc.IsEditable)
                    {
                        // count the positions to shift not regarding whether the positions
                        // are editable or not....
                        if (next != null && !next.IsEditable)
                        {
                            int j = positionsToShift + 1;

                            // then look for the next editable position
                            while (next != null && !next.IsEditable)
                            {
                                next = this.SafeDisplayCharAt(i + j);
                                j++;
                            }
                        }

                        // char to be repalced
                        char c = '\0';

                        // if the next display char is not null 
                        if (next != null)
                        {
                            // then retrieve its char and set it to the new display char
                            c = next.Char;
                        }

                        // if the display char is editable (i.e. is not empty)  and the shifted char
                        // is either null or its replacing char matches the display char
                        if (dc != null && (c == '\0' || dc.MatchChar(c)))
                        {
                            // then set the new char
                            dc.Char = c;
                        }
                        else
                        {
                            // A failing slot is left as it is and the loop goes on, so a failure
                            // here would leave a partly shifted section.
                            ret = false;
                        }
                    }
                }
            }
            else
            {
                for (int i = this.DisplayChars.Count - 1; i >= from; i--)
                {
                    // get current and the next display char. Note the positiosn are reversed because we are
                    // iterating in the opposite direction
                    DisplayCharBase dc = this.SafeDisplayCharAt(i);
                    DisplayCharBase next = null;
                    if (i - positionsToShift >= from)
                        next = this.SafeDisplayCharAt(i - positionsToShift);

                    // if the current display char is editable ...
                    if (dc == null || dc.IsEditable)
                    {
                        // count the positions to shift not regarding whether the positions
                        // are editable or not....
                        if (next != null && !next.IsEditable)
                        {
                            int j = positionsToShift + 1;

                            // then look for the next editable position
                            while (next != null && !next.IsEditable)
                            {
                                next = this.SafeDisplayCharAt(i - j);
                                j++;
                            }
                        }

                        // char to be repalced
                        char c = '\0';

                        // if the next display char is not null 
                        if (next != null)
                        {
                            // then retrieve its char and set it to the new display char
                            c = next.Char;
                        }

                        // if the display char is editable (i.e. is not empty)  and the shifted char
                        // is either null or its replacing char matches the display char
                        if (dc != null && (c == '\0' || dc.MatchChar(c)))
                        {
                            // then set the new char
                            dc.Char = c;
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                }
            }
            return ret;
        }

		#endregion Shift

		#region IsInt
        /// <summary>
        /// Determines whether the str is signed or unsigned integer.
        /// </summary>
        /// <param name="str">string tested whether it is integer</param>
        /// <returns></returns>
        internal bool IsInt(string str)
        {
            if (str.Length == 0)
                return false;

            int i = 0;

            // One leading plus or minus sign of this culture is allowed; a lone sign gives true
            // because no digits are then needed.
            if (this.PlusSignChar == str[i] || this.MinusSignChar == str[i])
                i++;

            while (i < str.Length)
            {
                // Char.IsDigit accepts any Unicode decimal digit, not only ASCII 0-9.
                if (!Char.IsDigit(str, i))
                    return false;

                i++;
            }
            return true;
        }
		#endregion IsInt

		#region IsInputFull
        /// <summary>
        /// Determines whether this section is filled with chars.
        /// </summary>
        /// <returns></returns>
        internal virtual bool IsInputFull()
        {
            for (int i = 0; i < this.DisplayChars.Count; i++)
            {
                DisplayCharBase dc = this.DisplayChars[i];
                // Non-editable chars never count as unfilled; a section with no editable chars is
                // always full.
                if (dc.IsEditable && dc.IsEmpty)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion IsInputFull

        #region CanShiftRight

        /// <summary>
        /// Determines whether this section can shift background characters to the right.
        /// </summary>
        /// <param name="from">position where will the chars start to be shifted</param>
        /// <param name="positionsToShift">number of positions the chars will be shifted</param>
        /// <returns></returns>
        internal virtual bool CanShiftRight(int from, int positionsToShift)
        {
            return this.CanShift(from, positionsToShift, false);
        }
        #endregion CanShiftRight

		#region CanShiftLeft
        /// <summary>
        /// Determines whether this section can shift background characters to the left.
        /// </summary>
        /// <param name="from">position where will the chars start to be shifted</param>
        /// <param name="positionsToShift">number of positions the chars will be shifted</param>
        /// <returns></returns>
        internal virtual bool CanShiftLeft(int from, int positionsToShift)
        {
            return CanShift(from, positionsToShift, true);
        }
		#endregion CanShiftLeft

		#region ShiftLeft
		/// <summary>
		/// Shifts all chars from a given position to left with specific number of positions.
		/// </summary>
		/// <param name="from">Specifies the index of the first char to start the shifting.</param>
		/// <param name="positionsToShift">Specifies the number of characters that will be shifted to the left.</param>
		/// <returns>True if shifting is done. False otherwise.</returns>
        internal virtual bool ShiftLeft(int from, int positionsToShift)
        {
            return Shift(from, positionsToShift, true);
        }
		#endregion ShiftLeft

		#region ShiftRight
        /// <summary>
        /// Shifts all chars from a given position to right with specific number of positions.
        /// </summary>
        /// <param name="from">Specifies the index of the first char to start the shifting.</param>
        /// <param name="positionsToShift">Specifies the number of characters that will be shifted to the right.</param>
        /// <returns>True if shifting is done. False otherwise.</returns>
        internal virtual bool ShiftRight(int from, int positionsToShift)
        {
            return Shift(from, positionsToShift, false);
        }
		#endregion ShiftRight

		#region DeleteCharWithNoShift

		internal virtual bool DeleteCharWithNoShift ( int pos )
		{
			if ( pos < 0 || pos >= this.DisplayChars.Count )
				return false;
			this.DisplayChars[pos].Char = '\0';
			return true;
		}

		#endregion DeleteCharWithNoShift

        #region DeleteCharsAndShift

        internal virtual bool DeleteCharsAndShift(int pos, int count)
        {
            if (pos < 0 || pos >= this.DisplayChars.Count)
                return false;

            // Shift's result is not checked, since CanShiftLeft has already approved the same
            // walk.
            if (CanShiftLeft(pos, count))
            {
                ShiftLeft(pos, count);
                return true;
            }
            return false;
        }
		#endregion DeleteCharsAndShift

		#region DeleteCharAndShift
        /// <summary>
        /// Deletes a char from a display char given by index and shifts all chars on the left of it with one position to the left.
        /// </summary>
        /// <param name="pos">index of the display char that will serve as deleted</param>
        /// <returns></returns>
        internal virtual bool DeleteCharAndShift(int pos)
        {
            if (pos < 0 || pos >= this.DisplayChars.Count)
                return false;
          
            if (CanShiftLeft(pos, 1))
            {
                ShiftLeft(pos, 1);
                return true;
            }
            return false;
        }
		#endregion DeleteCharAndShift

        #region ReplaceCharAt
        /// <summary>
        /// Replaces the char of the display char given by specified char by the new given one.
        /// </summary>
        /// <param name="pos">index of the display char whose char will be replaced</param>
        /// <param name="c">char that will replace the char of the display char</param>
        /// <returns></returns>
        internal virtual bool ReplaceCharAt(int pos, char c)
        {
            // pos must index an existing display char.
            if (pos < 0 || pos >= this.DisplayChars.Count)
                return false;
            DisplayCharBase dc = this.DisplayChars[pos];
            if (dc == null)
                return false;
            if (!dc.IsEditable)
                return false;
            if (!dc.MatchChar(c))
                return false;
            dc.Char = c;
            return true;
        }
		#endregion ReplaceCharAt

		#region InsertCharAt
        /// <summary>
        /// Checks whether the given char can be inserted in the section at specified index.
        /// </summary>
        /// <param name="pos">position where the char will be inserted</param>
        /// <param name="c">char to be inserted in the section</param>
        /// <returns></returns>
        internal virtual bool CanInsertCharAt(int pos, char c)
        {
            if (pos < 0 || pos >= this.DisplayChars.Count)
                return false;
            DisplayCharBase dc = this.DisplayChars[pos];
            if (dc == null)
                return false;
            if (!dc.IsEditable)
                return false;
            if (!dc.MatchChar(c))
                return false;
            // An insert needs the last char empty, since a right shift drops the last char.
            if (!this.LastDisplayChar.IsEmpty)
                return false;
            if (!this.CanShiftRight(pos, 1))
                return false;

            return true;
        }

        /// <summary>
        /// Inserts a char to the section at specified position.
        /// </summary>
        /// <param name="pos">position where the new char will be inserted</param>
        /// <param name="c">char to be inserted</param>
        /// <returns></returns>
        internal virtual bool InsertCharAt(int pos, char c)
        {
            if (this.CanInsertCharAt(pos, c))
            {
                // Chars from pos move one place right before the new char is written at pos.
                this.Shift(pos, 1, false);
                DisplayCharBase dc = this.SafeDisplayCharAt(pos);
                dc.Char = c;
                return true;
            }
            return false;
        }
		#endregion InsertCharAt

		#region ErazeChars
        /// <summary>
        /// Erases all characters on a section between two given positions.
        /// </summary>
        /// <param name="startIndex">the first position index (i.e. index greater than -1)</param>
        /// <param name="endIndex">the last position index (i.e. index less than the count of the positions in the section)</param>
        internal virtual void EraseChars(int startIndex, int endIndex)
        {
            // The bounds may come in either order; indices past the end are skipped and only
            // editable chars are cleared.
            if (startIndex > endIndex)
            {
                int temp = startIndex;
                startIndex = endIndex;
                endIndex = temp;
            }

            for (int i = startIndex; i <= endIndex; i++)
            {
                if (i < this.DisplayChars.Count)
                {
                    DisplayCharBase dc = this.DisplayChars[i];

                    if (dc.IsEditable)
                        dc.Char = '\0';
                }
            }
        }
        /// <summary>
        /// Erases all chars of the section.
        /// </summary>
        internal void EraseAllChars()
        {
            // For an empty section this asks for 0 to -1, which erases nothing.
            this.EraseChars(0, this.DisplayChars.Count - 1);
        }
		#endregion EraseChars

		#region FirstLastFilledChar

		internal virtual DisplayCharBase FirstFilledChar
		{
			get
			{
				for ( int i = 0; i < this.DisplayChars.Count; i++ )
				{
					DisplayCharBase dc = this.DisplayChars[i];
					if ( dc.IsEditable && dc.Char != '\0' )
						return dc;
				}
				return null;
			}
		}

		internal virtual DisplayCharBase LastFilledChar
		{
			get
			{
				for ( int i = this.DisplayChars.Count - 1; i >= 0; i-- )
				{
					DisplayCharBase dc = this.DisplayChars[i];
					if ( dc.IsEditable && dc.Char != '\0' )
						return dc;
				}
				return null;
			}
		}
		#endregion FirstLastFilledChar

		#region ValidateSection
        #region Non-Breaking

        /// <summary>
        /// Tests whether the section contains valid string. This calls ValidateSection(true).
        /// </summary>
        /// <returns>true if the section is compliant with the rules set, false otherwise</returns>
        public bool ValidateSection()
        {
            return this.ValidateSection(true);
        }

        #endregion Non-Breaking

        #region ValidateSection

        /// <summary>
        /// Tests whether the section contains valid string.
        /// </summary>
        /// <returns>true if the section is compliant with the rules set, false otherwise</returns>
        /// <param name="contentModificationsAllowed">True if the string is allowed to be modified when validation occurs, or false if it is not modifiable.</param>
        public abstract bool ValidateSection(bool contentModificationsAllowed);
		#endregion ValidateSection
		#endregion ValidateSection

		#region Orientation

        /// <summary>
        /// Returns the orientation of the characters in the section
        /// </summary>
		public abstract Orientation Orientation { get;}
		#endregion Orientation

		#region Spinning

		/// <summary>
		/// Edit sections don't spin by default; subclasses that support spinning override all three
		/// members.
		/// </summary>
		internal virtual bool SupportsSpinning { get { return false; } }

		internal virtual bool CanSpin ( bool up )
		{
			return false;
		}

		internal virtual bool Spin ( bool up, bool setLimit )
		{
			return false;
		}
		#endregion Spinning
	}

	/// <summary>
	/// Represents an editable section made of display characters.
	/// </summary>
	public class DisplayCharsEditSection : EditSectionBase
	{

        #region Constructor
		/// <summary>
		/// Constructs an instance of DisplayCharsEditSection.
		/// </summary>
		public DisplayCharsEditSection()
		{
		}
		#endregion Constructor

        #region Orientation
        /// <summary>
        /// Returns the orientation of the characters in the section.
        /// </summary>
		public override Orientation Orientation
		{
			get{return Orientation.LeftToRight;}
		}
		#endregion Orientation

        #region SetText
        /// <summary>
        /// Sets the given text without checking whether it fits into the section. 
        /// It is better to use ValidateSetText for setting the text its more secure.
        /// </summary>
        /// <param name="text">string to be set to the section</param>
        internal override void SetText(string text)
        {
            // Text chars fill only the editable slots in order; missing ones become '\0' and extra
            // ones are dropped, so literals are never overwritten.
            int index = 0;
            for (int i = 0; i < this.DisplayChars.Count; i++)
            {
                DisplayCharBase dc = this.DisplayChars[i];
                if (dc.IsEditable)
                {
                    char c = '\0';
                    if (index < text.Length)
                        c = text[index++];
                    dc.Char = c;
                }
            }
        }
		#endregion SetText

        #region ValidateString
        /// <summary>
        /// Checks whether the given string is validly compliant with the current section.
        /// </summary>
        /// <param name="str">string that will be checked whether it will fit into this section</param>
        /// <returns></returns>
        public override bool ValidateString(ref string str)
        {
            // Like the literal check, the string must span every char of the section, literals
            // included.
            if (str == null || this.DisplayChars.Count != str.Length)
                return false;

            for (int i = 0; i < this.DisplayChars.Count; i++)
            {
                DisplayCharBase dc = this.DisplayChars[i];

                if (!dc.MatchChar(str[i]))
                    return false;
            }
            return true;
        }
		#endregion ValidateString

        #region ValidateSection

        /// <summary>
        /// Determines whether the section can be parsed in the sense that all the characters of the section are valid. 
        /// Here this section's characters are display characters, so calls to their Parse methods won't have effect on the display char. 
        /// This means that the display char must already accept only valid characters. That's why we need to check only the char in the section.
        /// </summary>
        /// <param name="contentModificationsAllowed">True if the content of the edit section is allowed to be modified when the string is validated, or false if it is not modifiable.</param>
        /// <returns>true if the string can by parsed by the data type of the section, false otherwise.</returns>
        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            // check all chars of the section
            for (int i = 0; i < this.DisplayChars.Count && this == this.DisplayChars[i].Section; i++)
            {
                DisplayCharBase dc = this.DisplayChars[i];

                if (dc != null)
                {
                    // A filled char must still match its own rule; an empty one fails only when it
                    // is required.
                    if (dc.Char != '\0')
                    {
                        if (!dc.MatchChar(dc.Char))
                            return false;
                    }
                    else if (dc.Required) // if the character wasn't set and must be set, return false.
                        return false;
                }
            }
            return true;
        }

		#endregion ValidateSection

		#region Clone
        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            DisplayCharsEditSection clone = new DisplayCharsEditSection();

            this.InternalCopy(clone);

            clone.InitSectionsCollection(sections);

            return clone;
        }
		#endregion Clone
	}
}
