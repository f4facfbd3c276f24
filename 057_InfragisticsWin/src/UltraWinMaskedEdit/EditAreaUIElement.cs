using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The UIElement that represents the edit area of the masked edit.
	/// </summary>
	public class EditAreaUIElement : UIElement
	{
		#region Constructors

		public EditAreaUIElement( UIElement parent ) : base( parent ) { }

		#endregion Constructors

		#region MaskedEdit

		internal EditorWithMask MaskedEdit
		{
			get	{ return (EditorWithMask)this.GetContext( typeof(EditorWithMask), true ); }
		}

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get	{ return (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) ); }
		}

		internal MaskInfo MaskInfo
		{
			get	{ return this.MaskedEditEmbeddableElement != null ? this.MaskedEditEmbeddableElement.MaskInfo : null; }
		}

		#endregion MaskedEdit

		#region CalcSize

		/// <summary>
		/// Returns the width as the sum of every section's width and the height as the tallest
		/// section, e.g. sections 30x14, 8x14 and 20x16 give 58x16. Throws if MaskInfo is null,
		/// since only Sections is null-checked.
		/// </summary>
		internal Size CalcSize()
		{
			SectionsCollection sections = this.MaskInfo.Sections;

			if ( null == sections )
                return Size.Empty;
                
			// Display char locations are marked stale before measuring so each section measures
			// against fresh positions.
			this.MaskInfo.DirtyDisplayCharLocations();

			int width = 0;

			int height = 0;

			for ( int i = 0; i < sections.Count; i++ )
			{
				SectionBase section = sections[ i ];

				Size size = section.CalcSize();
    
				width += size.Width;

				if ( height < size.Height )
					height = size.Height;
			}

			return new Size( width, height );
		}

		#endregion CalcSize

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			if ( null == this.MaskedEdit )
				return;

			// MaskInfo can still be null here even when MaskedEdit is found, so both it and its
			// Sections are checked before laying out.
			SectionsCollection sections = this.MaskedEditEmbeddableElement.MaskInfo != null ? this.MaskedEditEmbeddableElement.MaskInfo.Sections : null;

			if ( null == sections )
				return;

			UIElementsCollection current_child_elements = this.ChildElements;

			// Clearing the collection makes ChildElements start empty, so only the elements
			// re-added below stay as children.
			this.childElementsCollection = null;
			
			Rectangle current_rect = this.RectInsideBorders;

			UIElementsCollection new_child_elements = new UIElementsCollection( 1 + sections.Count );
                
			// This way when the LayeredLayout assigns the rect to the child
			// elements it does it from the end of the array to the beginning
			// which should be more efficient since it will not invalidate the
			// layout of previously created and sized UIElements.
			//
			for ( int i = 0; i < sections.Count; i++ )
			{
				SectionBase section = sections[ i ];

				// Reuses an existing section element where one is left over, so elements are not
				// recreated on every layout pass.
				SectionUIElement element = (SectionUIElement)UIElement.ExtractExistingElement( current_child_elements, typeof(SectionUIElement), true );
					
				Size size = section.CalcSize();

				int width = size.Width;

				
				// Section's width could be zero if mask is empty. In which case don't reserve
				// space for the section.
				//
				if ( width != 0 || this.MaskInfo.IsBeingEditedAndFocused )
				{
					if ( null == element )
						element = new SectionUIElement( this, section );
					else
						element.Initialize( section );

					element.Rect = new Rectangle( current_rect.X, current_rect.Y, width, current_rect.Height );

					// Sections are laid left to right, each starting where the previous one ended.
					current_rect.Offset( width, 0 );
                    
					new_child_elements.Add( element );
				}
			}

			// Children are added in reverse so the last section ends up first in the collection.
			for ( int i = new_child_elements.Count - 1; i >= 0; i-- )
			{
				if ( null != new_child_elements[i] )
					this.ChildElements.Add( new_child_elements[i] );
			}

			// Leftover elements that were not reused are discarded here.
			current_child_elements.Clear( );
		}

		#endregion PositionChildElements

		#region InitAppearance 

		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// The area we draw is provided by the parent UIElement (the area not occupied by borders,
			// button UIElements, etc.)  We should not draw a background here unintentionally if the Button Appearance
			// does a good job of paintint it.
		}
		#endregion InitAppearance 

		#region DrawBackColor

		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// The area we draw is provided by the parent UIElement (the area not occupied by borders,
			// button UIElements, etc.)  We should not draw a background here unintentionally if the Button Appearance
			// does a good job of paintint it.
		}

		#endregion DrawBackColor
        
		#region DrawImageBackground

		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// The area we draw is provided by the parent UIElement (the area not occupied by borders,
			// button UIElements, etc.)  We should not draw a background here unintentionally if the Button Appearance
			// does a good job of paintint it.
		}

		#endregion DrawImageBackground
        
		#region BorderStyle
        
		// Hardcode the BorderStyle to None so none gets painted.
		//
		public override UIElementBorderStyle BorderStyle
		{ 
			get
			{
				return UIElementBorderStyle.None;
			}
		}
		#endregion
	}
}
