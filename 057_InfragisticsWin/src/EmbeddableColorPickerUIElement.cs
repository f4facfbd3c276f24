using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region EmbeddableColorPickerUIElement
	/// <summary>
	/// Embeddable element for editors that ask the end user to select a color.
	/// </summary>
	public class EmbeddableColorPickerUIElement : EditorWithTextAndDropDownUIElementBase
	{
		private ColorBoxUIElement colorBoxUIElement;
		
		/// <summary>
		/// Initializes a new instance of <see cref="EmbeddableColorPickerUIElement"/>.
		/// </summary>
		/// <param name="parentElement">Parent UIElement</param>
		/// <param name="owner">Owner of the data/element.</param>
		/// <param name="editor">Referenced embeddable editor instance.</param>
		/// <param name="ownerContext">Context for which element will be displayed.</param>
		/// <param name="includeEditElements">Indicates if edit version of the elements should be added.</param>
		/// <param name="reserveSpaceForEditElements">Indicates if space for edit elements should be reserverd if they are not displayed.</param>
		/// <param name="drawOuterBorders">Indicates if element should draw its outer borders.</param>
		/// <param name="isToolTip">Indicates if element should display in its own tip window.</param>
		public EmbeddableColorPickerUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}
		
		/// <summary>
		/// Return a string that the user understands to describe the color specified.
		/// </summary>
		/// <param name="color">Color to return its string representation.</param>
		/// <returns>String representation of the color.</returns>
		public static string GetColorName(Color color)
		{
			// Names are preferred for known, named and system colors, so Color.Red gives "Red"
			// rather than its components.
			if (color.IsKnownColor || color.IsNamedColor || color.IsSystemColor)
				return color.Name;

			// This check comes after the named test; an empty color yields an empty string instead
			// of "0, 0, 0".
			if (color.IsEmpty)
				return String.Empty;

			// Other colors become their components, for example R=12, G=200, B=255 gives "12, 200,
			// 255". Alpha is left out, so colors differing only in transparency get the same text.
			string strRes = color.R.ToString();
			strRes += ", ";
			strRes += color.G.ToString();
			strRes += ", ";
			strRes += color.B.ToString();

			return strRes;
		}

		/// <summary>
		/// Disposes of the child elements of the control
		/// </summary>
		protected override void OnDispose()
		{
			// Only the lazily created color box is disposed here; it is nulled so a later access
			// to ColorBoxUIElement would create a new one.
			if (colorBoxUIElement != null)
			{
				colorBoxUIElement.Dispose();
				colorBoxUIElement = null;
			}
		}

		/// <summary>
		/// Returns an instance of the single ColorBoxUIElement that this instance will
		/// use when determining its child elements
		/// </summary>
		protected ColorBoxUIElement ColorBoxUIElement
		{
			get
			{
				// Created once and reused across layout passes instead of allocating a swatch on
				// every PositionElements call.
				if (colorBoxUIElement == null)
					colorBoxUIElement = new ColorBoxUIElement(this);

				return colorBoxUIElement;
			}
		}

		/// <summary>
		/// Called during the position of child elements.  If a width attribute is auto
		/// resizable the element will position its child element twice with a different phase 
		/// flag indicating the pass.  The phase flags include PriorToTextElement where any elements
		/// which are on the left side of the caption position element would position themselves, 
		/// AfterCaptionElement where any elements to the right of the caption element would position 
		/// themselves and on supplied pass where all elements are positioned.
		/// </summary>
		/// <param name="workRect">Rect in which elements should be positioned.</param>
		/// <param name="phase">Phase/pass of the position elements call.</param>
		/// <param name="oldElements">Collection of UIElements that existed prior to the the elements being positioned.</param>
		/// <returns>Modified workRect taking into account sizing done by the element.</returns>
		protected override System.Drawing.Rectangle PositionElements(System.Drawing.Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements)
		{
			// The swatch is placed only in the BeforeTextElement pass; every other phase returns
			// workRect unchanged.
			if (ChildElementPhase.BeforeTextElement == phase)
			{
				// set the image
				this.ColorBoxUIElement.Color =((ColorPickerEditor)this.Editor).GetElementDisplayColor(this);
				
				// position the image
				Rectangle rectImage = workRect;
				// For example, a workRect of (0,0,100,20) gives a swatch of (1,1,20,18). It is
				// inset one pixel top and bottom and one pixel from the left.
				rectImage.Inflate(0, -1);
				rectImage.Width = 20;
				rectImage.X += 1;
				this.ColorBoxUIElement.Rect = rectImage;

				// add a child element for the icon
				this.ChildElements.Add(this.ColorBoxUIElement);

				// move the rect
				workRect.Width -= 22;
				// 22 pixels are the 20-pixel swatch plus 1 pixel on each side, so the text starts
				// just past the swatch and its width shrinks by the same amount.
				workRect.X += 22;
			}
			// The phase-adjusted rectangle is returned so that later layout uses only the space
			// left of or right of the swatch.
			return workRect;
		}

		#region InvokePositionElements
		/// <summary>
		/// Returns true to indicate that PositionElements should be called at least once, to give it a chance to add child elements
		/// </summary>
		protected override bool InvokePositionElements
		{
			// This forces the layout call even when nothing else would trigger it, because the
			// swatch is only added inside PositionElements.
			get { return true; }
		}
		#endregion

		#region GetEditorWithTextChildUIElement

		private EditorWithTextUIElement GetEditorWithTextChildUIElement()
		{
			for (int i = 0; i < this.ChildElements.Count; i++)
			{
				// This is an exact type match, so subclasses of EditorWithTextUIElement are
				// skipped and only the first exact match is returned.
				if (typeof(EditorWithTextUIElement) == this.ChildElements[i].GetType())
					return this.ChildElements[i] as EditorWithTextUIElement;
			}
			return null;
		}
		#endregion //GetEditorWithTextChildUIElement
	}
	#endregion //EmbeddableColorPickerUIElement
}
