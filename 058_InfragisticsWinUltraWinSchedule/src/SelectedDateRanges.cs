using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Strongly typed collection of DateRange objects
	/// </summary>
	public class SelectedDateRanges : SubObjectsCollectionBase
	{
		private const int					initialCapacity = 10;
		private int							internalMaxSelectedDaysCount;
		private int							selectedDaysCount;
		private UltraCalendarInfo			owningCalendarInfo;
		private bool						isClone;
		private Stack						oldDateRanges;
		private SelectedDateRanges			reusableSelectedDateRangesCollection;
		/// <summary>
		/// The version starts one above the cached count's version, so the first call to
		/// CountSelectedItems always recounts instead of returning the initial zero.
		/// </summary>
		private int							collectionVersion = int.MinValue + 1;
		private int							selectedCountCollectionVersion = int.MinValue;

		internal SelectedDateRanges(UltraCalendarInfo owningCalendarInfo)
		{
			if (owningCalendarInfo == null)
			{
				throw new ArgumentNullException();
			}
			this.owningCalendarInfo = owningCalendarInfo;	
			this.owningCalendarInfo.CalendarInfoChanged += new CalendarInfoChangedEventHandler(this.OnCalendarInfoChanged);
			this.internalMaxSelectedDaysCount = owningCalendarInfo.MaxSelectedDays;
		}

		/// <summary>
		/// Private constructor used to create a clone of a SelectedDateRangesCollection object.
		/// </summary>
		private SelectedDateRanges(UltraCalendarInfo owningCalendarInfo, SelectedDateRanges collectionToClone)
		{
			// Snapshots are read-only and do not subscribe to CalendarInfoChanged, so they keep
			// the selection as it was when they were taken.
			this.isClone = true;
			this.owningCalendarInfo = owningCalendarInfo;
			this.internalMaxSelectedDaysCount = owningCalendarInfo.MaxSelectedDays;
			if (collectionToClone == null)
			{
				return;
			}
			for (int i = 0; i < collectionToClone.Count; i++)
			{
				DateRange currRange = collectionToClone.GetItem(i) as DateRange;
				this.InternalAdd(this.internalCreateItem(currRange.StartDate, currRange.EndDate));				
			}
		}

		/// <summary>
		/// Returns the initial capacity for the number of items that can be added to the collection.
		/// </summary>
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		protected override int InitialCapacity
		{
			get
			{
				return SelectedDateRanges.initialCapacity;
			}			
		}

		/// <summary>
		/// Returns true if the collection is in read-only mode.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				// SelectedDateRanges collections are always read-only if they 
				// were created from a CreateSnapShot call.
				return this.isClone;				
			}
		}

		/// <summary>
		/// Provides a means of accessing the UltraCalendarInfo instance that owns this collection.
		/// </summary>
		[
			Browsable(false),
			EditorBrowsable(EditorBrowsableState.Advanced)		
		]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return owningCalendarInfo;
			}
		}

		/// <summary>
		/// EventHandlerfor the CalendarInfoChanged event.
		/// </summary>
		protected void OnCalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e)
		{								
			if (this.isClone)
				return;

			switch ((PropertyIds)e.PropChangeInfo.PropId)
			{
				case(PropertyIds.MinDate):
				case(PropertyIds.MaxDate):
				{
					// A selection that lies wholly inside the allowed dates can make Remove throw
					// an ArgumentException; that is traced and ignored, so the version bump and
					// day cache reset still happen.
					try
					{
						if ((PropertyIds)e.PropChangeInfo.PropId == PropertyIds.MaxDate)
						{		
							// we cannot have a selecteddate range exceeding the maxdate of calendarinfo.
							this.Remove(this.CalendarInfo.MaxDate.AddDays(1), DateTime.MaxValue);
						}
						else
						{		
							// we cannot have a selecteddate range exceeding the mindate of calendarinfo.
							this.Remove(DateTime.MinValue, this.CalendarInfo.MinDate.AddDays(-1));							
						}
					}
					catch (ArgumentException aExc)
					{
						Trace.WriteLine(aExc, TraceCategory.SelectedDateRanges, 
							   TraceLevel.Info);
					}
					this.ClearSelectedDaysCollections();
					this.CollectionChanged();
				}
					break;

				case(PropertyIds.MaxSelectedDays):
					this.internalMaxSelectedDaysCount = this.CalendarInfo.MaxSelectedDays;
					break;
				
				case(PropertyIds.SelectTypeDay):
					break;

				case(PropertyIds.DaysOfWeek):
					// A change to days of the week only matters to the selection when it affects
					// visibility or enablement.
					if (e.PropChangeInfo.FindPropId(PropertyIds.Visible) == null && e.PropChangeInfo.FindPropId(PropertyIds.Enabled) == null)
					{
						break;
					}
					this.CollectionChanged();
					this.IsMaxItemsExceeded(true);
					this.ClearSelectedDaysCollections();
					break;

				default:
				{
					// For any other property, the selection is only rechecked when the Enabled
					// state of a day-type object changed, since that alters which days are
					// selectable.
					PropChangeInfo pci = e.PropChangeInfo.FindPropId(PropertyIds.Enabled);

					if (pci == null)
						break;
					
					Type objType = pci.Source.GetType();
					if (objType != typeof(Day) && 
						objType != typeof(Week) && 
						objType != typeof(Month) &&
						objType != typeof(Year) && 
						objType != typeof(DayOfWeek) && 
						objType != typeof(DayOfMonth) && 
						objType != typeof(DayOfYear) && 
						objType != typeof(MonthOfYear) && 
						objType != typeof(WeekOfYear) )
					{
						break;
					}

					this.CollectionChanged();
					this.IsMaxItemsExceeded(true);
					this.ClearSelectedDaysCollections();
				}
					break;

			}
					
		}

		/// <summary>
		/// Internal method that creates a snapshot clone of the selected date ranges collection.
		/// </summary>
		internal SelectedDateRanges CreateSnapShot()
		{                                       
			return new SelectedDateRanges(CalendarInfo, this);
		}

		internal DateTime Min(DateTime d1, DateTime d2)
		{
			return (d1 < d2) ? d1 : d2;
		}

		internal DateTime Max(DateTime d1, DateTime d2)
		{
			return (d1 > d2) ? d1 : d2;
		}

		internal bool DoesOverlappingDateRangeExist(DateTime start, DateTime end)
		{
			// The arguments may come in either order; they are normalized so the span is
			// non-empty.
			DateTime tempStart = start < end ? start : end;
			DateTime tempEnd = start < end ? end : start;

			foreach (DateRange dr in this)
			{
				if ( (dr.StartDate >= tempStart && dr.StartDate <= tempEnd) ||
					(dr.StartDate < tempStart && dr.EndDate > tempEnd) ||
					(dr.EndDate >= tempStart && dr.EndDate <= tempEnd) )
				{
					return true;
				}
			}
			return false;
		}

		internal bool ApplySelectionChange(SelectedDateRanges initialSelection, DateTime pivotDate, 
										   DateTime selectItemDate, bool select, 
										   bool clearExistingSelection, ref bool wouldHaveExceededMaxSelectedDays, 
										   int pivotSize)
		{
			pivotDate = UltraCalendarInfo.RemoveTime(pivotDate);
			selectItemDate = UltraCalendarInfo.RemoveTime(selectItemDate);
			// The reusable scratch collection is emptied here; it is shared by every edit method,
			// so only one pending change can be staged at a time.
			SelectedDateRanges tempRanges = this.GetReusableSelectedDateRangesCollection(false);

			if (!clearExistingSelection && initialSelection != null)
			{
				CloneItems(initialSelection, tempRanges);
				if (select)
				{
					// When selecting, the part of the old selection from just past the pivot block
					// to the target date is removed first, so shrinking a drag back toward the
					// pivot deselects the days it leaves; pivotSize is 0 here from the shorter
					// overload.
					tempRanges.internalRemoveDates(pivotDate.AddDays(pivotSize), selectItemDate);
				}
				else
				{
					// When deselecting, the whole span from pivot to target is removed; no range
					// is added afterwards.
					tempRanges.internalRemoveDates(pivotDate, selectItemDate);
				}
			}

			wouldHaveExceededMaxSelectedDays = false;
			if (select)
			{
				bool collectionModified = false;
									
				tempRanges.AddAndCombineRanges(pivotDate, selectItemDate, out collectionModified);
				if (collectionModified)
					tempRanges.CollectionChanged();

				wouldHaveExceededMaxSelectedDays = tempRanges.IsMaxItemsExceeded(true);
			}

			BeforeSelectedDateRangeChangeEventArgs beforeChangeEventargs;

			// The same flag is passed for both whether the maximum was exceeded and whether to
			// show the message; a listener may clear the message flag or cancel.
			beforeChangeEventargs = new BeforeSelectedDateRangeChangeEventArgs(tempRanges, wouldHaveExceededMaxSelectedDays, wouldHaveExceededMaxSelectedDays);

			CalendarInfo.FireBeforeSelectedDateRangeChange(beforeChangeEventargs);

			// Returns true for "not changed" and false for "committed": the reverse of what the
			// name suggests.
			if (beforeChangeEventargs.Cancel)
			{
				// Cancel caused us to not have a change.  True indicates
				// did not change.
				return true;
			}
			
			if (beforeChangeEventargs.DisplayMaxSelectedDaysErrorMsg && beforeChangeEventargs.WasMaxSelectedDaysExceeded)
				MessageBox.Show(SR.GetString("MaxSelectedDaysExceededError"), SR.GetString("UltraCalendarInfo"), 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			// Keep a reference to the ranges in case the user is holding onto a reference to the collection instead
			// of getting a new reference via the Ranges method. They may be checking for this being empty, etc.....
			CloneItems(tempRanges, this);

			base.NotifyPropChange(PropertyIds.DateRange);
			// Tell the world we changed.
			owningCalendarInfo.FireAfterSelectedDateRangeChange(new System.EventArgs());
			// True indicates change was committed.
			return false;
		}

		internal bool ApplySelectionChange(SelectedDateRanges initialSelection, DateTime pivotDate, 
									   DateTime selectItemDate, bool select, 
										bool clearExistingSelection, ref bool wouldHaveExceededMaxSelectedDays)
		{
			// Calculate pivotSize. If select is false then we wouldn't care about pivotSize.
			int pivotSize = UltraCalendarInfo.RemoveTime(pivotDate) <= UltraCalendarInfo.RemoveTime(selectItemDate) ? 1 : -1;
			if (select)
				pivotSize = 0;

			return this.ApplySelectionChange(initialSelection, pivotDate, selectItemDate, 
											 select, clearExistingSelection, 
											 ref wouldHaveExceededMaxSelectedDays, pivotSize);
		}

		private bool IsMaxItemsExceeded(bool enforceMax)
		{
			if (this.Count == 0)
			{
				return false;
			}

			switch (this.CalendarInfo.SelectTypeDay)
			{
				case SelectType.None:
				{
					if ( this.SelectedDaysCount == 0)
						return false;
				}
					break;

				case SelectType.Single:
				{
					if ( this.SelectedDaysCount <= 1)
						return false;
				}
					break;

				default:
				{
					// By estimating the number of the selectable days first, we can bail out quickly in the
					// cases where the number of date objects in the selection collection is obviously
					// fewer than the max count. We can't just count the dateobjects in the collection
					// because we must only count the ones that are selectable. So, we check based on the
					// sum of the difference between the dates, but then check again by using the real
					// count below if the estimates passed.
					if( this.EstimateSelectedItemCount() <= this.internalMaxSelectedDaysCount)
						return false;
					if (this.SelectedDaysCount <= this.internalMaxSelectedDaysCount)
						return false;
				}
					break;
			}

			// With enforceMax the collection itself is trimmed down to the limit, so callers that
			// pass true get a changed collection back along with the true result.
			if (enforceMax)
			{
				this.EnforceMaxSelectedDaysCount();
			}

			return true;
		}

		private static void CloneItems(SelectedDateRanges source, SelectedDateRanges destination)
		{
			destination.internalClearItems();
			for (int i = 0; i < source.Count; i++)
			{
				DateRange currRange = source.GetItem(i) as DateRange;
				destination.InternalAdd(destination.internalCreateItem(currRange.StartDate, currRange.EndDate));				
			}
			destination.CollectionChanged();
		}

		private SelectedDateRanges GetReusableSelectedDateRangesCollection(bool copyCurrentItems)
		{
			if (this.reusableSelectedDateRangesCollection == null)
			{
				if (copyCurrentItems)
				{
					this.reusableSelectedDateRangesCollection = new SelectedDateRanges(this.CalendarInfo, this);
				}
				else
				{
					this.reusableSelectedDateRangesCollection = new SelectedDateRanges(this.CalendarInfo, null);
				}
			}
			else
			{
				if (copyCurrentItems)
				{
					CloneItems(this, this.reusableSelectedDateRangesCollection);
				}
				else
				{
					this.reusableSelectedDateRangesCollection.internalClearItems();
				}
			}
			return this.reusableSelectedDateRangesCollection;
		}

		private Stack OldDateRanges
		{
			get
			{
				if (this.oldDateRanges == null)
				{
					this.oldDateRanges = new Stack(5);
				}
				return this.oldDateRanges;
			}
		}

		// This is not the same as the Infragistics.Shared.DisposableObjectCollectionBase version.
		// It is used internally to identify when a collection has changed and the selectedDaysCount
		// will need to be updated. We could just use the base Version, but that would increment
		// frequently when the UseDirtyRectForSelect optimization or if selection is done by the user
		// by dragging the mouse (Selection honors ExcessiveNotifications).
		private int Version
		{
			get
			{
				return this.collectionVersion;
			}
		}
		
		private DateRange GetRangeFromDate(DateTime date)
		{
			for (int i = 0; i < this.Count; i++)
			{
				DateRange currRange = this[i] as DateRange;

				if (currRange.IsDateInRange(date))
				{
					return currRange;
				}
				// Items are sorted by start date, so once a range starts after the date, no later
				// range can contain it.
				if (currRange.StartDate > date)
				{
					return null;
				}
			}
			return null;
		}

		private int CountSelectedItems()
		{
			// The cached day count is reused until the version moves; every change to the items
			// must call CollectionChanged or this returns a stale count.
			if (this.Version == this.selectedCountCollectionVersion)
			{
				return this.selectedDaysCount;
			}

			int itemCount = 0;
			for (int i = 0; i < this.Count; i++)
			{
				DateRange currRange = this.GetItem(i) as DateRange;
				itemCount += CountSelectedDaysInDateRange(currRange);
			}
			this.selectedDaysCount = itemCount;
			this.selectedCountCollectionVersion = this.Version;
			return itemCount;
		}

		private int CountSelectedDaysInDateRange(DateRange dr)
		{
			DateTime startDate = dr.StartDate;
			DateTime endDate = dr.EndDate;
			int itemCount = 0;
			try
			{
				// A do-while loop so a range whose start equals its end still checks that single
				// day.
				do
				{
					if (CalendarInfo.IsDateSelectable(startDate))
						itemCount++;

					startDate = startDate.AddDays(1);

				} while(startDate <= endDate);
			}
			catch (System.Exception e)
			{
				Trace.WriteLine(e, TraceCategory.SelectedDateRanges, 
					   TraceLevel.Info);
			}
			return itemCount;
		}

		// Look at the start and end of the date selection ranges to estimate total number
		// of selected days. 
		// We use this to quickly exit when the simple estimate did not exceed
		// the actual max limit.
		private int EstimateSelectedItemCount()
		{
			int itemCount = 0;
			foreach  (DateRange dr in this)
			{
				TimeSpan ts = dr.EndDate.Subtract(dr.StartDate);
				itemCount += (int)ts.TotalDays + 1;
			}

			return itemCount;
		}

		private void EnforceMaxSelectedDaysCount()
		{

			if (this.CalendarInfo.SelectTypeDay == SelectType.None)
			{
				// OK in this case we need to be sure that we do not have any selections back from disabled
				// days. These can't be masked out due to the processing of the positive excludes that
				// come into play with the selection around disabled/invisible days. If this becomes
				// a big hit for performance, we'll have to see if we can clear up the code around
				// the positive excludes handling for this.
				this.internalClearItems();
			}
			else if (this.internalMaxSelectedDaysCount > 0)
			{
				int itemsToChopOff = 0;
				if (this.CalendarInfo.SelectTypeDay == SelectType.Single)
				{
					itemsToChopOff = CountSelectedItems() - 1;
				}
				else
				{
					itemsToChopOff = CountSelectedItems() - this.internalMaxSelectedDaysCount;
				}
				if (itemsToChopOff <= 0)
				{
					return;
				}
				// Trims from the last range backwards: whole ranges are dropped while they hold no
				// more selectable days than the surplus, then the first range that holds more is
				// shortened from its end.
				for (int i = this.Count - 1; i >= 0; i--)
				{
					DateRange currRange = this[i] as DateRange;
					int numSelectedCount = CountSelectedDaysInDateRange(currRange);

					if (numSelectedCount <= itemsToChopOff)
					{
						this.internalRemoveItem(currRange);
					}
					else
					{
						DateTime tempEnd = currRange.EndDate;
	
						// Only selectable days count toward the surplus, so the end date moves
						// past disabled days without reducing the count. Example: a surplus of 2
						// with the last day disabled moves the end back 3 days.
						while (itemsToChopOff > 0)
						{
							if (CalendarInfo.IsDateSelectable(tempEnd))
							{
								itemsToChopOff--;
							}
							tempEnd = tempEnd.AddDays(-1);
						}
						currRange.Reset(currRange.StartDate, tempEnd);
						break;
					}
					itemsToChopOff -= numSelectedCount;
					if (itemsToChopOff <= 0)
					{
						break;
					}
				}
			}
			this.internalMaxSelectedDaysCount = this.CalendarInfo.MaxSelectedDays;
			// The cached count is invalidated so the next request recounts the remaining
			// selectable days.
			this.CollectionChanged();
		}

		private void internalRemoveItem(DateRange dr)
		{
			// Removed ranges are kept on a stack and reused by internalCreateItem, avoiding new
			// allocations during drag selection; the handler is detached so a reused range does
			// not report to this collection twice.
			OldDateRanges.Push(dr);
			dr.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove(dr);
		}

		private DateRange internalCreateItem(DateTime startDate, DateTime endDate)
		{
			DateRange retVal = null;
			if (OldDateRanges.Count > 0)
			{
				retVal = (DateRange)OldDateRanges.Pop();
				retVal.Reset(startDate, endDate);
			}
			else
			{
				retVal = new DateRange(this.CalendarInfo, startDate, endDate);
			}
			return retVal;
		}

		private void internalClearItems()
		{
			foreach (DateRange dr in this)
			{
				dr.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				OldDateRanges.Push(dr);
			}
			this.InternalClear();
		}

		private void internalAddHelper(DateRange dr)
		{
			if (dr == null)
				return;

			dr.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.internalInsertItem(dr);
		}

		private DateRange AddAndCombineRanges(DateTime startDate, DateTime endDate, out bool collectionModified)
		{
			DateRange retRange = null, leftRange = null, rightRange = null;
			collectionModified = false;
			DateTime tempStart, tempEnd;

			if (startDate < endDate)
			{
				tempStart = UltraCalendarInfo.RemoveTime(startDate);
				tempEnd = UltraCalendarInfo.RemoveTime(endDate);
			}
			else
			{
				tempStart = UltraCalendarInfo.RemoveTime(endDate);
				tempEnd = UltraCalendarInfo.RemoveTime(startDate);
			}

			if (this.Count == 0)
			{
				retRange = this.internalCreateItem(tempStart, tempEnd);
				this.internalAddHelper(retRange);
				collectionModified = true;
				return (retRange);
			}

			// Widening one day on each side lets ranges that merely touch the new one be merged,
			// not only ones that overlap it; the MinValue check stops AddDays(-1) from throwing at
			// the lower bound of DateTime.
			DateTime leftDate = ((tempStart <= DateTime.MinValue.AddDays(1)) ? DateTime.MinValue : tempStart.AddDays(-1));
			// Same on the right: a date of MaxValue or the day before it uses MaxValue itself, so
			// AddDays(1) never goes past the range DateTime allows.
			DateTime rightDate = ((tempEnd >= DateTime.MaxValue.AddDays(-1)) ? DateTime.MaxValue : tempEnd.AddDays(1));
			leftRange = this.GetRangeFromDate(leftDate);
			rightRange = this.GetRangeFromDate(rightDate);

			if (leftRange == null && rightRange == null)
			{
				retRange = this.internalCreateItem(tempStart, tempEnd);
				this.internalAddHelper(retRange);
				collectionModified = true;
			}
			else if (leftRange == rightRange)
			{
				// no need to add since it already exists inside this daterange.
				collectionModified = false;
				return (leftRange);
			}
			else if (leftRange != null && rightRange != null)
			{
				// both ranges are not null. this means leftrange and rightrange
				// intersect with the new range being added. 
				// make leftrange include the right range
				leftRange.Reset(leftRange.StartDate, rightRange.EndDate);
				// delete right range
				this.internalRemoveItem(rightRange);
				retRange = leftRange;
				collectionModified = true;
			}
			else if (rightRange != null)
			{
				// now our leftrange is null, but our right range is not. 
				// right range therefore contains the left portion.
				// extend our start date.
				rightRange.Reset(tempStart, rightRange.EndDate);
				retRange = rightRange;
				collectionModified = true;
			}
			else if (leftRange != null)
			{
				// now our right range is null, but our left range is not. 
				// left range therefore contains the right portion.
				// extend our end date.
				leftRange.Reset(leftRange.StartDate, tempEnd);
				retRange = leftRange;
				collectionModified = true;
			}

			// we will need two iterations through our dates to be sure they
			// are sorted.
			for (int i = this.Count - 1; i >= 0; i--)
			{
				DateRange currRange = this.GetItem(i) as DateRange;
				if (currRange != retRange && retRange.IsDateInRange(currRange.StartDate) && retRange.IsDateInRange(currRange.EndDate))
				{
					this.internalRemoveItem(currRange);
				}
			}		
			return retRange;
		}

		/// <summary>
		/// Keeps the items sorted by start date; GetRangeFromDate relies on this order to stop
		/// early.
		/// </summary>
		private void internalInsertItem(DateRange dateRange)
		{
			int targetIdx = this.Count;
			for (int i = 0; i < this.Count; i++)
			{
				if (dateRange.StartDate < ((DateRange)this.GetItem(i)).StartDate)
				{
					targetIdx = i;
					break;
				}
			}
			this.InternalInsert(targetIdx, dateRange);
		}

		private void internalRemoveDate(DateTime date)
		{
			DateTime removeDate = UltraCalendarInfo.RemoveTime(date);

			DateRange removeDateRange = this.GetRangeFromDate(removeDate);

			if (removeDateRange == null)
			{
				return;
			}

			if (removeDateRange.StartDate == removeDateRange.EndDate)
			{
				this.internalRemoveItem(removeDateRange);
				return;
			}

			if (removeDate == removeDateRange.StartDate)
			{
				removeDateRange.Reset(removeDate.AddDays(1), removeDateRange.EndDate);
				return;
			}

			if (removeDate == removeDateRange.EndDate)
			{
				removeDateRange.Reset(removeDateRange.StartDate, removeDate.AddDays(-1));
				return;
			}

			DateTime origStart = removeDateRange.StartDate;
			DateTime origEnd = removeDateRange.EndDate;

			removeDateRange.Reset(origStart, removeDate.AddDays(-1));

			DateRange newDateRange = this.internalCreateItem(removeDate.AddDays(1), origEnd);
			this.internalAddHelper(newDateRange);
		}

		private bool internalRemoveDates(DateTime start, DateTime end)
		{
			if (this.Count == 0)
			{
				return false;
			}

			DateTime remStart, remEnd;
			if (start <= end)
			{
				remStart = UltraCalendarInfo.RemoveTime(start);
				remEnd = UltraCalendarInfo.RemoveTime(end);
			}
			else
			{
				remStart = UltraCalendarInfo.RemoveTime(end);
				remEnd = UltraCalendarInfo.RemoveTime(start);
			}

			bool retVal = false;
			DateRange startRange = this.GetRangeFromDate(remStart);
			DateRange endRange = this.GetRangeFromDate(remEnd);
			DateRange tempDr = new DateRange(CalendarInfo, remStart, remEnd);

			// Proceeds unless both ends fall outside every range; ranges lying wholly between the
			// ends are removed by the loop below.
			if (startRange != endRange || startRange != null)
			{
				if (startRange == endRange)
				{
					if (remStart == startRange.StartDate && remEnd == startRange.EndDate)
					{
						// exact match on daterange.
						this.internalRemoveItem(startRange);
					}
					else if  (remStart == startRange.StartDate)
					{
						// this start date matches the dr starting date.
						startRange.Reset(remEnd.AddDays(1), startRange.EndDate);
					}
					else if (remEnd == startRange.EndDate)
					{
						startRange.Reset(startRange.StartDate, remStart.AddDays(-1));
					}
					else
					{
						DateTime origDrStart = startRange.StartDate;
						DateTime origDrEnd = startRange.EndDate;
						// now we are in the middle so we make a copy of the dr first, set lhs
						// on the original and create a new one for the other side.
						startRange.Reset(origDrStart, remStart.AddDays(-1));
						DateRange newDr = this.internalCreateItem(remEnd.AddDays(1), origDrEnd);
						this.internalAddHelper(newDr);						
					}
					retVal = true;
				}
				else if (startRange != null)
				{
					// lhs of remove range is inside an existing dr.
					if (startRange.StartDate == remStart)
					{
						this.internalRemoveItem(startRange);
					}
					else
					{
						startRange.Reset(startRange.StartDate, remStart.AddDays(-1));
					}
					retVal = true;
				}
				if (endRange != null && startRange != endRange)
				{
					// rhs of remove range is inside an existing dr.
					if (endRange.EndDate == remEnd)
					{
						this.internalRemoveItem(endRange);
					}
					else
					{
						endRange.Reset(remEnd.AddDays(1), endRange.EndDate);
					}
					retVal = true;
				}
				
			}

			for (int i = this.Count - 1; i >= 0; i--)
			{
				DateRange currRange = this.GetItem(i) as DateRange;
				if (tempDr.IsDateInRange(currRange.StartDate) && 
					tempDr.IsDateInRange(currRange.EndDate))
				{
					this.internalRemoveItem(currRange);
					retVal = true;
				}
			}		
			return retVal;
		}

		/// <summary>
		/// Returns whether the BeforeSelectedDateRangeChange event is currently being fired.
		/// </summary>
		private bool IsBeforeSelectedChangeFiring
		{
			get
			{
				return CalendarInfo.EventManager.InProgress(CalendarInfoEventIds.BeforeSelectedDateRangeChange);
			}
		}

		private void CollectionChanged()
		{
            // Wraps to int.MinValue instead of overflowing; the version only has to differ from
            // the cached one, not grow.
            if (this.collectionVersion == int.MaxValue)
            {
                this.collectionVersion = int.MinValue;
            }
            else
            {
                ++this.collectionVersion;
            }
		}

		private void ClearSelectedDaysCollections()
		{
			foreach (DateRange dr in this)
			{
				dr.ClearDaysCollection();
			}
		}

		/// <summary>
		/// OnSubObjectPropChanged
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			if (!this.isClone)
			{
				base.NotifyPropChange(PropertyIds.DateRange, propChangeInfo);
				// Bumps the version directly without wrapping; a change to a range's own dates
				// must still invalidate the cached day count.
				++collectionVersion;
			}
		}

		#region public methods
		/// <summary>
		/// Gets a count of the number of selected days.
		/// </summary>
		public int SelectedDaysCount
		{
			get
			{
				return CountSelectedItems();
			}
		}

        /// <summary>
        /// Adds a new DateRange based off the startDate and numberOfDays parameters.
        /// </summary>
        /// <param name="startDate">A DateTime value specifying the start date of the range.</param>
        /// <param name="numberOfDays">An int value specifying the number of days in the range. The number of days is relative to the value of the start date and will be added to it.</param>
        /// <returns>A new, managed DateRange instance if the selected date range was changed. Returns null otherwise.</returns>
        public DateRange Add(DateTime startDate, int numberOfDays)
		{
			// numberOfDays may be negative; the ends are swapped so start never follows end.
			// Example: the 10th with -3 gives the 7th to the 10th.
			DateTime endDate = UltraCalendarInfo.RemoveTime(startDate.AddDays(numberOfDays));
			startDate = UltraCalendarInfo.RemoveTime(startDate);
			if (startDate <= endDate)
			{
				return Add(startDate, endDate);
			}
			return Add(endDate, startDate);
		}

        /// <summary>
        /// Adds a new DateRange based off the date specified by the day parameter.
        /// </summary>
        /// <param name="day">A Day object that we want to base the DateRange off of.</param>
        /// <returns>A new, managed DateRange instance if the selected date range was changed. Returns null otherwise.</returns>
        public DateRange Add(Day day)
		{
			if (day == null)
			{
				// Exception triggered.
				throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_21"));
			}
			return Add(day.Date, day.Date);
		}

        /// <summary>
        /// Adds a new DateRange based off the date specified by the date parameter.
        /// </summary>
        /// <param name="date">A DateTime value specifying the date to select.</param>
        /// <returns>A new, managed DateRange instance if the selected date range was changed. Returns null otherwise.</returns>
		public DateRange Add(DateTime date)
		{
			return Add(date, date);
		}

        /// <summary>
        /// Adds a new DateRange based off the start and end date values.
        /// </summary>
        /// <param name="startDate">A DateTime value specifying the starting date of the range.</param>
        /// <param name="endDate">A DateTime value specifying the ending date of the range.</param>
        /// <returns>A new, managed DateRange instance if the selected date range was changed. Returns null otherwise.</returns>
		public DateRange Add(DateTime startDate, DateTime endDate)
		{
			if (this.isClone)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
			}

			// Changing the selection from inside a BeforeSelectedDateRangeChange handler is
			// rejected, since the staged collection is being inspected at that moment.
			if (this.IsBeforeSelectedChangeFiring)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_24"));
			}

			SelectedDateRanges tempRanges = this.GetReusableSelectedDateRangesCollection(true);
			bool collectionModified;
			tempRanges.AddAndCombineRanges(startDate, endDate, out collectionModified);

			// Nothing was added because the dates were already selected; no events fire and the
			// existing range that contains startDate is returned.
			if (!collectionModified)
				return this.GetRangeFromDate(startDate);

			bool wasMaxSelectedDaysExceeded = tempRanges.IsMaxItemsExceeded(true);

			BeforeSelectedDateRangeChangeEventArgs beforeChangeEventargs;
			beforeChangeEventargs = new BeforeSelectedDateRangeChangeEventArgs(tempRanges, wasMaxSelectedDaysExceeded, wasMaxSelectedDaysExceeded);

			// Inform the UI that a change is about to be made.
			CalendarInfo.FireBeforeSelectedDateRangeChange(beforeChangeEventargs);

			if (beforeChangeEventargs.Cancel)
			{
				// Cancel caused us to not have a change, return null.
				return null;
			}

			if (beforeChangeEventargs.DisplayMaxSelectedDaysErrorMsg && beforeChangeEventargs.WasMaxSelectedDaysExceeded)
				MessageBox.Show(SR.GetString("MaxSelectedDaysExceededError"), SR.GetString("UltraCalendarInfo"), 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			// Keep a reference to the ranges in case the user is holding onto a reference to the collection instead
			// of getting a new reference via the Ranges method.
			// Rerferencing tempRanges here can't cause a problem, since it won't be used again until 
			// ApplySelectionChange or this method (Add) is called again.
			CloneItems(tempRanges, this);
		
			// Increment the collection version manually (BR08706)
			this.CollectionChanged();


			base.NotifyPropChange(PropertyIds.DateRange);
			// Tell the world we changed.
			this.owningCalendarInfo.FireAfterSelectedDateRangeChange(new System.EventArgs());
			return this.GetRangeFromDate(startDate);
		}

        /// <summary>
        /// Returns an enumerator that can be used to iterate through the collection.
        /// </summary>
        /// <returns>An enumerator for the collection.</returns>
		public DateRangeEnumerator GetEnumerator()
		{
			return new DateRangeEnumerator(this);
		}

        /// <summary>
        /// Gets a strongly typed DateRange object from the collection.
        /// </summary>
		public DateRange this[int index]
		{
			get
			{
				return (DateRange)this.GetItem(index);
			}
		}

        /// <summary>
        /// Returns boolean value indicating whether the specified date is within a selected range.
        /// </summary>
        /// <param name="date">A DateTime value specifying the date to check.</param>
        /// <returns>True if the date is included in one of the contained ranges. False otherwise.</returns>
		public bool Exists(DateTime date)
		{
			return this.Exists(date, true);
		}

        /// <summary>
        /// Returns boolean value indicating whether the specified date is within a selected range.
        /// </summary>
        /// <param name="date">A DateTime value specifying the date to check.</param>
        /// <param name="ensureSelected">True to also require that the date is selectable.</param>
        /// <returns>True if the date is included in one of the contained ranges. False otherwise.</returns>
		public bool Exists(DateTime date, bool ensureSelected)
		{
			if (ensureSelected)
			{	// BR03417 - Need to check IsDateSelectable (selectable for non-readonly CalendarInfo).
				return (this.GetRangeFromDate(date) != null && CalendarInfo.IsDateSelectable(date));
			}
			return (this.GetRangeFromDate(date) != null);
		}
		
        /// <summary>
        /// Clears the collection of DateRange objects.
        /// </summary>
		public void Clear()
		{
			if (this.Count == 0)
			{
				return;
			}
			if (this.isClone)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
			}

			if (this.IsBeforeSelectedChangeFiring)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_24"));
			}

			SelectedDateRanges tempRanges = this.GetReusableSelectedDateRangesCollection(true);
			tempRanges.internalClearItems();
			// Create the DateRange list that represents the cleared values.
			// do everything replicating the add operation to be safe.

			BeforeSelectedDateRangeChangeEventArgs beforeChangeEventargs;
			beforeChangeEventargs = new BeforeSelectedDateRangeChangeEventArgs(tempRanges, false, false);

			// Inform the UI that a change is about to be made.
			owningCalendarInfo.FireBeforeSelectedDateRangeChange(beforeChangeEventargs);

			if (beforeChangeEventargs.Cancel)
			{
				// Cancel caused us to not have a change, return.
				return;
			}
			this.internalClearItems();
			// Increment the collection version manually (BR08706)
			this.CollectionChanged();
			base.NotifyPropChange(PropertyIds.DateRange);
			// Tell the world we changed.
			owningCalendarInfo.FireAfterSelectedDateRangeChange(new System.EventArgs());
		}

        /// <summary>
        /// Removes the specified Day object from the collection.
        /// </summary>
        /// <param name="day">A Day object to remove from the collection</param>
        /// Throws an ArgumentNullException if user passes in a null Day.
		public void Remove(Day day)
		{
			if (day == null)
			{
				// Exception triggered.
				throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_21"));
			}
			this.Remove(day.Date);
		}

        /// <summary>
        /// Removes the specified date from the collection.
        /// </summary>
        /// <param name="date">A DateTime object to remove from the collection</param>
		public void Remove(DateTime date)
		{
			// An unselected or unselectable date returns before the read-only check, so a snapshot
			// never throws here.
			if (!this.Exists(date))
			{
				return;
			}
			if (this.isClone)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
			}

			if (this.IsBeforeSelectedChangeFiring)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_24"));
			}

			SelectedDateRanges tempRanges = this.GetReusableSelectedDateRangesCollection(true);
			// The change is staged on the scratch copy so listeners can inspect it and cancel;
			// only after that is the same edit applied to this collection.
			tempRanges.internalRemoveDate(date);
			BeforeSelectedDateRangeChangeEventArgs beforeChangeEventargs;
			beforeChangeEventargs = new BeforeSelectedDateRangeChangeEventArgs(tempRanges, false, false);

			// Inform the UI that a change is about to be made.
			owningCalendarInfo.FireBeforeSelectedDateRangeChange(beforeChangeEventargs);

			if (beforeChangeEventargs.Cancel)
			{
				// Cancel caused us to not have a change, return.
				return;
			}

			this.internalRemoveDate(date);
			this.CollectionChanged();
			base.NotifyPropChange(PropertyIds.DateRange);
			// Tell the world we changed.
			owningCalendarInfo.FireAfterSelectedDateRangeChange(new System.EventArgs());
		}

        /// <summary>
        /// Removes the specified DateRange from the collection.
        /// </summary>
        /// <param name="dateRange">A DateRange object to remove from the collection.</param>
		public void Remove(DateRange dateRange)
		{
			if (dateRange == null || !this.Contains(dateRange))
				return;

			if (this.isClone)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
			}

			if (this.IsBeforeSelectedChangeFiring)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_24"));
			}
			
			if (this.CalendarInfo != dateRange.CalendarInfo)
			{
				throw new ArgumentException(SR.GetString("LE_ArgumentException_24"),SR.GetString("LE_V2_Exception_129"));
			}

			SelectedDateRanges tempRanges = this.GetReusableSelectedDateRangesCollection(true);
			tempRanges.internalRemoveItem(tempRanges.GetRangeFromDate(dateRange.StartDate));
			BeforeSelectedDateRangeChangeEventArgs beforeChangeEventargs;
			beforeChangeEventargs = new BeforeSelectedDateRangeChangeEventArgs(tempRanges, false, false);

			// Inform the UI that a change is about to be made.
			owningCalendarInfo.FireBeforeSelectedDateRangeChange(beforeChangeEventargs);

			if (beforeChangeEventargs.Cancel)
			{
				// Cancel caused us to not have a change, return.
				return;
			}
			this.internalRemoveItem(dateRange);
			this.CollectionChanged();
			base.NotifyPropChange(PropertyIds.DateRange);
			// Tell the world we changed.
			owningCalendarInfo.FireAfterSelectedDateRangeChange(new System.EventArgs());
		}

        /// <summary>
        /// Removes the DateRange in the specified location from the collection.
        /// </summary>
        /// <param name="index">An integer specifying the location of the DateRange instance to remove.</param>
        /// ArgumentOutOfRange thrown if user specifies an invalid index.
        /// This method uses the Remove(DateRange) method to remove the range from the collection.
		public void RemoveAt(int index)
		{
			if (index < 0 || index >= this.Count)
			{
				throw new System.ArgumentOutOfRangeException();
			}
					
			this.Remove(this.GetItem(index) as DateRange);
		}

        /// <summary>
        /// Removes the specified start and end date from the collection.
        /// </summary>
        /// <param name="startDate">A DateTime value specifying the starting value of the range to remove.</param>
        /// <param name="endDate">A DateTime value specifying the ending value of the range to remove.</param>
		public void Remove(DateTime startDate, DateTime endDate)
		{
			if (this.isClone)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
			}

			if (this.IsBeforeSelectedChangeFiring)
			{
				throw new System.NotSupportedException(SR.GetString("LE_NotSupportedException_24"));
			}

			SelectedDateRanges tempRanges = this.GetReusableSelectedDateRangesCollection(true);
			// Returns without firing any events when nothing in the span was selected.
			if (!tempRanges.internalRemoveDates(startDate, endDate))
			{
				return;
			}

			BeforeSelectedDateRangeChangeEventArgs beforeChangeEventargs;
			beforeChangeEventargs = new BeforeSelectedDateRangeChangeEventArgs(tempRanges, false, false);

			// Inform the UI that a change is about to be made.
			owningCalendarInfo.FireBeforeSelectedDateRangeChange(beforeChangeEventargs);

			if (beforeChangeEventargs.Cancel)
			{
				// Cancel caused us to not have a change, return.
				return;
			}
			SelectedDateRanges.CloneItems(tempRanges, this);
			this.CollectionChanged();
			base.NotifyPropChange(PropertyIds.DateRange);
			// Tell the world we changed.
			owningCalendarInfo.FireAfterSelectedDateRangeChange(new System.EventArgs());
		}

        /// <summary>
        /// Copies the specified elements from the collection to a one-dimentional array.
        /// </summary>
		public void CopyTo(DateRange[] array, int index)
		{
			base.CopyTo(array, index);
		}
		#endregion // public methods

		
	}

	/// <summary>
	/// Strongly typed enumerator for the members of the DateRange Collection
	/// </summary>
	public class DateRangeEnumerator : DisposableObjectEnumeratorBase
	{
		internal DateRangeEnumerator(SelectedDateRanges ranges)
			: base(ranges)
		{
		}

		/// <summary>
		/// Returns a strongly typed Range object from the collection.
		/// </summary>
		public DateRange Current
		{
			get  { return (DateRange)((IEnumerator)this).Current; }
		}
	}
}
