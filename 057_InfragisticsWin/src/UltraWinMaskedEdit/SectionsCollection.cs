using System;
using Infragistics.Shared;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    #region SectionsCollection Class
    /// <summary>
    /// A collection of SectionBase instances. 
    /// </summary>
    public class SectionsCollection : SubObjectsCollectionBase
	{
		private EditorWithMask maskedEdit;
		
		private MaskInfo maskInfo;
		private System.IFormatProvider formatProvider = null;

		internal SectionsCollection(EditorWithMask maskedEdit) : base()
		{
			this.maskedEdit = maskedEdit;

		}

		internal void Initialize(EditorWithMask maskedEdit, MaskInfo maskInfo)
		{
			this.maskedEdit = maskedEdit;
			this.maskInfo = maskInfo;
		}

		internal void InternalSetFormatProvider(System.IFormatProvider formatProvider)
		{
			this.formatProvider = formatProvider;
		}

		#region FormatProvider
		/// <summary>
		/// Returns the IFormatProvider used in formatting masked data.
		/// </summary>
		internal System.IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
		}
		#endregion FormatProvider

		#region MaskedEdit
		internal EditorWithMask MaskedEdit
		{
			get
			{
				return this.maskedEdit;
			}
		}
		#endregion MaskedEdit

		#region MaskInfo
		internal MaskInfo MaskInfo
		{
			get
			{
				return this.maskInfo;
			}
		}
		#endregion MaskInfo

		#region InitialCapacity
		/// <summary>
		/// <see cref="SubObjectsCollectionBase.InitialCapacity"/>
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return 5;
			}
		}
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool IsReadOnly
		{
			get
			{
				// This returns hard true because there is no public API for
				// adding or deleting sections outside those exposed by the
				// control.
				//
				return true;
			}
		}
		#endregion IsReadOnly

		#region Add
		/// <summary>
		/// The section is linked back to this collection and its change event is hooked. Clear
		/// undoes the hook, so sections must come in only through Add.
		/// </summary>
		internal void Add(SectionBase section )
		{
			base.InternalAdd(section);

			section.InitSectionsCollection(this);	
			section.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion Add

		#region Indexer
		public SectionBase this[int index] 
		{ 
			get
			{
				return (SectionBase)this.GetItem(index);
			}
		}
		#endregion Indexer

		#region CopyTo
		public void CopyTo(SectionBase[] array, int arrayIndex)
		{
			base.CopyTo(array, arrayIndex);
		}
		#endregion CopyTo

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a contained sub object's property change notification is propagated.
		/// Changes of a contained section are passed on as a section change.
		/// </summary>
		/// <param name="info">Contains information about the sub object that changed.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo info)
		{
			if ( info.Source is SectionBase)
				base.NotifyPropChange(PropertyIds.Section, info );
		}
		#endregion OnSubObjectPropChanged

		#region Clear

		/// <summary>
		/// Handlers are unhooked before the items are dropped, so that removed sections no longer
		/// hold a path back to this collection.
		/// </summary>
		private void Clear()
		{
			for (int i = 0; i < this.Count; i++)
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			base.InternalClear();				  
		}
		#endregion Clear

		#region OnDispose
		/// <summary>
		/// Called when the parent <see cref="DisposableObject"/> is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			this.Clear();
			base.OnDispose();
		}
		#endregion OnDispose

		#region InternalClone
		/// <summary>
		/// Each section is cloned against the new collection before it is added. The editor and
		/// format provider are shared with the source, and the mask info is replaced.
		/// </summary>
		internal SectionsCollection InternalClone(MaskInfo maskInfo)
		{
			SectionsCollection cc = new SectionsCollection(this.maskedEdit);
			cc.Initialize(maskedEdit, maskInfo);
			cc.formatProvider = this.formatProvider;

			for (int i = 0; i < this.Count; i++)
			{
				SectionBase section = this[i];
				SectionBase sectionCopy = section.InternalClone(cc);
				cc.Add(sectionCopy);
			}

			return cc;
		}
		#endregion InternalClone

	}
	#endregion	// SectionsCollection Type
}
