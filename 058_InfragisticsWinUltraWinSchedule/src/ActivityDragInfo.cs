/*
 * Carries the date where an activity drag began and the latest date the drag has reached, as two
 * independent read/write properties over private fields; nothing here checks their order or sets
 * one from the other.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinSchedule
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="Used by localizable serialization.")]
	internal class ActivityDragInfo
	{
		#region Constructor

		public ActivityDragInfo()
		{

		}

		#endregion Constructor

		#region Properties


		public System.DateTime StartDragDate
		{
			get
			{
				return this.startDragDate;
			}
			set
			{
				this.startDragDate = value;
			}
		}

		public System.DateTime LastDragDate
		{
			get
			{
				return this.lastDragDate;
			}
			set
			{
				this.lastDragDate = value;
			}
		}

		#endregion Properties

		#region Private Variables

		private System.DateTime startDragDate;
		private System.DateTime lastDragDate;

		#endregion Private Variables
	}
}
