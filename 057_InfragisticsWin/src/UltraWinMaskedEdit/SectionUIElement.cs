using System.Drawing.Drawing2D;
  
using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// <b>UIElement object</b> for masked edit display.
	/// </summary>
	public sealed class SectionUIElement : UIElement
	{
		private SectionBase		section;

		/// <summary>
		/// Creates a new instance of an SectionUIElement.
		/// </summary>
		public SectionUIElement( UIElement parent, SectionBase section ) : base(parent )
		{
			this.Initialize(section);
		}

		/// <summary>
		/// Initializes the UIElement
		/// </summary>
		/// <param name="section"></param>
		internal void Initialize( SectionBase section )
		{
			if ( section == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_90") );

			this.section = section;
			this.PrimaryContext = section;
		}

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));
			}
		}

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.GetContext(typeof(EditorWithMask), true);
			}
		}

		/// <summary>
		/// Gets the section associated with this UIElement
		/// </summary>
		public SectionBase Section
		{
			get
			{
				return this.section;
			}
		}

		/// <summary>
		/// Draws the background.
		/// </summary>
		/// <param name="drawParams">Params for draw</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Draws the images.
		/// </summary>
		/// <param name="drawParams">Params for draw</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Called when PositionChildElements() is called on an element.
		/// </summary>
		protected override void PositionChildElements() 
		{
			if (this.MaskedEdit == null)
				return;

			// build a local collection of our children
			//
			UIElementsCollection	oldChildElements	= this.ChildElements;
			this.childElementsCollection				= null;

			Rectangle secRect;
			Rectangle[] charRegions;
			int ri;
			secRect = this.RectInsideBorders;
			charRegions = this.Section.CalcCharRegions();
			ri = 0;

			// build a collection of child element for our chars
			//
			UIElementsCollection	ces	= new UIElementsCollection(1 + this.Section.DisplayChars.Count);

			for ( int i = 0; i < this.Section.DisplayChars.Count; i++ )
			{
				DisplayCharBase dc	= this.Section.DisplayChars[i];
				char c				=  dc.GetDrawChar();

				// Chars that have nothing to draw get no element and use no character region. ri
				// therefore moves on only for chars that are drawn.
				if (c != TermValidator.NullChar )
				{
					if (ri >= charRegions.Length)
						break;

					Rectangle charRegion = charRegions[ri++];
					DisplayCharUIElement charElem = (DisplayCharUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(DisplayCharUIElement), true);

					if (charElem == null )
						charElem = new DisplayCharUIElement(this, dc);
					else
						charElem.Initialize(dc);

					// The region is moved onto the section's left edge, and its own Y is dropped
					// so that it starts at the section top.
					charRegion.Offset(secRect.X, secRect.Y - charRegion.Y);
					// The real glyph height is kept before the region is stretched to the full
					// section height.
					int charHeight = charRegion.Height;
				

					if (charRegion.Height < secRect.Height)
						charRegion.Height = secRect.Height;
				
					charElem.Rect = charRegion;

					charElem.CharHeight = charHeight;

					ces.Add(charElem);
				
				}
			}

			// Child elements are added in reverse order, so the last char comes first.
			for(int i = ces.Count - 1; i >= 0; i-- )
			{
				if (ces[i] != null)
					this.ChildElements.Add(ces[i]);
			}

			ces.Clear();

			// now clear our our old collection since we are finished with it
			//
			oldChildElements.Clear();

		}

		/// <summary>
		/// Gets the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{
				return UIElementBorderStyle.None;
			}
		}
		/// <summary>
		/// Allows an element to initialize an element appearance with its own
		/// settings.
		/// </summary>
		/// <param name="appData">The appearance to initialize.</param>
		/// <param name="requestedProps">A flag of the requested appearance attributes.</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			this.Section.ResolveAppearance(ref appData, ref requestedProps, this.MaskedEditEmbeddableElement, false);
		}

		/// <summary>
		/// Gets a boolean indicating whether to clip the children.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return false;
			}
		}
	}
}
