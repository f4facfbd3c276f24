/*
 * Supplies the Cut, Copy, Paste and Select All right-click menu for an EditorWithMask. Each item's
 * click handler forwards straight to the matching ContextMenu_ method on the editor given to the
 * constructor. OnPopup recomputes every item's Enabled flag from that editor's current edit state
 * just before the menu opens, so the items reflect the selection and read-only state at that
 * moment.
 */
using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	internal class EditContextMenu : ContextMenu
	{
		#region Data Members

		/// <summary>
		/// Editor that receives every click through its ContextMenu_ handlers and whose edit state
		/// drives OnPopup.
		/// </summary>
		private EditorWithMask maskedEdit;

		private MenuItem cutMenuItem;

		private MenuItem copyMenuItem;

		private MenuItem pasteMenuItem;
		
		private MenuItem selectAllMenuItem;

		#endregion Data Members

		#region Constructor

		internal EditContextMenu( EditorWithMask maskedEdit )
		{
			this.maskedEdit = maskedEdit;

			this.MenuItems.Add( cutMenuItem = new MenuItem( 
                Shared.SR.GetString("EditContextMenuCut"), new EventHandler( CutEventHandler ) ) );
			this.MenuItems.Add( copyMenuItem = new MenuItem( 
                Shared.SR.GetString("EditContextMenuCopy"), new EventHandler( CopyEventHandler ) ) );
			this.MenuItems.Add( pasteMenuItem = new MenuItem( 
                Shared.SR.GetString("EditContextMenuPaste"), new EventHandler( PasteEventHandler ) ) );
			
			this.MenuItems.Add( "-" );

			this.MenuItems.Add( selectAllMenuItem = new MenuItem( 
                Shared.SR.GetString("EditContextMenuSelectAll"), new EventHandler( SelectAllEventHandler ) ) );
		}
		
		#endregion Constructor

		#region Event Handlers

		private void CutEventHandler(object sender, EventArgs e)
		{
			this.MaskedEdit.ContextMenu_CutEventHandler();
		}

		private void CopyEventHandler(object sender, EventArgs e)
		{
			this.MaskedEdit.ContextMenu_CopyEventHandler();
		}

		private void PasteEventHandler(object sender, EventArgs e)
		{
			this.MaskedEdit.ContextMenu_PasteEventHandler();
		}

		private void SelectAllEventHandler(object sender, EventArgs e)
		{
			this.MaskedEdit.ContextMenu_SelectAllEventHandler();
		}

		#endregion Event Handlers

		#region MaskedEdit
		
		private EditorWithMask MaskedEdit
		{
			get { return this.maskedEdit; }
		}
		
		#endregion MaskedEdit

		#region OnPopup
		
		/// <summary>
		/// Each chain starts with IsInEditMode, and &amp;&amp; stops at the first false, so
		/// MaskedEditElementBeingEdited and its EditInfo are read only in edit mode. Paste needs
		/// some clipboard data object, not text in particular, plus a writable EditInfo. Cut and
		/// Copy need a selection, and Cut is also refused when ReadOnly.
		/// </summary>
		protected override void OnPopup(EventArgs e)
		{
			if ( null != this.pasteMenuItem )
                this.pasteMenuItem.Enabled = ( null != Clipboard.GetDataObject() ) 
                                            && this.MaskedEdit.IsInEditMode 
                                            && null != this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo 
                                            && !this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.ReadOnly;

			if ( null != this.copyMenuItem )
				this.copyMenuItem.Enabled = this.MaskedEdit.IsInEditMode 
											&& null != this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo
											&& this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.IsAnyTextSelected;

			if ( null != this.cutMenuItem )
				this.cutMenuItem.Enabled = this.MaskedEdit.IsInEditMode 
											&& null != this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo
											&& this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.IsAnyTextSelected
											&& !this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.ReadOnly;

			// Select All is disabled only when the selection already covers everything. With 10
			// display chars, start 0 and length 10 disable it, while start 0 with length 4, or
			// start 2, enable it.
			if ( null != this.selectAllMenuItem )
				this.selectAllMenuItem.Enabled = this.MaskedEdit.IsInEditMode 
									&& null != this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo 
									&& this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.IsInitialized 
									&& ( this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.SelectionStart > 0 
									|| this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.SelectionLength 
										< this.MaskedEdit.MaskedEditElementBeingEdited.EditInfo.GetTotalNumberOfDisplayChars() );

			base.OnPopup( e );
		}
		
		#endregion OnPopup
	}
}
