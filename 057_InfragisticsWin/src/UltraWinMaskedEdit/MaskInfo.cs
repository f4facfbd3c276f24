/*
 * Keeps the masked-editing state for one owner and context pair. The constructor reads the data
 * type, input mask, three mask modes and format info from the owner and validates them. The
 * Sections property parses the resolved mask into a sections collection on first use, reusing
 * clones from the editor's shared parse cache, and caps number sections to the range of an
 * integral data type. InternalRefreshValue writes the owner's value into those sections and
 * reports whether the masked text changed, while GetDisplayText picks null text, formatted text or
 * masked text. Character rectangles are measured with GDI+ in batches of sections that share a
 * font and stay cached until DirtyDisplayCharLocations is called; ParsedMask parses a mask on its
 * own and applies it to strings.
 */
using System;
using Infragistics.Shared;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using Infragistics.Win;

using System.Windows.Forms;
using System.Text;
using Act.Shared.Diagnostics;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// Derives from SubObjectBase; each sections collection it builds is hooked to the inherited
    /// SubObjectPropChangeHandler while it is the current one, so property changes inside the
    /// sections reach this object.
    /// </summary>
    internal class MaskInfo : SubObjectBase
    {
        #region Member Variables


        private EmbeddableEditorOwnerBase owner;
        /// <summary>
        /// Passed back on every owner call so the owner can tell which of its values this info
        /// describes.
        /// </summary>
        private object ownerContext;
        private EditorWithMask maskEditor;
        private string inputMask;
        private System.Type dataType;
        private string format;
        private System.IFormatProvider formatProvider;
        private MaskMode displayMode = EditorWithMask.DEFAULT_DISPLAY_MODE;
        private MaskMode dataMode = EditorWithMask.DEFAULT_DATA_MODE;
        private MaskMode clipMode = EditorWithMask.DEFAULT_CLIP_MODE;
        /// <summary>
        /// Built on first read of Sections; null means not yet parsed, cleared, or no mask could be
        /// resolved.
        /// </summary>
        private SectionsCollection sections;
        /// <summary>
        /// The resolved mask that produced the current sections; CreateSections compares against it
        /// to avoid parsing again.
        /// </summary>
        private string lastParsedInputMask;
        internal static int tmp;
        /// <summary>
        /// Starts true so the first GetDisplayCharRegions call measures before reading rects.
        /// </summary>
        private bool rectsDirty = true;
        /// <summary>
        /// InternalRefreshValue uses this value and the sections instance below to skip writing the
        /// same value into the same sections again; DirtyCachedValue clears both.
        /// </summary>
        private object internalRefreshValue_lastSetValue = null;
        private SectionsCollection internalRefreshValue_lastSections = null;

        /// <summary>
        /// Flat list of Rectangle values for every measured character of every section, in order;
        /// each section's MeasureCharCache gives its start index and count in this list.
        /// </summary>
        private System.Collections.ArrayList rects;

        #endregion //Member Variables
        #region Constructor

        /// <summary>
        /// Reads the data type and mask info first, validates them, and reads format info only
        /// after every check passes. It throws ArgumentNullException for a null editor or owner,
        /// InvalidEnumArgumentException when any of the three modes is not a defined MaskMode
        /// value, and a plain Exception when the owner reports no data type or
        /// EditorWithMask.SupportsDataType rejects it.
        /// </summary>
        internal MaskInfo(EditorWithMask maskEditor, EmbeddableEditorOwnerBase owner, object ownerContext)
        {            
            if (maskEditor == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_65"), SR.GetString("LE_ArgumentNullException_66"));

            if (owner == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_67"), SR.GetString("LE_ArgumentNullException_68"));

            this.maskEditor = maskEditor;
            this.owner = owner;
            this.ownerContext = ownerContext;

            dataType = owner.GetDataType(ownerContext);
			
            owner.GetMaskInfo(this.OwnerContext, out this.inputMask, out this.dataMode, out this.displayMode, out this.clipMode);

			if (false == Enum.IsDefined(typeof(MaskMode), this.dataMode))
				throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_58"), (int)this.dataMode, typeof(MaskMode));

			if (false == Enum.IsDefined(typeof(MaskMode), this.clipMode))
				throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_59"), (int)this.clipMode, typeof(MaskMode));

			if (false == Enum.IsDefined(typeof(MaskMode), this.displayMode))
                throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_60"), (int)this.displayMode, typeof(MaskMode));

            if (null == this.dataType)
                throw new Exception(SR.GetString("LE_Exception_56"));


            if (!EditorWithMask.SupportsDataType(this.dataType))
                throw new Exception(SR.GetString("LE_Exception_57"));

            owner.GetFormatInfo(
                OwnerContext,
                out format,
                out formatProvider
                );

        }

        #endregion // Constructor

        #region Methods

		/// <summary>
		/// Unlike the constructor, assigns values without validation, and leaves inputMask,
		/// formatProvider, sections and the cached refresh value as they were.
		/// </summary>
		internal void Initialize(EmbeddableEditorOwnerBase owner, object ownerContext, MaskMode displayMode, MaskMode clipMode, MaskMode dataMode, System.Type dataType, string format)
        {
            this.owner = owner;
            this.ownerContext = ownerContext;
            this.dataType = dataType;
            
			this.displayMode = displayMode;
			this.clipMode = clipMode;
			this.dataMode = dataMode;
			this.format = format;
        }

		/// <summary>
		/// Decides whether the owner's null text should stand in for the content. Null text is used
		/// only when the owner reports one as assigned and the content is empty. While this info is
		/// being edited, content counts as empty when the editor's raw text has zero length;
		/// otherwise it counts as empty when the owner's value is null or DBNull.
		/// </summary>
		internal bool ShouldDisplayAsNullText()
		{
            System.Windows.Forms.Control ctl = this.Owner.GetControl(this.OwnerContext);

            // While in edit, null text is suppressed unless the editor shows null text when
            // unfocused and a control exists that does not have focus.
            if (		
				this.IsBeingEdited &&
                (!this.MaskEditor.DisplayNullTextWhenNotFocused || 
                ctl == null || 
                ctl.Focused) )
                return false;

            string nullText = "";
			bool isNullTextAssigned = this.owner.GetNullText(this.ownerContext, out nullText);

			if (isNullTextAssigned)
            {
                if (this.IsBeingEdited)
                {
                    // A null raw text does not count as empty, so the method falls through to
                    // false.
                    string rawInputMask = this.MaskEditor.GetText(MaskMode.Raw);
                    if (rawInputMask != null)
                    {
                        if (rawInputMask.Length <= 0)
                            return true;
                    }
                }
                else
                {
					object value = this.owner.GetValue(this.OwnerContext);
                    // if value is null or DBNull and there is a null text.. show it
                    if (value == null || value is System.DBNull)
                        return true;
                }                
            }

            

            return false;
        }

        /// <summary>
        /// Makes the next InternalRefreshValue write the owner's value again, even if it equals the
        /// last value written.
        /// </summary>
        internal void DirtyCachedValue()
        {
            internalRefreshValue_lastSections = null;
            internalRefreshValue_lastSetValue = null;
        }

        /// <summary>
        /// Returns true only when writing the owner's value changed the masked text (literals and
        /// prompts included). For example, if 42 is written and then InternalRefreshValue runs
        /// again with the same sections, the second call returns false without touching them. If
        /// the sections have been rebuilt, the reference check fails and 42 is written again. A
        /// null value is never treated as cached, so it erases the characters on every call.
        /// </summary>
        internal bool InternalRefreshValue()
        {
            
            // Reading Sections may parse the mask here; it stays null when no mask resolves.
            if (null == Sections)
                return false;

            
            object value = this.owner.GetValue(this.OwnerContext);

            if (internalRefreshValue_lastSections == this.Sections)
            {
                if (internalRefreshValue_lastSetValue != null &&
                     internalRefreshValue_lastSetValue.Equals(value))
                {
                    return false;
                }
            }

            // The pair is recorded before the write, so a value whose write throws is not retried
            // until DirtyCachedValue is called or the sections change.
            internalRefreshValue_lastSections = this.Sections;
            internalRefreshValue_lastSetValue = value;

            // Text from before the write, kept for the change check below.
            string oldText = EditorWithMask.GetText(this.Sections, MaskMode.IncludeBoth, this);          
                        
            if (value != null)
            {
                // A failed conversion is traced and swallowed; the sections keep whatever
                // SetDataValue left in them, and the text comparison still decides the result.
                try
                {
                    EditorWithMask.SetDataValue(this.Sections, this.DataType, value, this);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(
                        e,
                        TraceCategory.Assert
                       , System.Diagnostics.TraceLevel.Info
                       );
                }
            }
            else
            {
                this.EraseAllChars();
            }
           

            string newText = EditorWithMask.GetText(this.Sections, MaskMode.IncludeBoth, this);

            // Compares case-sensitively in the current culture; if exactly one text is null,
            // string.Compare ranks null below any string, so the result is nonzero and true is
            // returned.
            if ((oldText == null && newText == null) ||
                string.Compare(newText, oldText, false, CultureInfo.CurrentCulture) == 0)
                return false;

            return true;

        }
        
        #endregion //Methods
        #region Properties

		internal EditorWithMask MaskEditor
        {
            get
            {
                return this.maskEditor;
            }
        }

        internal EmbeddableEditorOwnerBase Owner
        {
            get
            {
                return this.owner;
            }
        }

        internal object OwnerContext
        {
            get
            {
                return this.ownerContext;
            }
        }

        /// <summary>
        /// This and the three Resolve methods below forward to the editor with this info's owner
        /// and context, so the appearance is resolved for this specific owner context.
        /// </summary>
        internal void ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags propFlags)
        {
            this.MaskEditor.ResolveButtonAppearance(
                ref appData,
                ref propFlags,
                this.Owner,
                this.OwnerContext);
        }

        internal void ResolveMaskLiteralsAppearance(ref AppearanceData appData, ref AppearancePropFlags propFlags)
        {
            this.MaskEditor.ResolveMaskLiteralsAppearance(
                ref appData,
                ref propFlags,
                this.Owner,
                this.OwnerContext);
        }

        internal void ResolvePromptCharAppearance(ref AppearanceData appData, ref AppearancePropFlags propFlags)
        {
            this.MaskEditor.ResolvePromptCharAppearance(
                ref appData,
                ref propFlags,
                this.Owner,
                this.OwnerContext);
        }

        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.MaskEditor.ResolveAppearance(
                ref appData,
                ref requestedProps,
                this.Owner,
                this.OwnerContext
                );
        }

		internal string InputMask
        {
            get
            {
                return this.inputMask;
            }
        }

        internal System.Type DataType
        {
            get
            {
                return this.dataType;
            }
        }


        internal System.IFormatProvider FormatProvider
        {
            get
            {
                return this.formatProvider;
            }
        }

        internal string Format
        {
            get
            {
                return this.format;
            }
        }

		internal MaskMode DataMode
        {
            get
            {
                return this.dataMode;
            }
        }

		internal MaskMode ClipMode
        {
            get
            {
                return this.clipMode;
            }
        }

		internal MaskMode DisplayMode
        {
            get
            {
                // in design mode we need to display all chars
                if (this.DesignMode)
                    return MaskMode.IncludeBoth;

                return this.displayMode;
            }
        }

        /// <summary>
        /// True when this info is the one being edited and the owner's control has focus.
        /// </summary>
        internal bool IsBeingEditedAndFocused
        {
            get
            {
                return this.IsBeingEdited && this.Owner.GetControl(this.OwnerContext).Focused;
            }
        }

        /// <summary>
        /// Compares this instance with the MaskInfo of the element the editor is editing; false
        /// when no element is in edit.
        /// </summary>
        internal bool IsBeingEdited
        {
            get
            {
                EditorWithMaskEmbeddableUIElement element = this.MaskEditor.MaskedEditElementBeingEdited;
                return this == (element == null ? null : element.EditInfo.MaskInfo);
            }
        }

		/// <summary>
		/// This and the three char properties below ask for the format provider's form of an
		/// invariant character; a result of 0 means no mapping, so the invariant character is used.
		/// </summary>
		internal char CommaChar
        {
            get
            {
                char ch = this.GetCultureChar(',');
                if (0 == ch)
                    ch = ',';

                return ch;
            }
        }

		internal char DecimalSeperatorChar
        {
            get
            {
                char ch = this.GetCultureChar('.');
                if (0 == ch)
                    ch = '.';

                return ch;
            }
        }

		internal char PlusSignChar
        {
            get
            {
                char ch = this.GetCultureChar('+');
                if (0 == ch)
                    ch = '+';

                return ch;
            }
        }

		internal char MinusSignChar
        {
            get
            {
                char ch = this.GetCultureChar('-');
                if (0 == ch)
                    ch = '-';

                return ch;
            }
        }

		
        internal char GetCultureChar(char c)
        {
            return EditorWithMask.GetCultureChar(  c, this.FormatProvider );
        }

        internal void EraseAllChars()
        {
            EditorWithMask.EraseAllChars( this.Sections );
        }

        /// <summary>
        /// Mask precedence: the owner's mask, then the editor's default mask for the format
        /// provider, then the mask derived from the data type. For example, with no owner mask and
        /// no editor default, an int data type gets GetMaskForType's mask for int. The result can
        /// still be null or empty.
        /// </summary>
        internal string ResolvedInputMask
        {
            get
            {
                string inputMask = this.inputMask;
                
                if (null == inputMask || inputMask.Length == 0)
                {
                    string defaultInputMask = this.MaskEditor.GetDefaultInputMask(this.FormatProvider);
                    if (null != defaultInputMask && defaultInputMask.Length > 0)
                        inputMask = defaultInputMask;
                }

                
                if (null == inputMask || inputMask.Length == 0)
                    inputMask = MaskEditor.GetMaskForType(DataType, this.FormatProvider);
                
                return inputMask;
            }
        }
 

        /// <summary>
        /// Returns true when sections exist for the resolved mask, or false when no mask resolves,
        /// after clearing any old sections. The Sections getter ignores the return value and reads
        /// the field instead.
        /// </summary>
        private bool CreateSections()
        {

            string mask = this.ResolvedInputMask;
            if (null != mask && 
                mask.Length > 0 &&
                null != this.lastParsedInputMask &&
                null != this.sections &&
                mask.Equals(this.lastParsedInputMask))
                return true;

            if (null == mask || mask.Length == 0)
            {
                if (null != this.sections)
                    this.InternalClearSections();
                
                return false;
            }

            this.CreateSections(mask);
            // Recorded even when parsing yields no sections; the early return above also requires
            // non-null sections, so a later call parses again.
            this.lastParsedInputMask = mask;

            // For integral data types, limit the number section's max value
            // to the max value of the data type.
            //
            
            if ( null != this.sections )
            {
                // Caps the number section to the data type's range. For example, with a byte data
                // type and a number section whose MaxValue exceeds 255, MaxValue becomes 255.
                // decimal holds every integral MaxValue exactly, including ulong.MaxValue.
                if ( typeof( byte ) == this.DataType || typeof( sbyte ) == this.DataType ||
                     typeof( short ) == this.DataType || typeof( ushort ) == this.DataType ||
                     typeof( int ) == this.DataType || typeof( uint ) == this.DataType ||
                     typeof( long ) == this.DataType || typeof( ulong ) == this.DataType )
                {
                    NumberSection number = (NumberSection)EditorWithMask.GetSection( this.sections, typeof( NumberSection ) );
                    // Applies only to a section whose type is exactly NumberSection, not a
                    // subclass, and only when it has more than two display characters.
                    if ( null != number && number.GetType( ) == typeof( NumberSection ) && number.DisplayChars.Count > 2 )
                    {
                        decimal maxValue = decimal.Zero;
                        if ( typeof( byte ) == this.DataType )
                            maxValue = new decimal( byte.MaxValue );
                        else if ( typeof( sbyte ) == this.DataType )
                            maxValue = new decimal( sbyte.MaxValue );
                        else if ( typeof( short ) == this.DataType )
                            maxValue = new decimal( short.MaxValue );
                        else if ( typeof( ushort ) == this.DataType )
                            maxValue = new decimal( ushort.MaxValue );
                        else if ( typeof( int ) == this.DataType )
                            maxValue = new decimal( int.MaxValue );
                        else if ( typeof( uint ) == this.DataType )
                            maxValue = new decimal( uint.MaxValue );
                        else if ( typeof( long ) == this.DataType )
                            maxValue = new decimal( long.MaxValue );
                        else if ( typeof( ulong ) == this.DataType )
                            maxValue = new decimal( ulong.MaxValue );

                        
                        if ( decimal.Zero != maxValue && number.MaxValue > maxValue )
                            number.MaxValue = maxValue;
                    }
                }
            }
            

            return true;

        }


        
        /// <summary>
        /// Replaces the current sections with ones for the given mask. The cache key pairs the mask
        /// with the format provider, so the same mask under different providers is parsed
        /// separately. On a cache hit, this info gets its own clone bound to itself through
        /// InternalClone. On a miss, the newly parsed and initialized instance is both stored in
        /// the cache and used here.
        /// </summary>
        private void CreateSections(string mask)
        {

            // Unhooks the previous collection before it is dropped.
            this.InternalClearSections();

            if (null == mask || mask.Length == 0)
                return;

            EditorWithMask.MaskCache maskCache = new EditorWithMask.MaskCache(mask, this.FormatProvider);
            if (this.MaskEditor.ParsedMaskCache.Contains(maskCache))
            {
                this.sections = ((SectionsCollection)this.MaskEditor.ParsedMaskCache[maskCache]).InternalClone(this);
            }
            else
            {
                // create the sections (raw chars) for the given input mask
                InputMaskParser.Parse(mask, out this.sections, this.FormatProvider);
                // A failed parse leaves sections null and returns before the event hookup.
                if (null == this.sections)
                    return;

                // initialize the sections
                sections.Initialize( this.MaskEditor, this );

                // Clear some of the entries in parsed mask cache.
                // 
                this.MaskEditor.ParsedMaskCache[maskCache] = this.sections;
                
                // Once there are more than 200 entries, the first 200 keys met in enumeration are
                // kept and any later ones are removed. Which keys survive depends on the cache's
                // enumeration order. Any exception raised while trimming is traced and swallowed,
                // leaving the cache as it stood at that point.
                if ( this.MaskEditor.ParsedMaskCache.Count > 200)
                {
                    try
                    {
                        int itemsToRemove = 0;
                        foreach (object key in this.MaskEditor.ParsedMaskCache.Keys)
                        {
                            if (itemsToRemove < 200)
                            {
                                itemsToRemove++;
                            }
                            else
                            {
                                this.MaskEditor.ParsedMaskCache.Remove(key);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(
                            ex,
                            TraceCategory.Assert,
                            System.Diagnostics.TraceLevel.Info
                            );
                    }
                }
            }

            // InternalClearSections removes this handler, so a replaced collection stops calling
            // back into this object.
            this.sections.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }

        /// <summary>
        /// The owner's prompt character, or EditorWithMask.DEFAULT_PROMPT_CHAR when the owner
        /// leaves it as '\0'.
        /// </summary>
        internal char PromptChar
        {
            get
            {
                char promptChar = '\0';
				this.owner.GetPromptChar(this.ownerContext, out promptChar);
                if (0 == promptChar)
                    promptChar = EditorWithMask.DEFAULT_PROMPT_CHAR;

                return promptChar;
            }
        }

        internal char PadChar
        {
            get
            {
                char padChar = '\0';
				this.owner.GetPadChar(this.ownerContext, out padChar);
                if (0 == padChar)
                    padChar = EditorWithMask.DEFAULT_PAD_CHAR;

                return padChar;
            }
        }

        /// <summary>
        /// When the owner reports no padding, DEFAULT_PADDING is used for both width and height.
        /// </summary>
        internal System.Drawing.Size Padding
        {
            get
            {
                System.Drawing.Size padding;
                if (this.owner.GetPadding(this.ownerContext, out padding) == false)
                {
                    padding = new Size(EditorWithMask.DEFAULT_PADDING, EditorWithMask.DEFAULT_PADDING);
                }

                return padding;
            }
        }

        /// <summary>
        /// Parses on first read; callers must handle null, which remains when no mask resolves.
        /// </summary>
        internal SectionsCollection Sections
        {
            get
            {
                if (null == this.sections)
                    this.CreateSections();

                return this.sections;
            }

        }

        internal void InternalClearSections()
        {
            if (sections != null)
                this.sections.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.sections = null;
        }

        internal bool DesignMode
        {
            get
            {
                return this.Owner.DesignMode;
            }
        }

        internal void DirtyDisplayCharLocations()
        {
            this.rectsDirty = true;
        }

        
        /// <summary>
        /// Returns one section's character rectangles with X shifted so the first starts at 0; for
        /// example, stored X values 40, 48 and 56 come back as 0, 8 and 16. All sections are
        /// measured again when the cache is missing or dirty. The section's MeasureCharCache,
        /// filled by CalcDisplayCharRegions, gives the slice of rects to read.
        /// </summary>
        internal Rectangle[] GetDisplayCharRegions(SectionBase section)
        {
            if (section.Index < 0 || section.Index > this.Sections.Count)
                return null;

            if (null == this.rects || this.rectsDirty)
                this.CalcDisplayCharRegions();

            this.rectsDirty = false;

            int offset = 0;
            Rectangle[] regions = new Rectangle[section.MeasureCharCache.length];
            int j = 0;
            for( int i = section.MeasureCharCache.indexInRects; i < section.MeasureCharCache.indexInRects + section.MeasureCharCache.length; i++ )
            {
                Rectangle rc = (Rectangle)this.rects[i];
                if ( i == section.MeasureCharCache.indexInRects )
                    offset = rc.X;
                
                rc.X -= offset;

                regions[j++] = rc;
            }

            return regions;
        }

        /// <summary>
        /// Appends each drawable character of the section to the builder and records one
        /// CharacterRange per character. Characters whose draw char is '\0' get no range and so no
        /// rectangle. When a character draws a comma, the comma shares its range; for example, '1'
        /// at builder length 3 followed by a comma gives range (3, 2).
        /// </summary>
        private void GetDrawStringHelper( SectionBase section, ArrayList characterRangesList, StringBuilder sb )
        {
            for ( int i = 0; i < section.DisplayChars.Count; i++ )
            {
                DisplayCharBase displayChar = section.DisplayChars[i];
                char drawChar = displayChar.GetDrawChar( );
                if ('\0' == drawChar)
                    continue;

                // An empty position drawn as a space is measured as '_' so it takes the width of a
                // visible glyph.
                if (' ' == drawChar && displayChar.IsEmpty)
                    drawChar = '_';

                int charIndex = sb.Length;
                sb.Append( drawChar );

                if ( displayChar.DrawComma )
                    sb.Append( this.CommaChar );

                characterRangesList.Add( new CharacterRange( charIndex, sb.Length - charIndex ) );
            }
        }

        /// <summary>
        /// Measures the ranges in batches of at most 32, the most that GDI+ accepts in one
        /// SetMeasurableCharacterRanges call; for example, 70 ranges are measured as 32, 32 and 6.
        /// The layout rectangle starts at offset so each font run continues right of the previous
        /// one. Afterwards, offset becomes the Right of the last rectangle in the list.
        /// </summary>
        private void SafeMeasureCharacterRanges( ArrayList rects, Graphics gr, Font font, StringBuilder sb, ArrayList characterRanges, ref int offset )
        {
            

            // Clearing FitBlackBox, setting NoClip and setting MeasureTrailingSpaces makes
            // trailing spaces count in the measured widths.
            StringFormat sf = StringFormat.GenericDefault;
            sf.FormatFlags &= ~StringFormatFlags.FitBlackBox;
            sf.FormatFlags |= StringFormatFlags.NoClip;
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

            string str = sb.ToString( );

            const int MAX_CHAR_RANGE_COUNT = 32;
            int lastCount = 0;
            while ( true )
            {
                int count = Math.Min( MAX_CHAR_RANGE_COUNT, characterRanges.Count - lastCount );
                if ( count <= 0 )
                    break;

                ArrayList arr = characterRanges.GetRange( lastCount, count );
                CharacterRange[] ranges = (CharacterRange[])arr.ToArray( typeof( CharacterRange ) );
                sf.SetMeasurableCharacterRanges( ranges );
                Region[] regs = gr.MeasureCharacterRanges( str, font, 
                    new RectangleF( offset, 0, 10000, 100 ), sf );

                Rectangle lastRect = Rectangle.Empty;
                for ( int j = 0; j < regs.Length; j++ )
                {
                    Region reg = regs[j];
                    Rectangle rc = Rectangle.Ceiling( reg.GetBounds( gr ) );

                    // Within a batch, each rectangle after the first starts at the previous one's
                    // Right, so the rectangles abut; the first rectangle of each batch keeps its
                    // measured X.
                    if ( j > 0 )
                        rc.X = lastRect.Right;

                    lastRect = rc;
                    rects.Add( rc );

                    reg.Dispose( );
                }


                for ( int j = 0; j < regs.Length; j++ )
                {
                    regs[j].Dispose();
                }


                lastCount += count;
            }

            if ( rects.Count - 1 >= 0 )
                offset = ((Rectangle)this.rects[this.rects.Count - 1]).Right;
        }

        /// <summary>
        /// Resolves only font data for both sections and lets IsSameFont compare them against the
        /// base font.
        /// </summary>
        private bool HasSameFont( SectionBase section1, SectionBase section2, Font baseFont )
        {
            AppearanceData appData1 = new AppearanceData();
            AppearanceData appData2 = new AppearanceData();

            AppearancePropFlags flags = AppearancePropFlags.FontData;
            section1.ResolveAppearance( ref appData1, ref flags, this.Owner, this.OwnerContext, false );

            flags = AppearancePropFlags.FontData;
            section2.ResolveAppearance( ref appData2, ref flags, this.Owner, this.OwnerContext, false );

            return appData1.IsSameFont( baseFont, ref appData2 );
        }

        /// <summary>
        /// Fills rects for all sections in order. Consecutive sections with the same resolved font
        /// are collected into one string and measured together. A run is measured when the next
        /// section's font differs or the last section is reached, using the font of the run's last
        /// section. offset carries the right edge across runs. The Graphics comes from the control
        /// once its handle is created, or otherwise from a reference graphics, and is disposed at
        /// the end.
        /// </summary>
        private void CalcDisplayCharRegions()
        {
            if ( null == this.rects )
                this.rects = new ArrayList( );
            this.rects.Clear( );

            if ( null == this.Sections )
                return;

            ArrayList charRanges = new ArrayList( );
            SectionsCollection sections = this.Sections;

            
            Control control = this.Owner.GetControl(this.OwnerContext);
            Graphics gr = control.Created ?
                control.CreateGraphics( ) : DrawUtility.CreateReferenceGraphics( control );

            StringBuilder sb = new StringBuilder( );

            
            int indexInRects = 0;
            int offset = 0;

            
            Font baseFont = this.MaskEditor.GetBaseFont(this.Owner, this.OwnerContext);

            for ( int j = 0; j < sections.Count; j++ )
            {
                SectionBase section = sections[j];
                SectionBase nextSection = j + 1 < sections.Count ? sections[j + 1] : null;

                // The start index is assigned before the run is measured; this works because
                // rectangles are appended in the same order that ranges are recorded.
                section.MeasureCharCache.indexInRects = indexInRects;
				int lastSbLength = sb.Length;
                int lastCount = charRanges.Count;
                this.GetDrawStringHelper( section, charRanges, sb );
                section.MeasureCharCache.length = charRanges.Count - lastCount;

                indexInRects = section.MeasureCharCache.indexInRects + section.MeasureCharCache.length;

                // measure char regions on contiguous sections at once
                
                if ( null == nextSection || !this.HasSameFont( section, nextSection, baseFont ) )
                {
                    AppearancePropFlags appDataFlags = AppearancePropFlags.FontData;
                    AppearanceData appData = new AppearanceData();
                    section.ResolveAppearance( ref appData, ref appDataFlags, this.Owner, this.OwnerContext, false );                    
                    
                    Font font = baseFont;
                    // A null font from CreateFont means the base font applies; only a font created
                    // here is disposed below.
                    Font tmpFont = appData.CreateFont( baseFont );
                    if ( null != tmpFont )
                        font = tmpFont;

                    if ( sb.Length > 0 )
                        this.SafeMeasureCharacterRanges( this.rects, gr, font, sb, charRanges, ref offset );

                    // The builder and ranges are reset so the next run's ranges index from 0 in
                    // its own string.
                    sb.Remove( 0, sb.Length );
                    charRanges.Clear( );


                    // cleanup
                    if ( null != tmpFont )
                        tmpFont.Dispose( );

                    tmpFont = null;
                }


                

            }

            gr.Dispose();
            
        }

		/// <summary>
		/// Order of choice: null text when ShouldDisplayAsNullText says so. Next, when a format or
		/// format provider is present, the owner's value converted by the editor, returned only if
		/// Format is non-empty and the conversion is not null. Otherwise, the sections' masked
		/// text, which is null-safe. For example, with a FormatProvider but an empty Format, the
		/// conversion runs but the masked text is returned.
		/// </summary>
		internal string GetDisplayText()
		{
			if (this.ShouldDisplayAsNullText() )
			{
				string nullText = "";
				// The assignment flag is not needed here, since ShouldDisplayAsNullText returns
				// true only when null text is assigned.
				bool isAssigned = this.owner.GetNullText(this.ownerContext, out nullText);
				return nullText;
			}

			string displayText = null;
			if (this.MaskEditor != null)
			{
				if (this.FormatProvider != null ||
					(this.Format != null && this.Format.Length > 0) )
				{
					object value = this.owner.GetValue(this.OwnerContext);
					displayText = this.MaskEditor.InternalBaseDataValueToText(value, this.Owner, this.OwnerContext);
					if (displayText != null)
					{
						if (this.Format != null && this.Format.Length > 0)
							return displayText;
					}
				}
			}

			// While this info is edited and focused, literals and prompts are shown regardless of
			// DisplayMode.
			MaskMode mm = this.IsBeingEditedAndFocused ? MaskMode.IncludeBoth : this.DisplayMode;
			displayText = EditorWithMask.GetText(this.Sections, mm , this);

			if (displayText == null)
				return "";

			return displayText;
		}		

		#endregion //Properties
	}


    /// <summary>
    /// Parsed (masked) representation of an input mask.
    /// </summary>
	public class ParsedMask
	{
		private SectionsCollection sections;
		private string mask;

		/// <summary>
		/// Wraps already-parsed sections; Mask stays null for instances built this way.
		/// </summary>
		internal ParsedMask(SectionsCollection sections)
		{
			this.sections = sections;
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mask">Mask specifying format of the content to apply a mask to.</param>
		public ParsedMask(string mask)
		{			
			this.mask = mask;
			// Parses with no format provider and, unlike the overload below, does not call
			// InternalSetFormatProvider.
			InputMaskParser.Parse(this.mask, out this.sections, null);			
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mask">Mask specifying format of the content to apply a mask to.</param>
        /// <param name="formatProvider">Format provider for the mask.</param>
		public ParsedMask(string mask, System.IFormatProvider formatProvider)
		{
			this.mask = mask;
			InputMaskParser.Parse(this.mask, out this.sections, formatProvider);

			// Passes the provider to the parsed sections; skipped when parsing yields no sections.
			if (null != this.sections)
				this.sections.InternalSetFormatProvider( formatProvider );
		}

        /// <summary>
        /// Mask specifying format of the content to apply a mask to.
        /// </summary>
		public string Mask
		{
			get
			{
				return this.mask;
			}
		}

		internal SectionsCollection Sections
		{
			get
			{
				return this.sections;
			}
		}

        /// <summary>
        /// Applies the mask to the specified string.
        /// </summary>
        /// <param name="str">The data to apply the mask to.</param>
        /// <param name="maskMode">The mask mode to apply for the display.</param>
        /// <param name="promptChar">Prompt character to use.</param>
        /// <param name="padChar">Pad character to use.</param>
		public string ApplyMask(string str, MaskMode maskMode, char promptChar, char padChar)
		{
			int numberOfCharsMatched;
			return this.ApplyMask(str, maskMode, promptChar, padChar, out numberOfCharsMatched);
		}

        /// <summary>
        /// Applies the mask to the specified string.
        /// </summary>
        /// <param name="str">The data to apply the mask to.</param>
        /// <param name="maskMode">The mask mode to apply for the display.</param>
        /// <param name="promptChar">Prompt character to use.</param>
        /// <param name="padChar">Pad character to use.</param>
        /// <param name="numberOfCharsMatched">The number of characters matched.</param>
		public string ApplyMask(string str, MaskMode maskMode, char promptChar, char padChar, out int numberOfCharsMatched)
		{
			numberOfCharsMatched = EditorWithMask.SetText( this.Sections, str, promptChar, padChar );

			
			return EditorWithMask.GetText( this.Sections, maskMode, promptChar, padChar );
		}
	}

    /// <summary>
    /// Locates one section's rectangles in MaskInfo's rects list. indexInRects of -1 means not yet
    /// measured. For example, a section with 3 drawable characters following one with 5 gets
    /// indexInRects 5 and length 3.
    /// </summary>
    internal class MeasureCharCache
    {
        internal int length;
        internal int indexInRects = -1;

        internal MeasureCharCache()
        {
            this.indexInRects = -1;
            this.length = 0;
        }
    }
}
