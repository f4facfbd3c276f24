/*
 * Wraps single framework, Windows Forms, ADO.NET and Act! member accesses in static helpers that
 * take loosely typed object arguments and cast them back to the concrete type the member needs.
 * Results are chained by passing one helper's return value into the next, for example grid, then
 * rows, then one row, then its cells, then one cell, then SetCurrentCell; or bound item, then
 * DataRowView, then DataRow, then a field value. The helpers share no state and none catches
 * exceptions, so a wrong argument type fails with InvalidCastException and a null target fails on
 * member access. Each carries NoInlining, so the JIT keeps it as a separate call.
 */
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Users;
using Act.UI;
using Act.UI.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
namespace ColorCoordinator
{
    public partial class FormMain : Form
    {
				/// <summary>
				/// Forwards to Bootstrap.Bootstrapper.Initialize with no arguments and returns
				/// nothing; any exception it throws reaches the caller unchanged.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void RunStartupTask()
				{
    Bootstrap.Bootstrapper.Initialize();
				}
				/// <summary>
				/// Hands the object straight to LocalizationHelper.LocalizeControl without a cast,
				/// so no type check happens here and any requirement on the argument is enforced by
				/// that method.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void DispatchObject(object g)
				{
    Localization.LocalizationHelper.LocalizeControl(g);
				}
				/// <summary>
				/// DateTime.Today gives the current local date with the time part set to midnight,
				/// suitable as a day boundary or as a default for a date picker.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static DateTime GetToday()
				{
    return DateTime.Today;
				}
				/// <summary>
				/// Assigning DateTimePicker.Value throws ArgumentOutOfRangeException when the date
				/// lies outside the picker's MinDate to MaxDate range.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetPickerDate(object g, DateTime o)
				{
    ((DateTimePicker)g).Value = o;
				}
				/// <summary>
				/// Constant result with no side effects; the NoInlining attribute keeps it as a
				/// separate call.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool ReturnTrue()
				{
    return true;
				}
				/// <summary>
				/// Constant result with no side effects, the counterpart of ReturnTrue.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool ReturnFalse()
				{
    return false;
				}
				/// <summary>
				/// Screen.FromControl picks the display holding the largest part of the control;
				/// the returned Screen is meant to be passed on to GetWorkingArea.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetScreenOf(object g)
				{
    return Screen.FromControl((Control)g);
				}
				/// <summary>
				/// WorkingArea is the usable desktop of that screen, leaving out docked taskbars
				/// and toolbars, so a form sized or placed inside it stays fully visible.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static Rectangle GetWorkingArea(object g)
				{
    return ((Screen)g).WorkingArea;
				}
				/// <summary>
				/// ClientSize sets the inner area of the form, so the outer size also grows by the
				/// borders and title bar; SetSize below sets the outer size instead.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetClientSize(object g, Size o)
				{
    ((Form)g).ClientSize = o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetLocation(object g, Point o)
				{
    ((Control)g).Location = o;
				}
				/// <summary>
				/// Changes only the height; location and width stay as they were.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetHeight(object g, int o)
				{
    ((Control)g).Height = o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetSize(object g, Size o)
				{
    ((Control)g).Size = o;
				}
				/// <summary>
				/// Returns the Users member of an ActFramework boxed as object, so the caller casts
				/// or passes it on to a helper that expects that type.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetFrameworkUsers(object g)
				{
    return ((ActFramework)g).Users;
				}
				/// <summary>
				/// Expects a UserManager, not an ActFramework; passing the framework object here
				/// throws InvalidCastException.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetManagedUsers(object g)
				{
    return ((UserManager)g).Users;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetUserDisplayName(object g)
				{
    return ((User)g).DisplayName;
				}
				/// <summary>
				/// ID is a Guid, so it comes back unboxed; compare it with GuidsEqual or
				/// GuidsNotEqual.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static Guid GetUserId(object g)
				{
    return ((User)g).ID;
				}
				/// <summary>
				/// List&lt;string&gt;.Sort with no comparer uses the default string comparer, which
				/// is culture-sensitive, so the order can differ between locales; the list is
				/// sorted in place.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SortStrings(object g)
				{
    ((List<string>)g).Sort();
				}
				/// <summary>
				/// Returns the Activities member of an ActFramework; ListActivityTypes and
				/// GetTaskItems below both cast their first argument to ActivityManager.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetActivities(object g)
				{
    return ((ActFramework)g).Activities;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object ListActivityTypes(object g)
				{
    return ((ActivityManager)g).GetActivityTypes();
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetTableColumns(object g)
				{
    return ((DataTable)g).Columns;
				}
				/// <summary>
				/// Passes the integer unchanged to ResourceProvider.StringTable.XTaM86g4HX and
				/// returns its result as object.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object LookupByCode(int g)
				{
    return ResourceProvider.StringTable.XTaM86g4HX(g);
				}
				/// <summary>
				/// DataColumnCollection.Add with only a name creates a string-typed column; a name
				/// that already exists in the table throws DuplicateNameException.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object AddColumnNamed(object g, object o)
				{
    return ((DataColumnCollection)g).Add((string)o);
				}
				/// <summary>
				/// AcceptChanges removes rows that DeleteDataRow marked as deleted and sets every
				/// remaining row's state to Unchanged, so it must run after the deletions it is
				/// meant to settle.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void CommitTableChanges(object g)
				{
    ((DataTable)g).AcceptChanges();
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetGridDataSource(object g, object o)
				{
    ((DataGridView)g).DataSource = o;
				}
				/// <summary>
				/// The returned ComboBox.ObjectCollection is the object that ClearComboItems,
				/// AddComboItem, AddComboItems, GetComboItemCount and GetComboItemAt cast to, so
				/// callers fetch it once and pass it on.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetComboItems(object g)
				{
    return ((ComboBox)g).Items;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void ClearComboItems(object g)
				{
    ((ComboBox.ObjectCollection)g).Clear();
				}
				/// <summary>
				/// Passes the key unchanged to LocalizationHelper.TranslateKey and returns whatever
				/// it gives back.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object ResolveEntry(object g)
				{
    return Localization.LocalizationHelper.TranslateKey(g);
				}
				/// <summary>
				/// Returns the index the new item got; in a sorted combo box this need not be the
				/// last position.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int AddComboItem(object g, object o)
				{
    return ((ComboBox.ObjectCollection)g).Add(o);
				}
				/// <summary>
				/// An index of -1 clears the selection; any other value outside the item range
				/// throws ArgumentOutOfRangeException.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetSelectedIndex(object g, int o)
				{
    ((ListControl)g).SelectedIndex = o;
				}
				/// <summary>
				/// Returns -1 when nothing is selected, so check for it before using the value as
				/// an item index.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetSelectedIndex(object g)
				{
    return ((ListControl)g).SelectedIndex;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetTableRows(object g)
				{
    return ((DataTable)g).Rows;
				}
				/// <summary>
				/// InternalDataCollectionBase is the base of DataRowCollection and
				/// DataColumnCollection, so this one helper counts the results of both GetTableRows
				/// and GetTableColumns.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetCollectionCount(object g)
				{
    return ((InternalDataCollectionBase)g).Count;
				}
				/// <summary>
				/// Calls ProductInfo.StringResolver.ResolveText with no input and returns its
				/// result as object.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object LoadDefaultSource()
				{
    return ProductInfo.StringResolver.ResolveText();
				}
				/// <summary>
				/// Both text arguments are cast to string, so a null passes through; the
				/// DialogResult reports which button closed the box.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static DialogResult ShowMessage(object g, object o, MessageBoxButtons p, MessageBoxIcon u)
				{
    return MessageBox.Show((string)g, (string)o, p, u);
				}
				/// <summary>
				/// DataRowCollection.Clear removes the rows at once instead of marking them
				/// deleted, so a later AcceptChanges has nothing to settle for them.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void ClearDataRows(object g)
				{
    ((DataRowCollection)g).Clear();
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetControlEnabled(object g, bool o)
				{
    ((Control)g).Enabled = o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetControlText(object g, object o)
				{
    ((Control)g).Text = (string)o;
				}
				/// <summary>
				/// ToArray copies the list into a new string[], so later changes to the list do not
				/// affect the array.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object ToStringArray(object g)
				{
    return ((List<string>)g).ToArray();
				}
				/// <summary>
				/// Array covariance lets a string[] such as ToStringArray returns be cast to
				/// object[], so the two helpers can be chained to fill a combo box in one AddRange
				/// call.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void AddComboItems(object g, object o)
				{
    ((ComboBox.ObjectCollection)g).AddRange((object[])o);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetComboItemCount(object g)
				{
    return ((ComboBox.ObjectCollection)g).Count;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetGridColumns(object g)
				{
    return ((DataGridView)g).Columns;
				}
				/// <summary>
				/// BaseCollection is the Windows Forms base of the grid column collection returned
				/// by GetGridColumns, so this counts grid columns, not DataTable collections.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetItemCount(object g)
				{
    return ((BaseCollection)g).Count;
				}
				/// <summary>
				/// Indexing by position throws ArgumentOutOfRangeException when the index is not
				/// below GetItemCount of the same collection.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetColumnAt(object g, int o)
				{
    return ((DataGridViewColumnCollection)g)[o];
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetColumnHeader(object g, object o)
				{
    ((DataGridViewColumn)g).HeaderText = (string)o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetColumnAutoSize(object g, DataGridViewAutoSizeColumnMode o)
				{
    ((DataGridViewColumn)g).AutoSizeMode = o;
				}
				/// <summary>
				/// DataGridViewBand is the base of both rows and columns, so this hides or shows
				/// either one.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetBandVisible(object g, bool o)
				{
    ((DataGridViewBand)g).Visible = o;
				}
				/// <summary>
				/// The handler is cast to EventHandler and added without removing a previous one,
				/// so calling this twice with the same handler makes each click run it twice.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void AddClickHandler2(object g, object o)
				{
    ((ToolStripItem)g).Click += (EventHandler)o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetToolStripItems(object g)
				{
    return ((ToolStrip)g).Items;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int AddToolStripItem(object g, object o)
				{
    return ((ToolStripItemCollection)g).Add((ToolStripItem)o);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetContextMenu(object g, object o)
				{
    ((Control)g).ContextMenuStrip = (ContextMenuStrip)o;
				}
				/// <summary>
				/// Like the other event helpers, this only adds the handler; nothing here removes
				/// it.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void AddCellMouseDownHandler(object g, object o)
				{
    ((DataGridView)g).CellMouseDown += (DataGridViewCellMouseEventHandler)o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void AddCellClickHandler(object g, object o)
				{
    ((DataGridView)g).CellClick += (DataGridViewCellEventHandler)o;
				}
				/// <summary>
				/// The Opening handler receives a CancelEventArgs, which SetCancel can use to stop
				/// the menu from opening.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void AddOpeningHandler(object g, object o)
				{
    ((ToolStripDropDown)g).Opening += (CancelEventHandler)o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static MouseButtons GetMouseButton(object g)
				{
    return ((MouseEventArgs)g).Button;
				}
				/// <summary>
				/// RowIndex is -1 when the mouse goes down on the column header row, so it must be
				/// checked before it is passed to GetRowAt.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetMouseRowIndex(object g)
				{
    return ((DataGridViewCellMouseEventArgs)g).RowIndex;
				}
				/// <summary>
				/// ClearSelection deselects every cell, row and column, typically before
				/// SetBandSelected selects one row.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void DeselectAllCells(object g)
				{
    ((DataGridView)g).ClearSelection();
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetGridRows(object g)
				{
    return ((DataGridView)g).Rows;
				}
				/// <summary>
				/// The DataGridViewRowCollection indexer throws ArgumentOutOfRangeException for -1
				/// or for an index not below GetRowCount.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetRowAt(object g, int o)
				{
    return ((DataGridViewRowCollection)g)[o];
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetBandSelected(object g, bool o)
				{
    ((DataGridViewBand)g).Selected = o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetRowCells(object g)
				{
    return ((DataGridViewRow)g).Cells;
				}
				/// <summary>
				/// GetRowCells and this indexer give the cell that SetCurrentCell needs, since that
				/// property takes a cell, not a row.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetCellAt(object g, int o)
				{
    return ((DataGridViewCellCollection)g)[o];
				}
				/// <summary>
				/// A null cell clears the current cell; a cell that cannot be shown, such as one in
				/// a hidden column, makes the grid throw InvalidOperationException.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetCurrentCell(object g, object o)
				{
    ((DataGridView)g).CurrentCell = (DataGridViewCell)o;
				}
				/// <summary>
				/// As with GetMouseRowIndex, the value is -1 for the header row.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetCellEventRowIndex(object g)
				{
    return ((DataGridViewCellEventArgs)g).RowIndex;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetRowCount(object g)
				{
    return ((DataGridViewRowCollection)g).Count;
				}
				/// <summary>
				/// IsNewRow is true for the placeholder row the grid shows when users may add rows;
				/// checking it before GetBoundItem keeps that row out of the data handling.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool IsNewGridRow(object g)
				{
    return ((DataGridViewRow)g).IsNewRow;
				}
				/// <summary>
				/// With a DataTable or DataView as DataSource each bound item is a DataRowView,
				/// which GetDataRowOfView unwraps to its DataRow.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetBoundItem(object g)
				{
    return ((DataGridViewRow)g).DataBoundItem;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetDataRowOfView(object g)
				{
    return ((DataRowView)g).Row;
				}
				/// <summary>
				/// Looks up the field by column name; an unknown name throws ArgumentException and
				/// a null field comes back as DBNull.Value, not null.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetFieldValue(object g, object o)
				{
    return ((DataRow)g)[(string)o];
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetComboItemAt(object g, int o)
				{
    return ((ComboBox.ObjectCollection)g)[o];
				}
				/// <summary>
				/// string.Equals with a StringComparison treats two nulls as equal and a null and a
				/// non-null as unequal, with no exception.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool CompareStrings(object g, object o, StringComparison p)
				{
    return string.Equals((string)g, (string)o, p);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static Guid GetActivityTypeGuid(object g)
				{
    return ((ActivityType)g).ActivityTypeGuid;
				}
				/// <summary>
				/// Guid equality compares all sixteen bytes, so two Guid.Empty values are equal.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool GuidsEqual(Guid g, Guid o)
				{
    return g == o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetToolStripItemEnabled(object g, bool o)
				{
    ((ToolStripItem)g).Enabled = o;
				}
				/// <summary>
				/// Setting Cancel to true inside an Opening handler keeps the context menu from
				/// being shown.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetCancel(object g, bool o)
				{
    ((CancelEventArgs)g).Cancel = o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetSelectedGridRows(object g)
				{
    return ((DataGridView)g).SelectedRows;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetSelectedRowAt(object g, int o)
				{
    return ((DataGridViewSelectedRowCollection)g)[o];
				}
				/// <summary>
				/// Delete removes a row added since the last AcceptChanges at once; any other row
				/// is only marked Deleted until CommitTableChanges runs.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void DeleteDataRow(object g)
				{
    ((DataRow)g).Delete();
				}
				/// <summary>
				/// Refresh invalidates the control and its children and repaints them at once, not
				/// on a later paint message.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void RedrawControl(object g)
				{
    ((Control)g).Refresh();
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetControlVisible(object g, bool o)
				{
    ((Control)g).Visible = o;
				}
				/// <summary>
				/// Setting a value other than None on a form shown with ShowDialog closes it and
				/// makes ShowDialog return that value.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetDialogResult(object g, DialogResult o)
				{
    ((Form)g).DialogResult = o;
				}
				/// <summary>
				/// Application.DoEvents handles every queued window message before returning, so
				/// event handlers can run in the middle of the caller's work.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void ProcessPendingEvents()
				{
    Application.DoEvents();
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static DateTime GetPickerDate(object g)
				{
    return ((DateTimePicker)g).Value;
				}
				/// <summary>
				/// The sort and filter arguments are cast to ActivitySortCriteria and an
				/// IActivityFilterCriteria array; the two dates, the restriction and the flag go
				/// through unchanged to GetTaskListItems.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetTaskItems(object g, object o, object p, DateTime u, DateTime x, FirstInstanceRestriction y, bool ap)
				{
    return ((ActivityManager)g).GetTaskListItems((ActivitySortCriteria)o, (IActivityFilterCriteria[])p, u, x, y, ap);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetActivityCount(object g)
				{
    return ((ActivityList)g).Count;
				}
				/// <summary>
				/// The returned enumerator is driven by AdvanceEnumerator, read by
				/// GetEnumeratorCurrent and released by DisposeEnumerator, in that order.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetActivityEnumerator(object g)
				{
    return ((ActivityList)g).GetEnumerator();
				}
				/// <summary>
				/// Current is only valid after AdvanceEnumerator has returned true; reading it
				/// earlier or after the end is not valid.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetEnumeratorCurrent(object g)
				{
    return ((System.Collections.IEnumerator)g).Current;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool IsActivityCleared(object g)
				{
    return ((Activity)g).IsCleared;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool AdvanceEnumerator(object g)
				{
    return ((System.Collections.IEnumerator)g).MoveNext();
				}
				/// <summary>
				/// The cast to IDisposable throws InvalidCastException for an enumerator that does
				/// not implement it.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void DisposeEnumerator(object g)
				{
    ((IDisposable)g).Dispose();
				}
				/// <summary>
				/// Returns the bool from ActPlugin.TryLoadFile with no other handling.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool CheckPluginStatus(object g)
				{
    return ((ActPlugin)g).TryLoadFile();
				}
				/// <summary>
				/// ScheduledFor is boxed to object, so the caller must unbox it to use it.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetScheduledFor(object g)
				{
    return ((ActivityBase)g).ScheduledFor;
				}
				/// <summary>
				/// The int packs alpha in the top byte, then red, green and blue; for example
				/// unchecked((int)0xFFFF0000) gives opaque red, while 0x00FF0000 gives red with
				/// alpha 0, fully transparent.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static Color ColorFromArgb(int g)
				{
    return Color.FromArgb(g);
				}
				/// <summary>
				/// Only sets the property on the object; SaveActivityUpdate then calls Update on
				/// that same activity.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetBannerColor(object g, Color o)
				{
    ((ActivityBase)g).BannerColor = o;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SaveActivityUpdate(object g)
				{
    ((ActivityBase)g).Update();
				}
				/// <summary>
				/// Passes both arguments to a two-argument GetPropertyValue overload, not to the
				/// three-argument one further down.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object InvokeLookup(object g, object o)
				{
    return GetPropertyValue(g, o);
				}
				/// <summary>
				/// Convert.ToString returns an empty string for both null and DBNull.Value, so its
				/// result can go straight to IsTextEmpty.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object ToText(object g)
				{
    return Convert.ToString(g);
				}
				/// <summary>
				/// The cast accepts null, so both null and an empty string count as empty; a
				/// non-string argument throws InvalidCastException.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool IsTextEmpty(object g)
				{
    return string.IsNullOrEmpty((string)g);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetActivityTypeName(object g)
				{
    return ((ActivityType)g).Name;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int GetActivityTypeId(object g)
				{
    return ((ActivityType)g).ActivityTypeId;
				}
				/// <summary>
				/// Both sides are cast to PropertyInfo and compared with its equality operator; two
				/// nulls compare equal.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool PropertiesEqual(object g, object o)
				{
    return (System.Reflection.PropertyInfo)g == (System.Reflection.PropertyInfo)o;
				}
				/// <summary>
				/// The third argument is the index array for indexed properties; null reads an
				/// ordinary property, and a wrong count of indexes throws
				/// TargetParameterCountException.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetPropertyValue(object g, object o, object p)
				{
    return ((System.Reflection.PropertyInfo)g).GetValue(o, (object[])p);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static bool GuidsNotEqual(Guid g, Guid o)
				{
    return g != o;
				}
				/// <summary>
				/// Only one value is supplied, so a format naming {1} or higher throws
				/// FormatException; for example the format "Row {0}" with 3 gives "Row 3".
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object FormatText(object g, object o)
				{
    return string.Format((string)g, o);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetCollectionEnumerator(object g)
				{
    return ((InternalDataCollectionBase)g).GetEnumerator();
				}
				/// <summary>
				/// Passes the value to Parser.GetIntValue and returns its int result unchanged.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static int ParseInt(object g)
				{
    return Parser.GetIntValue(g);
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static Color GetBannerColor(object g)
				{
    return ((ActivityBase)g).BannerColor;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object GetCalendarDelegates(object g)
				{
    return ((ActFramework)g).CalendarDelegates;
				}
				/// <summary>
				/// The accessor id goes to GetCalendarDelegateGrantorByAccessorId and the result
				/// comes back as object, ready for SetOrganizer.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static object FindDelegateGrantorByAccessor(object g, Guid o)
				{
    return ((CalendarDelegateManager)g).GetCalendarDelegateGrantorByAccessorId(o);
				}
				/// <summary>
				/// The cast to CalendarDelegateGrantor accepts null, so a failed lookup can set the
				/// organizer to null; like SetBannerColor this only changes the object until
				/// SaveActivityUpdate is called.
				/// </summary>
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				internal static void SetOrganizer(object g, object o)
				{
    ((ActivityBase)g).Organizer = (CalendarDelegateGrantor)o;
				}
    }
}
