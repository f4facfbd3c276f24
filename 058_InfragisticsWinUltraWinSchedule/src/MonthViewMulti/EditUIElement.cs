using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;


namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// This UIElement becomes a child of the CompositeEditor element when it is in edit mode.
	/// This element serves two purposes.  It draws the primary border when the element is inedit mode
	/// and it hosts the child element that we use to represent the Embeddable editor.
	/// </summary>
	public class EditUIElement : DependentTextUIElement
	{
		#region Private Variables
		
		/// <summary>
		/// Null when the hosting control is not an UltraCalendarCombo.
		/// </summary>
		private UltraCalendarCombo combo = null;

		#endregion Private Variables
			
		#region Constructor

		/// <summary>
		/// EditUIElement constructor.
		/// </summary>
		public EditUIElement ( UIElement parent ): base( parent, (IUIElementTextProvider)parent.ControlElement.UltraControl ) 
		{
			// The cast uses as, so the result is null for any other hosting control.
			this.combo = this.Control as UltraCalendarCombo;
		}

		#endregion Constructor

	
		#region PositionChildElements

		/// <summary>
		/// PositionChildElements override.
		/// </summary>
		protected override void PositionChildElements() 
		{
			// We do not need base.PositionChildElements() b/c we are never
			// scrolling within this control, so the child elements are never 
			// translated.
		}

		#endregion PositionChildElements
				
		
		#region InitAppearance

		/// <summary>
		///  Initializes an AppearanceData object and sets the flags to unresolved.
		/// </summary>
		/// <param name="appearance">The appearance which is to be initialized.</param>
		/// <param name="requestedProps">The requested properties which are already set.</param>
		/// <remarks>
		/// <p class="body">This method is used to initialize an <see cref="Infragistics.Win.AppearanceData"/> object using the element's assigned appearance and role properties.
		/// The <paramref name="requestedProps"/> parameter indicates which properties need to be resolved.  As a result if a member of <paramref name="requestedProps"/> is not used, it will be removed
		/// from the <paramref name="requestedProps"/> parameter.  This allows the calling method to identify which appearance properties still need to be resolved.</p>
		/// </remarks>
		/// <seealso cref="Infragistics.Win.AppearanceData"/>
		/// <seealso cref="Infragistics.Win.UIElementBase.RoleResolved"/>
		/// <seealso cref="Infragistics.Win.UIElementBase.MergeRole"/>
		/// <seealso cref="Infragistics.Win.UIElementBase.IsRoleSet"/>
		/// <seealso cref="Infragistics.Win.AppearanceData"/>
		/// <seealso cref="InitFontAppearance"/>
		/// <seealso cref="InitColorAppearance"/>
		/// <seealso cref="InitBackgroundAppearance"/>
		/// <seealso cref="InitMiscellaneousAppearance"/>	
		protected override void InitAppearance( ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			Infragistics.Win.UltraWinSchedule.CalendarCombo.CalendarComboEditorUIElement compositeEditorUIElement = base.GetAncestor( typeof( Infragistics.Win.UltraWinSchedule.CalendarCombo.CalendarComboEditorUIElement ) ) as Infragistics.Win.UltraWinSchedule.CalendarCombo.CalendarComboEditorUIElement;

			if ( null == compositeEditorUIElement )
			{
				base.InitAppearance( ref appearance, ref requestedProps );
			}
			else
			{
				// The owner resolves the text-area appearance first, and the base chain is used
				// only when the owner reports nothing resolved.
				bool resolved = compositeEditorUIElement.Owner.ResolveAppearance (
					compositeEditorUIElement.OwnerContext, 
					ref appearance,
					ref requestedProps,
					EmbeddableEditorArea.Text, 
					compositeEditorUIElement.IsHotTracking );

				if ( ! resolved )
				{
					// If the appearance has not been resolved by the owner,
					// fall back on the base implementation
					//
					 base.InitAppearance( ref appearance, ref requestedProps );
				}			
			}
		}
		#endregion InitAppearance
        
	}
}
