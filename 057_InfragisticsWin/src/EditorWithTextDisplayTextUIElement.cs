using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Text child of EditorWithTextUIElement. Its appearance, focus rectangle and enabled state
	/// come from the parent's owner.
	/// </summary>
	public class EditorWithTextDisplayTextUIElement : TextUIElement
	{
		private EditorWithTextUIElement editorWithTextUIElement;
		
		/// <summary>
		/// The parent field stays null for any other parent, and the overrides below dereference
		/// it.
		/// </summary>
		public EditorWithTextDisplayTextUIElement( UIElement parentElement, string text ) : base( parentElement, text )
		{
			// Hoist the EditorWithTextUIElement
			if ( parentElement is EditorWithTextUIElement )
				this.editorWithTextUIElement = parentElement as EditorWithTextUIElement;
		}

		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		// Reset the flag that tells the editor that edit mode is being
		// entered from a mouse click.
		//
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			EditorWithText editor = this.editorWithTextUIElement.Editor as EditorWithText;
			if ( null != editor )
				editor.EnteringEditFromMouseClick = false;

			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Tooltip colors are forced first. Then the owner's "SelectedText" custom appearance is
		/// used, with the base appearance used only when that does not resolve.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Set the colors appropriately to draw ourselves as a tooltip
			//
			if ( this.editorWithTextUIElement.HighestLevelEmbeddableElement.IsToolTip )
			{
				appearance.BackColor			= SystemColors.Info;
				appearance.ForeColor			= SystemColors.InfoText;
				appearance.BackGradientStyle	= GradientStyle.None;
			
				// turn off backcolor, forecolor and gradient since we set
				// them regardless of caller preferences
				//
				requestedPropFlags &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BackGradientStyle);
			}

			bool isHotTracking = editorWithTextUIElement.IsHotTracking;

			// If there are any appearances for the selected text, they should take precedence.
			//
			if (!this.editorWithTextUIElement.Owner.ResolveAppearance(this.editorWithTextUIElement.OwnerContext, 
				ref appearance, ref requestedPropFlags, 
				EmbeddableEditorArea.Custom, isHotTracking, "SelectedText"))
				base.InitAppearance( ref appearance, ref requestedPropFlags );
		}

		// Draw the focus rectangle based upon the owner's setting
		//
		protected override bool DrawsFocusRect
		{
			get
			{
				return this.editorWithTextUIElement.Owner.ShouldDrawFocus( this.editorWithTextUIElement.OwnerContext );
			}
		}            

		/// <summary>
		/// Paints a back color only when the owner resolves a "SelectedText" appearance, defaulting
		/// to the window color when that appearance has none.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			AppearanceData appearance = new AppearanceData();

			AppearancePropFlags requestedPropFlags = AppearancePropFlags.BackColor;

			// Only draw a back color if there is an appearance for the selected text.
			//
			if ( !this.editorWithTextUIElement.Owner.ResolveAppearance(this.editorWithTextUIElement.OwnerContext, 
				ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Custom, false, "SelectedText" ) )
				return;

			if ( appearance.BackColor.IsEmpty )
				appearance.BackColor = SystemColors.Window;

			DrawUtility.DrawBackColor( drawParams.ControlElement == null ? null : drawParams.ControlElement.Control,
				drawParams.Graphics,
				ref appearance,
				this.RectInsideBorders, this.RectInsideBorders, true, drawParams.AlphaBlendMode );
		}

		#region Base class overrides (Mostly for UltraGrid Support)

		public override bool Enabled
		{
			get
			{
				return this.editorWithTextUIElement.Owner.IsEnabled( this.editorWithTextUIElement.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion Base class overrides (Mostly for UltraGrid Support)
	}
}
