/*
 * Holds the edit-mode state that every embeddable editor shares. An editor enters edit mode on one
 * embeddable element, may open and close a drop-down while there, and then exits. Each step raises
 * a cancelable Before event and an After event around it. EnterEditMode, ExitEditMode, DropDown
 * and CloseUp all read and write the same private fields, and IsInEditMode clears them when the
 * edited element has been disposed. Editors whose WantsOwnerKeyEvents is true get the owner's key
 * events routed back to them while editing. The class also converts between data values and
 * display text using the owner's data type, format string and provider, falling back through
 * several conversions and tracing each failure.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win
{
    #region EmbeddableEditorBase

    /// <summary>
    /// Provides an interface for embeddable editors that can be used with Infragistics data-bound controls and components.
    /// </summary>
    public abstract class EmbeddableEditorBase : SubObjectBase
    {
        #region Private/Internal Members

        #region Private Members

        /// <summary>
        /// The element currently being edited. It only counts while inEditMode is true, and callers
        /// read it through ElementBeingEdited, which hides it outside edit mode.
        /// </summary>
        private EmbeddableUIElementBase editModeElement;
        /// <summary>
        /// The element whose owner's KeyDown, KeyPress and KeyUp events are subscribed to this
        /// editor, or null when none are. It is kept separately so UnhookOwnersKeyEvents can detach
        /// from the same owner even after editModeElement has been cleared or replaced.
        /// </summary>
        private EmbeddableUIElementBase ownerKeyEventsHookedElement;

        /// <summary>
        /// Set by RaiseValueChangedEvent and cleared on each entry into or exit from edit mode, so
        /// through GetEditStatus it reports whether the value changed during the current session.
        /// </summary>
        private bool editValueChanged;
        /// <summary>
        /// Raw edit-mode flag. Callers go through IsInEditMode, which also requires a non-null,
        /// undisposed editModeElement.
        /// </summary>
        private bool inEditMode;
        /// <summary>
        /// Raw drop-down flag. IsDroppedDown only reports it while the editor is also in edit mode.
        /// </summary>
        private bool droppedDown;

        #region Delegates

        /// <summary>
        /// Backing fields for the public events declared near the end of the class. Each is invoked
        /// by a matching On... or Raise... method, which checks it for null first.
        /// </summary>
        private System.EventHandler					valueChangedDelegate;
        private System.ComponentModel.CancelEventHandler	beforeEnterEditModeDelegate;
        private EventHandler						afterEnterEditModeDelegate;
        private BeforeExitEditModeEventHandler		beforeExitEditModeDelegate;
        private EventHandler						afterExitEditModeDelegate;
        private KeyEventHandler						keyDownDelegate;
        private KeyPressEventHandler				keyPressDelegate;
        private KeyEventHandler						keyUpDelegate;
        private EventHandler						selectedChangedDelegate;

        /// <summary>
        /// Drop-down events: the first can cancel DropDown, the other two fire after the list has
        /// opened or closed.
        /// </summary>
        private System.ComponentModel.CancelEventHandler	beforeDropDownDelegate;
        private System.EventHandler					afterDropDownDelegate;
        private System.EventHandler					afterCloseUpDelegate;

        #endregion

        /// <summary>
        /// Owner supplied to the second constructor; it is null when the parameterless constructor
        /// is used.
        /// </summary>
        private EmbeddableEditorOwnerBase defaultOwner;

        /// <summary>
        /// True for the whole ExitEditMode call, including its events, and reset in a finally
        /// block. It is exposed through IsExitingEditMode.
        /// </summary>
        private bool isExitingEditMode;
        /// <summary>
        /// Re-entrancy guard for CloseUp, so a nested call made from DoCloseUp or from AfterCloseUp
        /// handlers returns at once.
        /// </summary>
        private bool isInCloseUp;
        /// <summary>
        /// True only while OnBeforeEnterEditMode runs inside EnterEditMode.
        /// </summary>
        private bool isEnteringEditMode;

        #endregion

        #region Internal Members

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves DefaultOwner null.
        /// </summary>
        protected EmbeddableEditorBase()
        {
        }

        /// <summary>
        /// Stores the owner that DefaultOwner returns.
        /// </summary>
        protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner)
        {
            this.defaultOwner = defaultOwner;
        }

        #endregion

        #region Public

        #region <abstract>

        public abstract bool CanFocus { get; }

        public abstract bool Focused { get; }

        public abstract bool IsValid { get; }

        public abstract object Value { get; set; }

        public abstract string CurrentEditText { get; }

        public abstract bool CanEditType(System.Type type);

        public abstract bool CanRenderType(System.Type type);

        public abstract bool Focus();

        /// <summary>
        /// Core factory for the element that displays or edits a value. The two public overloads
        /// further down forward here, with fixed values for the flags they omit.
        /// </summary>
        public abstract EmbeddableUIElementBase GetEmbeddableElement(
            UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            bool includeEditElements,
            bool reserveSpaceForEditElements,
            bool drawOuterBorders,
            bool isToolTip,
            EmbeddableUIElementBase previousElement);

        public abstract Type GetEmbeddableElementType();

        public abstract Size GetSize(
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            bool valueOnly,
            bool full,
            bool borders);

        public abstract bool IsInputKey(Keys keyData);

        #endregion

        /// <summary>
        /// Returns the owner given to the constructor, or null if none was given.
        /// </summary>
        public EmbeddableEditorOwnerBase DefaultOwner
        {
            get
            {
                return this.defaultOwner;
            }
        }

        /// <summary>
        /// Null whenever IsInEditMode is false, so callers never see an element left over from a
        /// finished or abandoned edit.
        /// </summary>
        public EmbeddableUIElementBase ElementBeingEdited
        {
            get
            {
                if (!this.IsInEditMode)
                    return null;

                return this.editModeElement;
            }
        }

        /// <summary>
        /// Also requires edit mode, so a droppedDown flag left set after edit mode has ended is
        /// never reported.
        /// </summary>
        public bool IsDroppedDown
        {
            get
            {
                return this.droppedDown && this.IsInEditMode;
            }
        }

        /// <summary>
        /// This getter has side effects. When the stored element has been disposed, it detaches the
        /// owner key events and resets all edit state, so the editor drops out of edit mode without
        /// ExitEditMode and without raising its events. Many members call this getter before acting
        /// and rely on that cleanup.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                if (this.editModeElement == null ||
                    this.inEditMode == false)
                    return false;

                // Because the state is cleared here, a later EnterEditMode sees no active edit and
                // does not try to exit an edit on the disposed element.
                if (this.editModeElement.Disposed)
                {
                    this.UnhookOwnersKeyEvents();

                    this.editModeElement = null;
                    this.inEditMode = false;
                    this.editValueChanged = false;
                    this.droppedDown = false;
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The getter throws NotSupportedException when the editor has no selectable text and
        /// InvalidOperationException outside edit mode, then defers to SelectionLengthInternal. The
        /// setter forwards without either check, so on an editor without selectable text the base
        /// SelectionLengthInternal setter simply ignores the value.
        /// </summary>
        public int SelectionLength
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    if (!this.IsInEditMode)
                        throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_21"));
                }
                else
                {
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
                }

                return this.SelectionLengthInternal;
            }
            set
            {
                this.SelectionLengthInternal = value;
            }
        }

        /// <summary>
        /// The getter makes the same two checks as SelectionLength before deferring to
        /// SelectionStartInternal.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    if (!this.IsInEditMode)
                        throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_23"));
                }
                else
                {
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
                }

                return this.SelectionStartInternal;
            }
            set
            {
                // Reading SelectionStart here makes the setter throw under the same conditions as
                // the getter. It also skips the write when the value is already equal.
                if (this.SelectionStart != value)
                {
                    this.SelectionStartInternal = value;
                }
            }
        }

        public string SelectedText
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    if (!this.IsInEditMode)
                        throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_24"));
                }
                else
                {
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
                }

                return this.SelectedTextInternal;
            }
            set
            {
                // As with SelectionStart, the comparison runs the getter's checks first. Strings
                // compare by value, so assigning identical text writes nothing.
                if (this.SelectedText != value)
                {
                    this.SelectedTextInternal = value;
                }
            }
        }

        /// <summary>
        /// Base editors have no drop-down, and DropDown throws NotSupportedException unless a
        /// derived editor returns true here.
        /// </summary>
        public virtual bool SupportsDropDown
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gates the selection and text-length properties; while it is false, each of their getters
        /// throws NotSupportedException.
        /// </summary>
        public virtual bool SupportsSelectableText
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Read-only counterpart of the selection properties: the same two exceptions, then
        /// TextLengthInternal.
        /// </summary>
        public int TextLength
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    if (!this.IsInEditMode)
                        throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_25"));
                }
                else
                {
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_22"));
                }

                return this.TextLengthInternal;
            }
        }

        /// <summary>
        /// EnterEditMode reads this to decide whether the owner's key events are hooked. By default
        /// only editors whose CanFocus is false receive them.
        /// </summary>
        protected virtual bool WantsOwnerKeyEvents
        {
            get
            {
                return !this.CanFocus;
            }
        }

        public virtual bool SupportsValueList
        {
            get
            {
                return false;
            }
        }

        public virtual bool SupportsAutoSizeEdit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates if the editor is entering edit mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsEnteringEditMode
        {
            get
            {
                return this.isEnteringEditMode;
            }
        }

        /// <summary>
        /// Does nothing unless the drop-down is open, and ignores nested calls while a close-up is
        /// already running. droppedDown is cleared only after DoCloseUp returns, so if DoCloseUp
        /// throws, the editor still reports itself dropped down. The finally block always releases
        /// the guard.
        /// </summary>
        public void CloseUp()
        {
            if (!this.IsDroppedDown)
                return;

            if (this.isInCloseUp)
                return;

            try
            {
                this.isInCloseUp = true;
                this.DoCloseUp();

                // Cleared before AfterCloseUp fires, so its handlers see IsDroppedDown as false.
                this.droppedDown = false;
                this.OnAfterCloseUp();
            }
            finally
            {
                this.isInCloseUp = false;
            }
        }

        /// <summary>
        /// Opens the drop-down and returns whether it is open afterwards. It throws when drop-downs
        /// are unsupported or the editor is not in edit mode, and returns true at once if the list
        /// is already open. It returns false if BeforeDropDown is cancelled, if those handlers
        /// ended edit mode, or if DoDropDown reports failure. The base DoDropDown returns false, so
        /// a derived editor must override it for this to succeed.
        /// </summary>
        public bool DropDown()
        {
            if (!this.SupportsDropDown)
                throw new NotSupportedException(SR.GetString("LE_NotSupportedException_26"));

            if (!this.IsInEditMode)
				throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_141"));

			if( this.IsDroppedDown )
				return true;

            bool cancel = false;
            this.OnBeforeDropDown(ref cancel);

            if (cancel)
                return false;

            // Check to make sure we haven't been canceled since the
            // OnBeforeDropDown may have caused us to exit edit mode.
            if (!this.IsInEditMode)
				return false;

            if (!this.DoDropDown())
                return false;

            // Set only after DoDropDown succeeds and before AfterDropDown fires, so handlers of
            // that event see IsDroppedDown as true.
            this.droppedDown = true;
            this.OnAfterDropDown();

            return true;
        }

        /// <summary>
        /// Starts editing the given element, which must have been created for this editor. It
        /// returns false when the current edit cannot be ended, when BeforeEnterEditMode is
        /// cancelled, or when its handlers end edit mode again. Otherwise it hooks owner key events
        /// if WantsOwnerKeyEvents asks for them, raises AfterEnterEditMode and returns true. Asking
        /// again for the element already being edited returns true without raising any events.
        /// </summary>
        public bool EnterEditMode(EmbeddableUIElementBase embeddableElement)
        {
            if (embeddableElement == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_27"), SR.GetString("LE_ArgumentNullException_29"));

            // Rejects an element whose Editor is a different editor instance.
            if (embeddableElement.Editor != this)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_30"), SR.GetString("LE_ArgumentNullException_27"));

            // We are already in edit mode
            if (this.IsInEditMode)
            {
                // If we are being asked to enter edit mode on the same
                // element that we are in edit mode on already, then
                // just return true.
                if (embeddableElement == this.editModeElement)
                    return true;

                // Exit the current edit mode.
                //
                this.ExitEditMode(false, false);

                // If we are still in edit mode, then somebody
                // did not allow us to exit edit mode, so we cannot
                // enter a new edit mode.
                //
                if (this.IsInEditMode)
                    return false;
            }

            bool cancel = false;
            // State is set before BeforeEnterEditMode fires, so its handlers already see
            // IsInEditMode as true and ElementBeingEdited as this element. Every failure path
            // below must undo it.
            this.editModeElement = embeddableElement;
            this.editValueChanged = false;
            this.inEditMode = true;

            // Lets IsEnteringEditMode report that the session is still being set up. The finally
            // block clears it even when a handler throws.
            this.isEnteringEditMode = true;
            try
            {
                this.OnBeforeEnterEditMode(ref cancel);
            }
            catch // we don't want to catch exceptions! we just want to revert the state in a finally block
            {
                // A handler threw, so the partial entry is undone and the same exception is
                // rethrown.
                this.editModeElement = null;
                this.inEditMode = false;
                throw;
            }
            finally
            {
                this.isEnteringEditMode = false;
            }

            // A Cancel from a handler rolls back the state set above.
            if (cancel)
            {
                this.editModeElement = null;
                this.inEditMode = false;
                return false;
            }

            // Check to make sure that we weren't canceled from
            // edit mode in the code called above.
            if (!this.inEditMode || this.editModeElement == null)
            {
                // Reached when the BeforeEnterEditMode handlers called ExitEditMode or otherwise
                // cleared the state; the entry is then treated as failed.
                this.editModeElement = null;
                inEditMode = false;
                return false;
            }

            // Certain editors get their key strokes routed
            // back to them from the owner's key event handlers.
            if (this.WantsOwnerKeyEvents)
                this.HookOwnersKeyEvents();

            // Raised last, after the key events are hooked, so its handlers see a fully
            // established session.
            this.OnAfterEnterEditMode();

            return true;
        }

        /// <summary>
        /// Ends the current edit session. With forceExit, the exit goes through even if
        /// BeforeExitEditMode handlers set Cancel. applyChanges only reaches those handlers through
        /// the event arguments. Returns true when the editor ends up out of edit mode, including
        /// when it was not editing to begin with.
        /// </summary>
        public bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            try
            {
                this.isExitingEditMode = true;

                if (!this.IsInEditMode)
                {
                    // Also detaches any leftover owner key hooks when there is no active edit, so
                    // an idle editor holds no subscriptions afterwards.
                    this.UnhookOwnersKeyEvents();
                    return true;
                }

                bool cancel = false;
                // OnBeforeExitEditMode closes any open drop-down before the handlers run.
                this.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);

                if (cancel)
                    return false;

                // Cleared before AfterExitEditMode fires, so during that event IsInEditMode is
                // false and ElementBeingEdited is null. The private element field and the change
                // flag are reset only afterwards.
                this.inEditMode = false;

                this.UnhookOwnersKeyEvents();

                this.OnAfterExitEditMode();

                this.editModeElement = null;
                this.editValueChanged = false;

                return true;
            }
            finally
            {
                this.isExitingEditMode = false;
            }
        }

        /// <summary>
        /// Returns IsDroppedDown, and through the out parameter the edited element, which is null
        /// outside edit mode.
        /// </summary>
        public bool GetDropDownState(out EmbeddableUIElementBase embeddableElement)
        {
            embeddableElement = this.ElementBeingEdited;
            return this.IsDroppedDown;
        }

        /// <summary>
        /// Convenience overload: includes edit elements and reserves space for them, draws no outer
        /// borders and is not for a tooltip.
        /// </summary>
        public EmbeddableUIElementBase GetEmbeddableElement(
            UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            EmbeddableUIElementBase previousElement)
        {
            return this.GetEmbeddableElement(
                    parentElement,
                    owner,
                    ownerContext,
                    true,
                    true,
                    false,
                    false,
                    previousElement);
        }

        /// <summary>
        /// Retrieves a <see cref="EmbeddableUIElementBase"/> instance that represents this editor.
        /// </summary>
        /// <param name="parentElement">The desired parent element of the created <see cref="EmbeddableUIElementBase"/>.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="ownerContext">The context.</param>
        /// <param name="includeEditElements"><b>True</b> if when editing, the element must also include the non-value elements, such as the spin buttons. False if you are trying to get an element for the actual value editing.</param>
        /// <param name="reserveSpaceForEditElements"><b>True</b> if space should be reserved for the elements that are non on-value elements that may be included if the editor goes into edit mode. <b>False</b> if you do not want to reserve space.</param>
        /// <param name="drawOuterBorders">True if the element should draw the outer borders</param>
        /// <param name="previousElement">The previous element used, provided as a clue, since we want to reuse (in order to get proper selection). This element may mean that the editor should return null.</param>
        /// <returns>An <see cref="EmbeddableUIElementBase"/> instance that represents this editor.</returns>
        public EmbeddableUIElementBase GetEmbeddableElement(
         UIElement parentElement,
         EmbeddableEditorOwnerBase owner,
         object ownerContext,
         bool includeEditElements,
         bool reserveSpaceForEditElements,
         bool drawOuterBorders,
         EmbeddableUIElementBase previousElement)
        {
            // Forwards with isToolTip set to false.
            return this.GetEmbeddableElement(parentElement, owner, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, false, previousElement);
        }

        /// <summary>
        /// Outside edit mode it returns false with null and false outputs. Otherwise it returns the
        /// edited element and whether RaiseValueChangedEvent has run since this edit began.
        /// </summary>
        public bool GetEditStatus(out EmbeddableUIElementBase embeddableElement, out bool changed)
        {
            if (this.IsInEditMode)
            {
                embeddableElement = this.editModeElement;
                changed = this.editValueChanged;
                return true;
            }
            else
            {
                embeddableElement = null;
                changed = false;
                return false;
            }
        }

        /// <summary>
        /// This base version ignores width and forwards to the abstract GetSize; a derived editor
        /// can override it to take width into account.
        /// </summary>
        public virtual Size GetSize(
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            bool valueOnly,
            bool full,
            bool borders,
            int width)
        {
            return this.GetSize(owner, ownerContext, valueOnly, full, borders);
        }

        #region DataValueToText

        /// <summary>
        /// Public entry point; it always applies the owner's format string.
        /// </summary>
        public virtual string DataValueToText(
            object valueToConvert,
            EmbeddableEditorOwnerBase owner,
            object ownerContext)
        {
            return this.DataValueToText(valueToConvert,
                owner,
                ownerContext,
                true);
        }

        /// <summary>
        /// Builds display text for a data value from the owner's data type, format string and
        /// provider. Null and DBNull give the owner's null text, or an empty string. Otherwise it
        /// tries, in order: a string value as is, the enum name when the owner's type is an enum,
        /// IFormattable with the format, and Convert.ChangeType to string with and then without the
        /// provider. Each failure is traced at Info level and the next step is tried.
        /// </summary>
        internal string DataValueToText(
            object valueToConvert,
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            bool applyFormatString)
        {
            string valueText = null;
            // owner must not be null. When it reports no data type, only the null-text path and
            // the final ToString apply.
            System.Type convertToType = owner.GetDataType(ownerContext);
            IFormatProvider provider = null;
            string dataFormatString = null;
            owner.GetFormatInfo(ownerContext, out dataFormatString, out provider);

            // With applyFormatString false the provider is still used; only the format string is
            // dropped.
            if (!applyFormatString)
                dataFormatString = null;

            if (valueToConvert == null || valueToConvert is System.DBNull)
            {
                if (!owner.GetNullText(ownerContext, out valueText))
                    valueText = String.Empty;
            }
            else if (null != convertToType)
            {
                // See if it is already a string, and use it if so
                if (valueToConvert is string)
                    valueText = (string)valueToConvert;

                // Example: for an enum owner type whose member Red has value 1, a value of that
                // enum equal to 1 gives "Red". An undefined value skips this step, and a value of
                // another type makes Enum.IsDefined throw, which is traced and ignored.
                if (valueText == null &&
                    convertToType.IsEnum)
                {
                    try
                    {
                        if (Enum.IsDefined(convertToType, valueToConvert))
                            valueText = Enum.GetName(convertToType, valueToConvert);
                    }
                    catch (System.Exception re1)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(re1, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                // Example: a double 3.5 with format "N2" and an invariant-culture provider gives
                // "3.50". Enums are IFormattable too, so an undefined enum value is formatted
                // here.
                if (valueText == null && 
                    valueToConvert is System.IFormattable)
                {
                    try
                    {
                        valueText = ((System.IFormattable)valueToConvert).ToString(dataFormatString, provider);
                    }
                    catch (System.Exception re2)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(re2, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                // Convert.ChangeType to string succeeds for IConvertible values; for others it
                // throws InvalidCastException, which is traced before the next fallback.
                if (valueText == null)
                {
                    try
                    {
                        object convertedObj = System.Convert.ChangeType(valueToConvert, System.Type.GetType("System.String"), provider);
                        if (null != convertedObj)
                            valueText = convertedObj.ToString();
                    }
                    catch (System.Exception re3)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(re3, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                // The same conversion without the provider, which uses the current culture.
                if (valueText == null)
                {
                    try
                    {
                        object convertedObj = System.Convert.ChangeType(valueToConvert, System.Type.GetType("System.String"));
                        if (null != convertedObj)
                            valueText = convertedObj.ToString();
                    }
                    catch (System.Exception re4)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(re4, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }
            }

            // Reached when the owner has no data type, every conversion failed, or the owner's
            // null text was itself null. A null value then yields null, and anything else its own
            // ToString.
            if (valueText == null)
            {
                if (valueToConvert == null)
                    return null;

                return valueToConvert.ToString();
            }

            return valueText;
        }

        #endregion DataValueToText

        #region ValueToDataValue

        /// <summary>
        /// Converts an edited value to the given type for storage, using the owner's format info.
        /// Null and DBNull pass through unchanged, and so does any value already assignable to the
        /// target type. Otherwise it tries IFormattable with the format when the target is string,
        /// then Convert.ChangeType with and without the provider, then ToString for string targets.
        /// It returns null when the type is null or every step fails.
        /// </summary>
        public object ValueToDataValue
        (
            object valueToConvert,
            System.Type convertToType,
            EmbeddableEditorOwnerBase owner,
            object ownerContext)
        {
            object valueData = null;
            System.Type dataType = convertToType;
            IFormatProvider provider = null;
            string dataFormatString = null;
            owner.GetFormatInfo(ownerContext, out dataFormatString, out provider);

            if (valueToConvert == null || valueToConvert is System.DBNull)
            {
                valueData = valueToConvert;
            }
            else if (null != dataType)
            {

                // Assignable values are returned as they are, so an instance of a derived type
                // keeps its own type.
                if (valueToConvert.GetType() == dataType ||
                    dataType.IsInstanceOfType(valueToConvert))
                    valueData = valueToConvert;

                // For string targets, formatting comes first here. A double 3.5 with format "N2"
                // and an invariant provider therefore becomes "3.50" rather than the unformatted
                // "3.5" that ChangeType would produce.
                if (valueData == null &&
                    typeof(string) == dataType &&
                    valueToConvert is System.IFormattable)
                {
                    try
                    {
                        valueData = ((System.IFormattable)valueToConvert).ToString(dataFormatString, provider);
                    }
                    catch (System.Exception e1)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e1, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                if (valueData == null)
                {
                    try
                    {
                        // Example: the string "12" with target int gives 12. The string "abc"
                        // throws FormatException, which is traced and leaves the value null.
                        valueData = System.Convert.ChangeType(valueToConvert, dataType, provider);
                    }
                    catch (System.Exception e2)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e2, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                if (valueData == null)
                {
                    try
                    {
                        valueData = System.Convert.ChangeType(valueToConvert, dataType);
                    }
                    catch (System.Exception e3)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e3, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                // Last resort for string targets only; any other target that failed above yields
                // null.
                if (valueData == null &&
                    typeof(string) == dataType)
                {
                    try
                    {
                        if (valueData == null)
                            valueData = valueToConvert.ToString();
                    }
                    catch (System.Exception e4)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e4, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }
            }

            return valueData;
        }

        /// <summary>
        /// Takes the data type, owner and context from the element, so the element must not be
        /// null.
        /// </summary>
        public object ValueToDataValue(
            object valueToConvert,
            EmbeddableUIElementBase elementBeingEdited)
        {
            return this.ValueToDataValue(
                valueToConvert,
                elementBeingEdited.Owner.GetDataType(elementBeingEdited.OwnerContext),
                elementBeingEdited.Owner,
                elementBeingEdited.OwnerContext);
        }

        /// <summary>
        /// Like the overload taking a type, but the type comes from the owner. For string targets
        /// ChangeType is tried before IFormattable formatting, so with an invariant provider a
        /// double 3.5 with format "N2" becomes "3.5" here, not "3.50".
        /// </summary>
        public object ValueToDataValue(
            object valueToConvert,
            EmbeddableEditorOwnerBase owner,
            object ownerContext)
        {
            object valueData = null;
            System.Type dataType = owner.GetDataType(ownerContext);
            IFormatProvider provider = null;
            string dataFormatString = null;
            owner.GetFormatInfo(ownerContext, out dataFormatString, out provider);


            if (valueToConvert == null || valueToConvert is System.DBNull)
            {
                valueData = valueToConvert;
            }
            else if (null != dataType)
            {
                if (valueToConvert.GetType() == dataType ||
                    dataType.IsInstanceOfType(valueToConvert))
                    valueData = valueToConvert;

                if (valueData == null)
                {
                    try
                    {
                        valueData = System.Convert.ChangeType(valueToConvert, dataType, provider);
                    }
                    catch (System.Exception e1)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e1, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                if (valueData == null)
                {
                    try
                    {
                        valueData = System.Convert.ChangeType(valueToConvert, dataType);
                    }
                    catch (System.Exception e2)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e2, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }

                if (valueData == null &&
                    typeof(string) == dataType)
                {
                    // Reached only when ChangeType failed both with and without the provider for a
                    // string target.
                    if (valueToConvert is System.IFormattable)
                    {
                        try
                        {
                            valueData = ((System.IFormattable)valueToConvert).ToString(dataFormatString, provider);
                        }
                        catch (System.Exception e3)
                        {
                            Act.Shared.Diagnostics.Trace.WriteLine(e3, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                        }
                    }

                    try
                    {
                        if (valueData == null)
                            valueData = valueToConvert.ToString();
                    }
                    catch (System.Exception e4)
                    {
                        Act.Shared.Diagnostics.Trace.WriteLine(e4, Act.Shared.Diagnostics.TraceCategory.EmbeddableEditor, TraceLevel.Info);
                    }
                }
            }

            return valueData;
        }

        #endregion ValueToDataValue

        #region ComparesByValue

        /// <summary>
        /// Base editors return true for every owner and context; derived editors can override this.
        /// </summary>
        public virtual bool ComparesByValue(
            EmbeddableEditorOwnerBase owner,
            object ownerContext)
        {
            return true;
        }

        #endregion ComparesByValue

        #region ApplyValueAppearance

        /// <summary>
        /// Lets an editor adjust appearance from the data value. The base version changes neither
        /// the appearance data nor the flags.
        /// </summary>
        public virtual void ApplyValueAppearance(
            ref AppearanceData appData,
            ref AppearancePropFlags resolveFlags,
            object dataVal,
            EmbeddableEditorOwnerBase owner,
            object ownerContext)
        {
        }

        #endregion // ApplyValueAppearance

        #endregion

        #region Protected

        #region SelectionLengthInternal

        /// <summary>
        /// Default for editors without selectable text. An editor that returns true from
        /// SupportsSelectableText must override this and the other ...Internal members, because
        /// these base versions throw InvalidOperationException in that case.
        /// </summary>
        protected virtual int SelectionLengthInternal
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_31"));
                }
                return 0;
            }
            set
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_31"));
                }
            }
        }

        #endregion // SelectionLengthInternal

        #region SelectionStartInternal

        /// <summary>
        /// Follows the same contract as SelectionLengthInternal.
        /// </summary>
        protected virtual int SelectionStartInternal
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_32"));
                }
                return 0;
            }
            set
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_32"));
                }
            }
        }

        #endregion // SelectionStartInternal

        #region SelectedTextInternal

        /// <summary>
        /// Returns null rather than an empty string when there is no selectable text.
        /// </summary>
        protected virtual string SelectedTextInternal
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_33"));
                }

                return null;
            }
            set
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_33"));
                }
            }
        }

        #endregion // SelectedTextInternal

        #region TextLengthInternal

        /// <summary>
        /// Read-only; it throws for editors with selectable text unless they override it.
        /// </summary>
        protected virtual int TextLengthInternal
        {
            get
            {
                if (this.SupportsSelectableText)
                {
                    throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_34"));
                }

                return 0;
            }
        }

        #endregion // TextLengthInternal

        #region IsExitingEditMode

        /// <summary>
        /// True while ExitEditMode is running, so other code in the assembly can tell an exit is in
        /// progress.
        /// </summary>
        internal bool IsExitingEditMode
        {
            get
            {
                return this.isExitingEditMode;
            }
        }

        #endregion // IsExitingEditMode

        #region <abstract>

        /// <summary>
        /// Base editors cannot drop down; returning false makes DropDown fail without setting
        /// droppedDown.
        /// </summary>
        protected virtual bool DoDropDown()
        {
            return false;
        }

        /// <summary>
        /// Called by CloseUp before droppedDown is cleared. The base version has nothing to close.
        /// </summary>
        protected virtual void DoCloseUp()
        {
        }

        /// <summary>
        /// Subscribes this editor to the owner of the edited element, and throws unless the editor
        /// is in edit mode. It does nothing if that element is already the hooked one, so repeated
        /// calls never subscribe twice. A different previously hooked element is unhooked first, so
        /// at most one owner is subscribed.
        /// </summary>
        protected void HookOwnersKeyEvents()
        {
            if (!this.IsInEditMode)
                throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_35"));

            if (this.editModeElement != this.ownerKeyEventsHookedElement)
            {
                this.UnhookOwnersKeyEvents();

                this.ownerKeyEventsHookedElement = this.ElementBeingEdited;

                // The private Process... methods are used as handlers so that
                // UnhookOwnersKeyEvents can remove the same methods later.
                this.ownerKeyEventsHookedElement.Owner.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProcessOwnerKeyDown);
                this.ownerKeyEventsHookedElement.Owner.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProcessOwnerKeyPress);
                this.ownerKeyEventsHookedElement.Owner.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ProcessOwnerKeyUp);
            }
        }

        /// <summary>
        /// Raises AfterDropDown with empty event arguments when any handler is attached.
        /// </summary>
        protected virtual void OnAfterDropDown()
        {
            if (this.afterDropDownDelegate != null)
                this.afterDropDownDelegate(this, new EventArgs());
        }

        protected virtual void OnAfterCloseUp()
        {
            if (this.afterCloseUpDelegate != null)
                this.afterCloseUpDelegate(this, new EventArgs());
        }

        protected virtual void OnAfterEnterEditMode()
        {
            if (this.afterEnterEditModeDelegate != null)
                this.afterEnterEditModeDelegate(this, new EventArgs());
        }

        protected virtual void OnAfterExitEditMode()
        {
            if (this.afterExitEditModeDelegate != null)
                this.afterExitEditModeDelegate(this, new EventArgs());
        }

        /// <summary>
        /// With no handlers, cancel is false. Otherwise the Cancel value left on the shared
        /// CancelEventArgs after all handlers have run decides.
        /// </summary>
        protected virtual void OnBeforeDropDown(ref bool cancel)
        {
            if (this.beforeDropDownDelegate != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                this.beforeDropDownDelegate(this, e);

                cancel = e.Cancel;
            }
            else
                cancel = false;
        }

        /// <summary>
        /// EnterEditMode calls this with the edit state already set and IsEnteringEditMode true.
        /// </summary>
        protected virtual void OnBeforeEnterEditMode(ref bool cancel)
        {
            if (this.beforeEnterEditModeDelegate != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                this.beforeEnterEditModeDelegate(this, e);
                
                cancel = e.Cancel;
            }
            else
                cancel = false;
        }

        /// <summary>
        /// Closes an open drop-down first, then raises BeforeExitEditMode with applyChanges. With
        /// forceExit the handlers still run, but their Cancel is ignored.
        /// </summary>
        protected virtual void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
        {
            if (this.IsDroppedDown)
                this.CloseUp();

            if (this.beforeExitEditModeDelegate != null)
            {
                BeforeExitEditModeEventArgs e = new BeforeExitEditModeEventArgs(applyChanges);
                this.beforeExitEditModeDelegate(this, e);

                if (forceExit)
                    cancel = false;
                else
                    cancel = e.Cancel;
            }
            else
                cancel = false;
        }

        /// <summary>
        /// Receive the owner's key events while hooked. The base versions do nothing, so a derived
        /// editor overrides them to react to keys typed into the owner.
        /// </summary>
        protected virtual void OnOwnerKeyDown(object sender, KeyEventArgs e)
        {
        }

        protected virtual void OnOwnerKeyPress(object sender, KeyPressEventArgs e)
        {
        }

        protected virtual void OnOwnerKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Derived editors call this when their selection changes.
        /// </summary>
        protected internal void RaiseSelectionChangedEvent()
        {
            if (this.selectedChangedDelegate != null)
                this.selectedChangedDelegate(this, new EventArgs());
        }

        /// <summary>
        /// Marks the current session as changed before notifying handlers, so GetEditStatus already
        /// reports the change if a handler reads it during the event.
        /// </summary>
        protected internal void RaiseValueChangedEvent()
        {
            this.editValueChanged = true;

            if (this.valueChangedDelegate != null)
                this.valueChangedDelegate(this, new EventArgs());
        }

        /// <summary>
        /// Lets derived editors pass key events to this editor's KeyDown subscribers. The owner
        /// hook does not call these methods.
        /// </summary>
        protected internal void RaiseKeyDownEvent(KeyEventArgs e)
        {
            if (this.keyDownDelegate != null)
                this.keyDownDelegate(this, e);
        }

        protected internal void RaiseKeyPressEvent(KeyPressEventArgs e)
        {
            if (this.keyPressDelegate != null)
                this.keyPressDelegate(this, e);
        }

        protected internal void RaiseKeyUpEvent(KeyEventArgs e)
        {
            if (this.keyUpDelegate != null)
                this.keyUpDelegate(this, e);
        }

        /// <summary>
        /// Detaches the owner key handlers so the owner's events no longer hold delegates to this
        /// disposed editor.
        /// </summary>
        protected override void OnDispose()
        {
            this.UnhookOwnersKeyEvents();
        }

        /// <summary>
        /// Removal works with freshly built delegates because delegates with the same target and
        /// method compare equal. Clearing the field makes repeated calls no-ops.
        /// </summary>
        protected void UnhookOwnersKeyEvents()
        {
            if (this.ownerKeyEventsHookedElement != null)
            {
                this.ownerKeyEventsHookedElement.Owner.KeyDown -= new KeyEventHandler(this.ProcessOwnerKeyDown);
                this.ownerKeyEventsHookedElement.Owner.KeyPress -= new KeyPressEventHandler(this.ProcessOwnerKeyPress);
                this.ownerKeyEventsHookedElement.Owner.KeyUp -= new KeyEventHandler(this.ProcessOwnerKeyUp);

                this.ownerKeyEventsHookedElement = null;
            }
        }

        #endregion

        #region InitializeFrom

        /// <summary>
        /// Called when new editor instance is created and initialized with the values
        /// from another already existing editor instance.
        /// </summary>
        /// <param name="source">Instance of the <see cref="EmbeddableEditorBase"/> 
        /// derived class from whom to initialize the new instance.</param>
        protected virtual void InitializeFrom(EmbeddableEditorBase source)
        {
        }

        #endregion //InitializeFrom

        #endregion // Protected

        #region Private

        #region Events

        #region Private Events

        #region OnOwnerKeyDown

        /// <summary>
        /// Private handler attached to the owner's KeyDown; it forwards to the overridable
        /// OnOwnerKeyDown.
        /// </summary>
        private void ProcessOwnerKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnOwnerKeyDown(sender, e);
        }

        #endregion

        #region OnOwnerKeyPress

        /// <summary>
        /// Private handler attached to the owner's KeyPress; it forwards to OnOwnerKeyPress.
        /// </summary>
        private void ProcessOwnerKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.OnOwnerKeyPress(sender, e);
        }

        #endregion

        #region OnOwnerKeyUp

        /// <summary>
        /// Private handler attached to the owner's KeyUp; it forwards to OnOwnerKeyUp.
        /// </summary>
        private void ProcessOwnerKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnOwnerKeyUp(sender, e);
        }

        #endregion

        #endregion

        #region Public Events

        #region SelectionChanged	

        /// <summary>
        /// Delegate.Combine with a null first operand returns the new handler, so both branches
        /// build the same list. Removal is skipped when nothing is subscribed. Every event below
        /// follows this pattern.
        /// </summary>
        public event System.EventHandler SelectionChanged
        {
            add
            {
                if (this.selectedChangedDelegate == null)
                    this.selectedChangedDelegate = value;
                else
                    this.selectedChangedDelegate += value;
            }
            remove
            {
                if (this.selectedChangedDelegate != null)
                    this.selectedChangedDelegate -= value;
            }
        }

        #endregion

        #region ValueChanged	

        /// <summary>
        /// Raised through RaiseValueChangedEvent, which also marks the edit session as changed.
        /// </summary>
        public event System.EventHandler ValueChanged
        {
            add
            {
                if (this.valueChangedDelegate == null)
                    this.valueChangedDelegate = value;
                else
                    this.valueChangedDelegate += value;
            }
            remove
            {
                if (this.valueChangedDelegate != null)
                    this.valueChangedDelegate -= value;
            }
        }

        #endregion

        #region BeforeDropDown

        /// <summary>
        /// Raised by DropDown before DoDropDown. Setting Cancel stops the drop-down and makes
        /// DropDown return false.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler BeforeDropDown
        {
            add
            {
                if (this.beforeDropDownDelegate == null)
                    this.beforeDropDownDelegate = value;
                else
                    this.beforeDropDownDelegate += value;
            }
            remove
            {
                if (this.beforeDropDownDelegate != null)
                    this.beforeDropDownDelegate -= value;
            }
        }

        #endregion

        #region AfterDropDown

        /// <summary>
        /// Raised after DoDropDown has succeeded, with IsDroppedDown already true.
        /// </summary>
        public event System.EventHandler AfterDropDown
        {
            add
            {
                if (this.afterDropDownDelegate == null)
                    this.afterDropDownDelegate = value;
                else
                    this.afterDropDownDelegate += value;
            }
            remove
            {
                if (this.afterDropDownDelegate != null)
                    this.afterDropDownDelegate -= value;
            }
        }

        #endregion

        #region AfterCloseUp

        /// <summary>
        /// Raised by CloseUp after DoCloseUp, with IsDroppedDown already false.
        /// </summary>
        public event System.EventHandler AfterCloseUp
        {
            add
            {
                if (this.afterCloseUpDelegate == null)
                    this.afterCloseUpDelegate = value;
                else
                    this.afterCloseUpDelegate += value;
            }
            remove
            {
                if (this.afterCloseUpDelegate != null)
                    this.afterCloseUpDelegate -= value;
            }
        }

        #endregion

        #region BeforeEnterEditMode

        /// <summary>
        /// Raised by EnterEditMode with the edit state already set; setting Cancel rolls that state
        /// back.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler BeforeEnterEditMode
        {
            add
            {
                if (this.beforeEnterEditModeDelegate == null)
                    this.beforeEnterEditModeDelegate = value;
                else
                    this.beforeEnterEditModeDelegate += value;
            }
            remove
            {
                if (this.beforeEnterEditModeDelegate != null)
                    this.beforeEnterEditModeDelegate -= value;
            }
        }

        #endregion

        #region AfterEnterEditMode

        /// <summary>
        /// Raised last in a successful EnterEditMode, after the owner key events are hooked.
        /// </summary>
        public event System.EventHandler AfterEnterEditMode
        {
            add
            {
                if (this.afterEnterEditModeDelegate == null)
                    this.afterEnterEditModeDelegate = value;
                else
                    this.afterEnterEditModeDelegate += value;
            }
            remove
            {
                if (this.afterEnterEditModeDelegate != null)
                    this.afterEnterEditModeDelegate -= value;
            }
        }

        #endregion

        #region BeforeExitEditMode

        /// <summary>
        /// Its arguments carry applyChanges. Cancel keeps the editor in edit mode unless
        /// ExitEditMode was called with forceExit.
        /// </summary>
        public event BeforeExitEditModeEventHandler BeforeExitEditMode
        {
            add
            {
                if (this.beforeExitEditModeDelegate == null)
                    this.beforeExitEditModeDelegate = value;
                else
                    this.beforeExitEditModeDelegate += value;
            }
            remove
            {
                if (this.beforeExitEditModeDelegate != null)
                    this.beforeExitEditModeDelegate -= value;
            }
        }

        #endregion

        #region AfterExitEditMode

        /// <summary>
        /// Raised once IsInEditMode is already false and the owner key events are detached.
        /// </summary>
        public event System.EventHandler AfterExitEditMode
        {
            add
            {
                if (this.afterExitEditModeDelegate == null)
                    this.afterExitEditModeDelegate = value;
                else
                    this.afterExitEditModeDelegate += value;
            }
            remove
            {
                if (this.afterExitEditModeDelegate != null)
                    this.afterExitEditModeDelegate -= value;
            }
        }

        #endregion

        #region KeyDown

        /// <summary>
        /// Raised only through RaiseKeyDownEvent, not by the owner key hook.
        /// </summary>
        public event System.Windows.Forms.KeyEventHandler KeyDown
        {
            add
            {
                if (this.keyDownDelegate == null)
                    this.keyDownDelegate = value;
                else
                    this.keyDownDelegate += value;
            }
            remove
            {
                if (this.keyDownDelegate != null)
                    this.keyDownDelegate -= value;
            }
        }

        #endregion

        #region KeyPress

        /// <summary>
        /// Raised only through RaiseKeyPressEvent.
        /// </summary>
        public event System.Windows.Forms.KeyPressEventHandler KeyPress
        {
            add
            {
                if (this.keyPressDelegate == null)
                    this.keyPressDelegate = value;
                else
                    this.keyPressDelegate += value;
            }
            remove
            {
                if (this.keyPressDelegate != null)
                    this.keyPressDelegate -= value;
            }
        }

        #endregion

        #region KeyUp

        /// <summary>
        /// Raised only through RaiseKeyUpEvent.
        /// </summary>
        public event System.Windows.Forms.KeyEventHandler KeyUp
        {
            add
            {
                if (this.keyUpDelegate == null)
                    this.keyUpDelegate = value;
                else
                    this.keyUpDelegate += value;
            }
            remove
            {
                if (this.keyUpDelegate != null)
                    this.keyUpDelegate -= value;
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }

    #endregion
}
