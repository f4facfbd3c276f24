using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Act.Shared.Diagnostics;
using Infragistics.Shared;


namespace Infragistics.Win
{
    /// <summary>
    /// 	<para>
    /// 		Defines a UITypeEditor object that can be used for (the EditValue method) displaying a drop-down ListBox control containing controls that
    /// 		implement the IValueList interface that can be dropped down and selected in a property browsing user interface.
    /// 	</para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ValueListEditor : UITypeEditor
    {
        /// <summary>
        /// Wraps one candidate value list for the drop-down. The display text is computed once,
        /// through the same converter used for the key, so ToString can be compared with that key
        /// by FindDefaultItem.
        /// </summary>
        private class ValueListData
        {
            private IValueList valueList = null;
            private string displayString = null;

            public ValueListData(IValueList valueList)
            {
                this.valueList = valueList;
                // A null list is a real entry meaning "no value list"; GetValueListItems always
                // appends one.
                if (valueList == null)
                    displayString = SR.GetString("ValueListNull");
                else
                    displayString = (string)(TypeDescriptor.GetConverter(typeof(IValueList)).ConvertTo(valueList, typeof(string)));
            }

            public IValueList Value
            {
                get { return valueList; }
            }

            public override string ToString()
            {
                return displayString;
            }
        }

        private IWindowsFormsEditorService edSvc = null;

        /// <summary>
        /// 	<para>
        /// 		Returns the <see cref="UITypeEditorEditStyle"/> used by the <see cref="ValueListEditor">ValueListEditor</see>. 
        /// 	</para>
        /// </summary>
        /// <param name="context">
        /// 	<para>
        /// 		The <see cref="ITypeDescriptorContext"/> that has the UITypeEditor to be queried.
        /// 	</para>
        /// </param>
        /// <returns>
        /// 	<para>
        /// 		A UITypeEditorEditStyle enumeration member indicating the editing style supported by this editor.
        /// 	</para>
        /// </returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// 	<para>
        /// 		Opens a UITypeEditor object for editing the value of the specified object.
        /// 	</para>
        /// </summary>
        /// <param name="context">
        /// 	<para>
        /// 		The <see cref="ITypeDescriptorContext"/> of a ValueListEditor that contains the context where the value originates.
        /// 	</para>
        /// </param>
        /// <param name="provider">
        /// 	<para>
        /// 		The <see cref="IServiceProvider"/> that this editor can use to obtain services.
        /// 	</para>
        /// </param>
        /// <param name="value">
        /// 	<para>
        /// 		The value to edit.
        /// 	</para>
        /// </param>
        /// <returns>
        /// 	<para>
        /// 		The new value of the object. If the value of the object hasn't changed, this method will return the same object that it was passed.
        /// 	</para>
        /// </returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without an instance, a provider or the editor service, no drop-down is shown and the
            // value comes back unchanged.
            if (context != null && context.Instance != null && provider != null)
            {

                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (edSvc != null)
				{

				    IValueListOwner iValueListOwner = context.Instance as IValueListOwner;
				    IValueListsCollectionProvider iValueListsProvider = context.Instance as IValueListsCollectionProvider;

                    // Either owner or collection provider may supply the lists; only when neither
                    // has both a control and a collection is the edit abandoned, returning the
                    // original value.
                    if ((iValueListOwner == null || iValueListOwner.Control == null || iValueListOwner.ValueLists == null) &&
                        (iValueListsProvider == null || iValueListsProvider.Control == null || iValueListsProvider.ValueLists == null))
                        return value;

                    string valueListKey = null;
                    // A non-IValueList value gets an empty key, which FindDefaultItem treats as
                    // "nothing to preselect".
                    if (value is IValueList)
                        valueListKey = TypeDescriptor.GetConverter(typeof(IValueList)).ConvertTo(value, typeof(string)) as string;
                    else
                        valueListKey = String.Empty;

                    DropDownListBox lb = null;
                    // The owner is preferred when both interfaces are available; the condition
                    // here repeats the owner half of the guard above, so the else branch only runs
                    // when the provider passed that guard.
                    if (iValueListOwner != null && iValueListOwner.Control != null && iValueListOwner.ValueLists != null)
                        lb = CreateListBox(iValueListOwner.Control, iValueListOwner.ValueLists, valueListKey);
                    else
                        lb = CreateListBox(iValueListsProvider.Control, iValueListsProvider.ValueLists, valueListKey);

                    // Shrinks the list to its content when few entries exist, so the drop-down has
                    // no empty space below them.
                    if (lb.PreferredHeight < lb.Height)
                        lb.Height = lb.PreferredHeight;

                    // DropDownControl blocks until the drop-down closes; OnListClick closes it on
                    // a click.
                    edSvc.DropDownControl(lb);

                    // The value changes only on an actual click, so dismissing the drop-down with
                    // a preselected item keeps the original value.
                    if ((lb.SelectedItem != null) && (lb.WasItemClicked))
                    {
                        ValueListEditor.ValueListData valueItem = lb.SelectedItem as ValueListEditor.ValueListData;

                        // The null entry yields a null Value, so picking it clears the property.
                        if (valueItem != null)
                            value = valueItem.Value;
                    }
                }
            }

            return value;

        }

        /// <summary>
        /// Hooks Click to close the drop-down, which is what lets the blocking DropDownControl call
        /// return after a pick.
        /// </summary>
        private DropDownListBox CreateListBox(Control ctrl, ValueListsCollection valueLists, string valueListKey)
        {
            DropDownListBox lb = null;

            object[] items = GetValueListItems(ctrl, valueLists);

            object defaultItem = FindDefaultItem(items, valueListKey);
            lb = new DropDownListBox(items, defaultItem);
            lb.Click += new EventHandler(this.OnListClick);

            return lb;
        }

        /// <summary>
        /// Matches by display string; the first item with equal text wins, so duplicate names
        /// preselect the earliest. Null, empty items or an empty key all give no default.
        /// </summary>
        private object FindDefaultItem(object[] items, string valueListKey)
        {
            if (items == null || items.Length == 0 || valueListKey == null || valueListKey.Length == 0)
                return null;

            for (int i = 0; i < items.Length; i++)
            {
                if (valueListKey.Equals(items[i].ToString()))
                    return items[i];
            }

            return null;
        }

        #region GetValueListItems
        /// <summary>
        /// Order is: collection lists first, then bindable IValueList controls on the form, then
        /// the null entry last.
        /// </summary>
        private object[] GetValueListItems(Control ctrl, ValueListsCollection valueLists)
        {
            ArrayList items = new ArrayList(6);

            ValueListEnumerator iter = valueLists.GetEnumerator();
            try
            {
                while (iter.MoveNext())
                {
                    ValueList valueList = iter.Current;
                    items.Add(new ValueListData(valueList));
                }
            }
            finally
            {
                // Disposed only when the enumerator happens to implement IDisposable.
                IDisposable disposable = (object)iter as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            // A control not yet on a form makes FindForm return null; the resulting exception is
            // traced and the list keeps only the collection entries plus the null entry.
            try
            {
                Form f = ctrl.FindForm();
                CheckControlsCollection(items, f.Controls);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, TraceCategory.ValueList, System.Diagnostics.TraceLevel.Info);
            }

            items.Add(new ValueListData(null));
            return (object[])items.ToArray(typeof(object));
        }

        /// <summary>
        /// Depth-first walk of the control tree. A control counts when it implements IValueList and
        /// either has no ValueListBindable attribute or the first such attribute says Bindable.
        /// </summary>
        private void CheckControlsCollection(ArrayList items, Control.ControlCollection controls)
        {
            if (controls == null)
                return;

            foreach (Control ctrl in controls)
            {
                bool IsIValueListControl = (ctrl is IValueList);

                if (IsIValueListControl)
                {
                    ValueList.ValueListBindableAttribute attrib = null;
                    object[] customAttrib = ctrl.GetType().GetCustomAttributes(true);

                    if (customAttrib != null)
                    {
                        for (int i = 0; i < customAttrib.Length; i++)
                        {
                            attrib = customAttrib[i] as ValueList.ValueListBindableAttribute;

                            if (attrib != null)
                            {
                                IsIValueListControl = attrib.Bindable;
                                break;
                            }
                        }
                    }
                }


                if (IsIValueListControl)
                {
                    items.Add(new ValueListData(ctrl as IValueList));
                }
                else
                {
                    // Children are searched only under controls that are not added themselves, so
                    // a bindable control's own children are never offered.
                    CheckControlsCollection(items, ctrl.Controls);
                }
            }
        }
        #endregion GetValueListItems

        private void OnListClick(object sender, System.EventArgs e)
        {
            if (edSvc != null)
                edSvc.CloseDropDown();
        }
    }
}
