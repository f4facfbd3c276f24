/*
 * Static pass-through helpers for the edit-record form: most accept plain object arguments, cast
 * them to the concrete framework, DevExpress, WinForms or ADO.NET type and make one member access
 * or call. A wrong runtime type throws InvalidCastException, and null reaching a member access
 * throws NullReferenceException. The helpers fall into groups: timing and script compilation,
 * temp-file I/O for layout XML, copying appearance values from a layout schema onto DevExpress
 * appearance objects, and building DataTable columns from property descriptors. Later groups cover
 * linking records to contacts, companies, groups and opportunities, saving window size and
 * personal layout settings, and ribbon setup. None keeps state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Configuration;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using ValroTix.Core;
using ValroTix.Logger;
using ValroTix.Lang;
using ValroTix.Scripting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraDataLayout;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Act.Framework.Opportunities;
using Act.Framework.Groups;
using ValroTix.MailMerge;
using ValroTix.Scripting.Base;
using Act.Framework.Users;
using Act.Shared.Collections;
using DevExpress.XtraCharts;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using ValroTix.Shared;
using System.Diagnostics;
using Act.Framework.MutableEntities;
using DevExpress.XtraLayout;
using Act.Framework.Roles;

namespace ValroTix.Controls
{
    public partial class EditRecordForm : RibbonForm
    {
        /// <summary>
        /// Reads whole milliseconds elapsed so far, so it works on a running or a stopped
        /// stopwatch.
        /// </summary>
        internal static long GetElapsedMilliseconds(object stopwatch)
        {
            return ((Stopwatch)stopwatch).ElapsedMilliseconds;
        }

        internal static object GetScript(object settings)
        {
            return ((TableSchemaSettings)settings).Script;
        }

        /// <summary>
        /// The code argument must be a string and the flag is passed through unchanged; the
        /// compiled result comes back as object.
        /// </summary>
        internal static object CompileScript(object engine, object code, bool flag)
        {
            return ((ValroTix.Scripting.ScriptEngine)engine).CompileCode((string)code, flag);
        }

        /// <summary>
        /// The data source has to be assigned before RetrieveLayoutFields runs, because
        /// RetrieveFields builds layout items from the bound source's fields.
        /// </summary>
        internal static void SetDataSource(object layoutControl, object dataSource)
        {
            ((DataLayoutControl)layoutControl).DataSource = dataSource;
        }

        internal static void RetrieveLayoutFields(object layoutControl)
        {
            ((DataLayoutControl)layoutControl).RetrieveFields();
        }

        /// <summary>
        /// Path.GetTempPath returns a path ending in a directory separator, for example a folder
        /// path plus a trailing backslash on Windows.
        /// </summary>
        internal static object GetTempFolder()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// If the second part is rooted, Path.Combine returns it unchanged and drops the first; a
        /// null part throws ArgumentNullException.
        /// </summary>
        internal static object CombinePaths(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        /// <summary>
        /// File.Exists never throws: null, an invalid path or a path the caller cannot read all
        /// give false.
        /// </summary>
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        /// <summary>
        /// File.Delete does nothing when the file is missing but throws DirectoryNotFoundException
        /// when its folder is missing.
        /// </summary>
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        /// <summary>
        /// Creates the file or overwrites an existing one, writing UTF-8 without a byte order mark.
        /// </summary>
        internal static void WriteTextFile(object path, object contents)
        {
            File.WriteAllText((string)path, (string)contents);
        }

        /// <summary>
        /// Casts to LayoutControl rather than DataLayoutControl; since DataLayoutControl derives
        /// from LayoutControl, the same control passed to SetDataSource is accepted. The second
        /// argument is a file path, not XML text, so XML held in memory must be written to disk
        /// first, e.g. with WriteTextFile.
        /// </summary>
        internal static void ApplyLayoutXml(object layoutControl, object xmlFile)
        {
            ((LayoutControl)layoutControl).RestoreLayoutFromXml((string)xmlFile);
        }

        internal static object GetEditProperties(object edit)
        {
            return ((BaseEdit)edit).Properties;
        }

        /// <summary>
        /// Returns the schema's font as object without copying it.
        /// </summary>
        internal static object GetAppearanceFont2(object schema)
        {
            return ((LayoutAppearanceSchema)schema).Font;
        }

        /// <summary>
        /// FontStyleDelta holds style flags applied on top of the base font, e.g. Bold added to a
        /// Regular font gives bold text.
        /// </summary>
        internal static FontStyle GetFontStyleDelta(object schema)
        {
            return ((LayoutAppearanceSchema)schema).FontStyleDelta;
        }

        internal static void SetFontStyleDelta(object appearance, FontStyle style)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).FontStyleDelta = style;
        }

        /// <summary>
        /// Schema colors are stored as packed ARGB integers and must pass through ColorFromArgb
        /// before they reach an AppearanceObject setter.
        /// </summary>
        internal static int GetBackColor(object schema)
        {
            return ((LayoutAppearanceSchema)schema).BackColor;
        }

        /// <summary>
        /// The top byte is alpha, so -65536 (0xFFFF0000) gives opaque red and a value with a zero
        /// top byte gives a fully transparent color.
        /// </summary>
        internal static Color ColorFromArgb(int argb)
        {
            return Color.FromArgb(argb);
        }

        internal static void SetBackColor(object appearance, Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).BackColor = color;
        }

        internal static int GetBackColor2(object schema)
        {
            return ((LayoutAppearanceSchema)schema).BackColor2;
        }

        internal static void SetBackColor2(object appearance, Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).BackColor2 = color;
        }

        internal static int GetBorderColor(object schema)
        {
            return ((LayoutAppearanceSchema)schema).BorderColor;
        }

        internal static void SetBorderColor(object appearance, Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).BorderColor = color;
        }

        internal static int GetForeColor(object schema)
        {
            return ((LayoutAppearanceSchema)schema).ForeColor;
        }

        /// <summary>
        /// Options on the target appearance are DevExpress AppearanceOptions, while the schema's
        /// options read through GetSchemaOptions are CustomAppearanceOptions. Each Use flag is read
        /// with a CustomAppearanceOptions cast and written with an AppearanceOptions cast, so the
        /// two objects cannot be swapped between getter and setter.
        /// </summary>
        internal static object GetAppearanceOptions(object appearance)
        {
            return ((DevExpress.Utils.AppearanceObject)appearance).Options;
        }

        internal static object GetSchemaOptions(object schema)
        {
            return ((LayoutAppearanceSchema)schema).Options;
        }

        /// <summary>
        /// A Use flag tells DevExpress whether the matching appearance value overrides the default
        /// look; copying it keeps the schema's choice of which values take effect.
        /// </summary>
        internal static bool GetUseBackColor(object options)
        {
            return ((CustomAppearanceOptions)options).UseBackColor;
        }

        internal static void SetUseBackColor(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseBackColor = value;
        }

        internal static bool GetUseBorderColor(object options)
        {
            return ((CustomAppearanceOptions)options).UseBorderColor;
        }

        internal static void SetUseBorderColor(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseBorderColor = value;
        }

        internal static bool GetUseFont(object options)
        {
            return ((CustomAppearanceOptions)options).UseFont;
        }

        internal static void SetUseFont(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseFont = value;
        }

        internal static bool GetUseForeColor(object options)
        {
            return ((CustomAppearanceOptions)options).UseForeColor;
        }

        internal static void SetUseForeColor(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseForeColor = value;
        }

        internal static bool GetUseImage(object options)
        {
            return ((CustomAppearanceOptions)options).UseImage;
        }

        internal static void SetUseImage(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseImage = value;
        }

        internal static bool GetUseTextOptions(object options)
        {
            return ((CustomAppearanceOptions)options).UseTextOptions;
        }

        internal static void SetUseTextOptions(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseTextOptions = value;
        }

        /// <summary>
        /// The property-descriptor and DataColumn helpers let a DataTable column mirror a
        /// property's type, name, read-only state and caption.
        /// </summary>
        internal static Type GetPropertyType(object descriptor)
        {
            return ((PropertyDescriptor)descriptor).PropertyType;
        }

        /// <summary>
        /// DataColumn rejects Nullable types, so a descriptor whose PropertyType is int? makes this
        /// setter throw NotSupportedException.
        /// </summary>
        internal static void SetColumnDataType(object column, Type type)
        {
            ((DataColumn)column).DataType = type;
        }

        internal static void SetColumnName(object column, object name)
        {
            ((DataColumn)column).ColumnName = (string)name;
        }

        internal static bool IsPropertyReadOnly(object descriptor)
        {
            return ((PropertyDescriptor)descriptor).IsReadOnly;
        }

        internal static void SetColumnReadOnly(object column, bool value)
        {
            ((DataColumn)column).ReadOnly = value;
        }

        internal static void SetColumnCaption(object column, object caption)
        {
            ((DataColumn)column).Caption = (string)caption;
        }

        internal static object GetTableColumns(object table)
        {
            return ((DataTable)table).Columns;
        }

        /// <summary>
        /// Add throws DuplicateNameException when a column with the same name exists, compared
        /// case-insensitively, and ArgumentException when the column already belongs to another
        /// table.
        /// </summary>
        internal static void AddTableColumn(object columns, object column)
        {
            ((DataColumnCollection)columns).Add((DataColumn)column);
        }

        /// <summary>
        /// These four flags on a custom table correspond to the four link groups below: contacts,
        /// companies, groups and opportunities.
        /// </summary>
        internal static bool IsLinkedToContacts(object table)
        {
            return ((CustomTable)table).LinkedToContacts;
        }

        internal static bool IsLinkedToCompanies(object table)
        {
            return ((CustomTable)table).LinkedToCompanies;
        }

        internal static bool IsLinkedToGroups(object table)
        {
            return ((CustomTable)table).LinkedToGroups;
        }

        internal static bool IsLinkedToOpportunities(object table)
        {
            return ((CustomTable)table).LinkedToOpportunities;
        }

        /// <summary>
        /// Only an exact Dictionary&lt;string, string&gt; passes the cast; any other dictionary
        /// type throws.
        /// </summary>
        internal static int GetDictionaryCount(object dictionary)
        {
            return ((Dictionary<string, string>)dictionary).Count;
        }

        /// <summary>
        /// Localized captions are read from the resource strings on every call and are not cached
        /// here.
        /// </summary>
        internal static string GetOkCaption()
        {
            return ValroTix.Lang.Strings.CAPTION_OK;
        }

        internal static string GetCancelCaption()
        {
            return ValroTix.Lang.Strings.CAPTION_CANCEL;
        }

        internal static string GetLayoutCaption()
        {
            return ValroTix.Lang.Strings.EditRecordForm_LoadLanguageStrings_Layout;
        }

        internal static string GetApplyCaption()
        {
            return ValroTix.Lang.Strings.CAPTION_Apply;
        }

        /// <summary>
        /// Casting null to CustomSubEntity succeeds, so a null parent entity reaches OnLoad
        /// unchanged.
        /// </summary>
        internal static void RunOnLoadScripts(object engine, object entity, object parentEntity, object form)
        {
            ((ValroTix.Scripting.ScriptEngine)engine).OnLoad((CustomSubEntity)entity, (CustomSubEntity)parentEntity, (Form)form);
        }

        /// <summary>
        /// Width, height and the X and Y of the form's location are copied one by one into
        /// FormPropertiesObject, then SaveFormSizeConfig stores them and reports success as a bool.
        /// </summary>
        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static void SetFormWidth(object properties, int width)
        {
            ((FormPropertiesObject)properties).Width = width;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        internal static void SetFormHeight(object properties, int height)
        {
            ((FormPropertiesObject)properties).Height = height;
        }

        internal static System.Drawing.Point GetFormLocation(object form)
        {
            return ((Form)form).Location;
        }

        internal static void SetFormXLocation(object properties, int x)
        {
            ((FormPropertiesObject)properties).XLocation = x;
        }

        internal static void SetFormYLocation(object properties, int y)
        {
            ((FormPropertiesObject)properties).YLocation = y;
        }

        internal static bool SaveFormSizeConfig(object manager, object properties)
        {
            return ((FormSizeSettingsManager)manager).SaveConfig((FormPropertiesObject)properties);
        }

        /// <summary>
        /// The flag goes straight to the engine's OnClose handler; a disposed engine should not be
        /// asked to run it, so OnClose comes before DisposeScriptEngine.
        /// </summary>
        internal static void RunOnCloseScripts(object engine, bool flag)
        {
            ((ValroTix.Scripting.ScriptEngine)engine).OnClose(flag);
        }

        internal static void DisposeScriptEngine(object engine)
        {
            ((ValroTix.Scripting.ScriptEngine)engine).Dispose();
        }

        /// <summary>
        /// The link control's EditValue comes back as object; AssignContacts needs it to be a
        /// ContactList or null, and any other type throws InvalidCastException.
        /// </summary>
        internal static object GetContactsLinkValue(object control)
        {
            return ((ucLinkToContacts)control).EditValue;
        }

        internal static void AssignContacts(object entity, object contacts)
        {
            ((CustomSubEntity)entity).SetContacts((ContactList)contacts);
        }

        /// <summary>
        /// Clearing is separate from assigning, so a caller can empty the links instead of passing
        /// an empty list.
        /// </summary>
        internal static void ResetContacts(object entity)
        {
            ((CustomSubEntity)entity).ClearContacts();
        }

        internal static object GetCompaniesLinkValue(object control)
        {
            return ((ucLinkToCompanies)control).EditValue;
        }

        internal static void AssignCompanies(object entity, object companies)
        {
            ((CustomSubEntity)entity).SetCompanies((CompanyList)companies);
        }

        internal static void ResetCompanies(object entity)
        {
            ((CustomSubEntity)entity).ClearCompanies();
        }

        /// <summary>
        /// Groups and opportunities are read from SelectedRecords rather than EditValue, and their
        /// values must be a GroupList or OpportunityList respectively.
        /// </summary>
        internal static object GetSelectedGroups(object control)
        {
            return ((ucLinkToGroups)control).SelectedRecords;
        }

        internal static void AssignGroups(object entity, object groups)
        {
            ((CustomSubEntity)entity).SetGroups((GroupList)groups);
        }

        internal static void ResetGroups(object entity)
        {
            ((CustomSubEntity)entity).ClearGroups();
        }

        internal static object GetSelectedOpportunities(object control)
        {
            return ((ucLinkToOpporunities)control).SelectedRecords;
        }

        internal static void AssignOpportunities(object entity, object opportunities)
        {
            ((CustomSubEntity)entity).SetOpportunities((OpportunityList)opportunities);
        }

        internal static void ResetOpportunities(object entity)
        {
            ((CustomSubEntity)entity).ClearOpportunities();
        }

        /// <summary>
        /// The role helpers let a user's role ID be compared with other roles by Guid, and
        /// AreGuidsDifferent returns true only when the two values differ.
        /// </summary>
        internal static object GetUserRole(object user)
        {
            return ((Act.Framework.Users.User)user).Role;
        }

        internal static Guid GetRoleId(object role)
        {
            return ((Act.Framework.Roles.Role)role).RoleID;
        }

        internal static object GetFrameworkRoles(object framework)
        {
            return ((ActFramework)framework).Roles;
        }

        internal static bool AreGuidsDifferent(Guid first, Guid second)
        {
            return first != second;
        }

        /// <summary>
        /// Sets the record manager on the entity; nothing is stored until UpdateEntity is called.
        /// </summary>
        internal static void AssignRecordManager(object entity, object user)
        {
            ((MutableEntity)entity).SetRecordManager((Act.Framework.Users.User)user);
        }

        /// <summary>
        /// ToUpper uses the current culture, so under a Turkish culture the letter i becomes a
        /// dotted capital I.
        /// </summary>
        internal static object ToUpperText(object text)
        {
            return ((string)text).ToUpper();
        }

        internal static bool IsEmptyAllowed(object descriptor)
        {
            return ((FieldDescriptor)descriptor).AllowEmpty;
        }

        internal static void UpdateEntity(object entity)
        {
            ((MutableEntity)entity).Update();
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind, so the same ticks marked Utc and
        /// Local compare equal.
        /// </summary>
        internal static bool AreDatesEqual(DateTime first, DateTime second)
        {
            return first == second;
        }

        /// <summary>
        /// Decimal equality ignores scale, so 1.0m and 1.00m are equal.
        /// </summary>
        internal static bool AreDecimalsEqual(decimal first, decimal second)
        {
            return first == second;
        }

        /// <summary>
        /// Parsing uses the current culture, so "1,5" reads as 1.5 under a German culture. Empty or
        /// non-numeric text throws FormatException, null throws ArgumentNullException, and values
        /// out of range throw OverflowException.
        /// </summary>
        internal static decimal ParseDecimal(object text)
        {
            return decimal.Parse((string)text);
        }

        /// <summary>
        /// Rounds to the nearest integer, with ties going to the even number: 2.5 gives 2 and 3.5
        /// gives 4. Values outside the int range throw OverflowException.
        /// </summary>
        internal static int DecimalToInt(decimal value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so ("a", null, "b", "c") gives "abc".
        /// </summary>
        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// The argument must be an Image; the conversion is left entirely to PictureHelper.
        /// </summary>
        internal static object ImageToBase64Text(object image)
        {
            return PictureHelper.ImageToBase64((Image)image);
        }

        internal static object GetSelectedParentRecord(object control)
        {
            return ((ucLinkToParent)control).SelectedRecord;
        }

        internal static object GetSelectedActivityRecord(object control)
        {
            return ((ucLinkToActivity)control).SelectedRecord;
        }

        internal static Guid GetActivityId(object activity)
        {
            return ((Act.Framework.Activities.Activity)activity).ActivityId;
        }

        /// <summary>
        /// Indexes must lie in the list's range; these give single records from the contact,
        /// company, group and opportunity lists.
        /// </summary>
        internal static object GetContactAt(object contacts, int index)
        {
            return ((ContactList)contacts)[index];
        }

        internal static object GetCompanyAt(object companies, int index)
        {
            return ((CompanyList)companies)[index];
        }

        internal static object GetGroupAt(object groups, int index)
        {
            return ((GroupList)groups)[index];
        }

        internal static object GetOpportunityAt(object opportunities, int index)
        {
            return ((OpportunityList)opportunities)[index];
        }

        internal static bool IsChecked(object checkEdit)
        {
            return ((CheckEdit)checkEdit).Checked;
        }

        internal static object GetPercentageValue(object control)
        {
            return ((ucPercentageEdit)control).EditValue;
        }

        /// <summary>
        /// SpinEdit.Value is a decimal, so DecimalToInt is needed where an integer field is filled.
        /// </summary>
        internal static decimal GetSpinValue(object spinEdit)
        {
            return ((SpinEdit)spinEdit).Value;
        }

        internal static DateTime GetDateValue(object dateEdit)
        {
            return ((DateEdit)dateEdit).DateTime;
        }

        internal static DateTime GetTimeValue(object timeEdit)
        {
            return ((TimeEdit)timeEdit).Time;
        }

        internal static object GetPopupWindow(object popupControl)
        {
            return ((DevExpress.Utils.Win.IPopupControl)popupControl).PopupWindow;
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing, so remove-then-add avoids adding a
        /// second copy when one is already attached.
        /// </summary>
        internal static void RemoveItemCheckHandler(object listBox, object handler)
        {
            ((BaseCheckedListBoxControl)listBox).ItemCheck -= (DevExpress.XtraEditors.Controls.ItemCheckEventHandler)handler;
        }

        internal static void AddItemCheckHandler(object listBox, object handler)
        {
            ((BaseCheckedListBoxControl)listBox).ItemCheck += (DevExpress.XtraEditors.Controls.ItemCheckEventHandler)handler;
        }

        /// <summary>
        /// State is the item's check state carried by the event, and Index identifies which item
        /// raised it.
        /// </summary>
        internal static System.Windows.Forms.CheckState GetItemCheckState(object args)
        {
            return ((DevExpress.XtraEditors.Controls.ItemCheckEventArgs)args).State;
        }

        internal static object GetCheckedIndices(object listBox)
        {
            return ((BaseCheckedListBoxControl)listBox).CheckedIndices;
        }

        internal static int GetItemCheckIndex(object args)
        {
            return ((DevExpress.XtraEditors.Controls.ItemCheckEventArgs)args).Index;
        }

        internal static object GetCheckListItems(object listBox)
        {
            return ((BaseCheckedListBoxControl)listBox).Items;
        }

        /// <summary>
        /// Only an exact List&lt;object&gt; passes the cast.
        /// </summary>
        internal static int GetListCount(object list)
        {
            return ((List<object>)list).Count;
        }

        /// <summary>
        /// Start plus length must not exceed the text length; ("Layout", 0, 3) gives "Lay", while
        /// ("Layout", 4, 3) throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object SubstringOf(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        /// <summary>
        /// The layout name and table name are set on a DefaultLayout before SavePersonalSettings
        /// stores the settings object and returns whether saving succeeded.
        /// </summary>
        internal static void SetDefaultLayoutName(object defaultLayout, object layoutName)
        {
            ((DefaultLayout)defaultLayout).LayoutName = (string)layoutName;
        }

        internal static void SetDefaultLayoutTable(object defaultLayout, object tableName)
        {
            ((DefaultLayout)defaultLayout).TableName = (string)tableName;
        }

        internal static bool SavePersonalSettings(object manager, object settings)
        {
            return ((PersonalSettingsManager)manager).SaveConfig((PersonalSettingsObject)settings);
        }

        /// <summary>
        /// Returns the localized notice that a newly chosen layout appears only after the window is
        /// closed and opened again.
        /// </summary>
        internal static object GetReopenWindowMessage()
        {
            return ValroTix.Lang.Strings.EditRecordForm_btnApplyLayout_Click_Please_close_and_re_open_the_Edit_Record_window_in_order_to_load_the_new_layout_;
        }

        /// <summary>
        /// Calls the form's protected Dispose(bool); a true argument also releases managed
        /// components.
        /// </summary>
        internal static void DisposeForm(object form, bool disposing)
        {
            ((EditRecordForm)form).Dispose(disposing);
        }

        internal static void ReleaseScriptEngine(object engine)
        {
            ((ValroTix.Scripting.ScriptEngine)engine).Dispose();
        }

        internal static void ReleaseEntity(object entity)
        {
            ((MutableEntity)entity).Dispose();
        }

        /// <summary>
        /// BeginInit must be matched by EndInit on the same component before the component is used.
        /// </summary>
        internal static void StartInitialization(object component)
        {
            ((ISupportInitialize)component).BeginInit();
        }

        internal static object GetExpandCollapseItem(object ribbon)
        {
            return ((RibbonControl)ribbon).ExpandCollapseItem;
        }

        internal static void SetBarItemId(object item, int id)
        {
            ((BarItem)item).Id = id;
        }

        internal static object GetRibbonItems(object ribbon)
        {
            return ((RibbonControl)ribbon).Items;
        }

        /// <summary>
        /// AddRange takes a BarItem array; thanks to array covariance, an array of a derived item
        /// type also passes the cast.
        /// </summary>
        internal static void AddBarItems(object items, object newItems)
        {
            ((BarItems)items).AddRange((BarItem[])newItems);
        }

        internal static void SetControlLocation(object control, System.Drawing.Point location)
        {
            ((Control)control).Location = location;
        }
    }
}
