using System;
using System.Drawing;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Represents a collection of <see cref="VisibleMonth"/> objects
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// Use the VisibleMonths collection to access the current month(s) that are being displayed by the control. This collection is a zero based collection. 
	/// By default the <see cref="VisibleMonth.Row"/> and <see cref="VisibleMonth.Col"/> properties of the VisibleMonth objects depend on the value of
	/// the <see cref="UltraMonthViewMultiBase.MonthOrientation"/>.
	/// </p>
	/// </remarks>
    public class VisibleMonths : SubObjectsCollectionBase
	{
		#region Private Variables
		private UltraMonthViewMultiBase owningControl = null;
        /// <summary>
        /// Only the starting list size. Reset grows the list to Width × Height and shrinks it again
        /// as needed.
        /// </summary>
        private const int initialCapacity = 4;  //we display 4, so why size for more
		#endregion //Private Variables			
    
		#region Constructor/Destructor Methods

		#region VisibleMonths Constructor

		internal VisibleMonths(UltraMonthViewMultiBase owningControl)
		{
			if (owningControl == null)
				throw new ArgumentNullException();

			this.owningControl = owningControl;
		}
		#endregion //VisibleMonths Constructor			

		#endregion //Constructor/Destructor Methods

        #region Properties
        
        #region Public
		
		#region IsReadOnly

		/// <summary>
		/// Returns a value indicating whether members of the collection can be added or removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}
		#endregion //IsReadOnly
			
		#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity for the collection. When the collection is created this determines the starting index size for the list portion of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return initialCapacity;  }
		}

		#endregion //InitialCapacity
	
        #region All

        /// <summary>
        /// Returns an unsorted array containing the items in the collection. (Read-only)
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object[] All
        {
            get { return base.All;  }
            set { throw new System.NotSupportedException(); }
        }
        #endregion //All

        #region this[int]

        /// <summary>
        /// Returns the VisibleMonth at the specified index. (Read Only)
        /// </summary>
        /// <param name="index">An integer value representing the index of the month.</param>
        /// <value>the VisibleMonth at the specified index</value>
        /// <seealso cref="Count"/>
        public VisibleMonth this[int index]
        {
            get
            {
                // Bounds are checked here, so callers get ArgumentOutOfRangeException instead of
                // an error from the base list.
                if (index < 0 || index >= this.Count)
                    throw new ArgumentOutOfRangeException();
                
                return (VisibleMonth)this.GetItem(index);
            }
        }
        #endregion //this[int]   

        #region this[int row, int col]

        /// <summary>
		/// Returns a VisibleMonth object based on the row and col, taking into account the orientation. (Read Only)
		/// </summary>
		/// <value>VisibleMonth object. </value>
		/// <remarks>
		/// <p class="body">This indexer accepts a value for row and a value for col and then returns a specific VisibleMonth
		/// object based upon these values. If the control is set with a <see cref="UltraMonthViewMultiBase.MonthOrientation"/> 
		/// of Horizontal then this indexer will retunrt VisibleMonths from left to right then by going to the next row. However,
		/// if the orientation is Vertical then the indexer will collect the VisibleMonths from top to bottom then by
		/// going to the next column.
		/// </p>
		/// </remarks>
		/// <seealso cref="Count"/>
		/// <seealso cref="VisibleMonth"/>
		public VisibleMonth this[int row, int col]
		{
			get
			{
				if (row * col >= this.Count || row * col < 0)
					throw new System.ArgumentOutOfRangeException();

				Size monthDimensions = this.owningControl.MonthDimensionsResolved;
				// This is the inverse of VisibleMonth.Row and Col. With Horizontal and Width 3,
				// row 1 col 1 gives index 4. With Vertical and Height 2, row 1 col 1 gives index
				// 3.
				if (this.owningControl.MonthOrientation == MonthOrientation.AcrossThenDown)
					return this[row * monthDimensions.Width + col];
				else
					return this[ (col * monthDimensions.Height + row) ];
			}
		}
			

		#endregion //this[int row, int col]
		
        #endregion //Public
	
        #endregion //Properties

        #region Methods

        #region Reset
        internal void Reset()
		{
			Size monthDimensions = this.owningControl.MonthDimensionsResolved;

			// An empty grid clears the collection but still raises the change notification, so the
			// display refreshes to show nothing.
			if (monthDimensions.Width == 0 || monthDimensions.Height == 0)
			{
				this.InternalClear();

				this.owningControl.FireOnVisibleMonthsChanged();

				return;
			}

			int count = (monthDimensions.Width * monthDimensions.Height);
			// Always the first day of the month, so adding months never hits an invalid day
			// number.
			DateTime currentDate = new DateTime(this.owningControl.FirstMonth.Year.YearNumber, this.owningControl.FirstMonth.MonthNumber, 1);
			try
			{
				currentDate.AddMonths(count);
			}
			catch (System.ArgumentException )
			{
				// When adding the full count would overflow, the start is pulled back so that
				// count months fit below DateTime.MaxValue.
				currentDate = (DateTime.MaxValue).AddMonths(-count);
			}


			for(int i=0; i<count; i++)
			{
				Month currentMonth = this.owningControl.CalendarInfo.GetMonth(currentDate.Month, currentDate.Year);

                // Existing VisibleMonth objects are reset in place rather than replaced. Their
                // identity stays stable for UI elements that use them as context.
                if (i < this.Count)
					this[i].Reset(currentMonth, i);
				else
					this.InternalInsert(i, new VisibleMonth(currentMonth, i, this.owningControl));

				if (i < count)
				    currentDate = currentDate.AddMonths(1);
			}
            
			// remove the months that are not visible
			for (int i = this.Count - 1; i >= count; i--)
			{
				((VisibleMonth)this[i]).Dispose();
				this.InternalRemove(i);
            }

			//This will force the UIElement to become invalid so that control can repaint itself the next time since
			//the month info has changed
			this.owningControl.FireOnVisibleMonthsChanged();
		}
		#endregion Reset	

		#region CopyTo
		/// <summary>
		/// Copies the items from the collection to an array.
		/// </summary>
		/// <param name="array">An array restricted to the VisibleMonth type.</param>
		/// <param name="index">The starting index in the array where the items will be inserted.</param>
		public void CopyTo(VisibleMonth[] array, int index)
		{
			base.CopyTo((System.Array)array, index);
		}
		#endregion //CopyTo

        #endregion //Methods
	
    
    }

}
