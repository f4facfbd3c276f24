// Stand-in for the Infragistics.Win check editor: an embeddable editor that shows and edits a value as a check box, a toggle button or a custom toggle.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class CheckEditor : EmbeddableEditorBase
    {
        private EditCheckStyle style = EditCheckStyle.Check;
        private bool threeState;
        private ContentAlignment checkAlign = ContentAlignment.MiddleLeft;
        private string text = string.Empty;
        private CheckState checkState = CheckState.Unchecked;

        /// <summary>Set by a click on the toggle button, so the check-state change that follows moves the editor on.</summary>
        internal bool buttonStateDirty;

        public CheckEditor() { }

        public CheckEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

        public EditCheckStyle Style
        {
            get { return this.style; }
            set { this.style = value; this.DirtyElement(); }
        }

        public bool ThreeState
        {
            get { return this.threeState; }
            set { this.threeState = value; }
        }

        public ContentAlignment CheckAlign
        {
            get { return this.checkAlign; }
            set { this.checkAlign = value; this.DirtyElement(); }
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value ?? string.Empty; this.DirtyElement(); }
        }

        /// <summary>The state being edited.</summary>
        public CheckState CheckState
        {
            get { return this.checkState; }
            set
            {
                if (this.checkState == value)
                    return;
                this.checkState = value;
                this.RaiseValueChangedEvent();
                this.DirtyElement();
            }
        }

        /// <summary>Unchecked goes to checked, checked to indeterminate when three-state (else unchecked), indeterminate to unchecked.</summary>
        public void SetNextState()
        {
            this.buttonStateDirty = false;
            switch (this.checkState)
            {
                case CheckState.Unchecked: this.CheckState = CheckState.Checked; break;
                case CheckState.Checked: this.CheckState = this.threeState ? CheckState.Indeterminate : CheckState.Unchecked; break;
                default: this.CheckState = CheckState.Unchecked; break;
            }
        }

        /// <summary>The editor keeps no appearance of its own; its element's owner supplies it.</summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking) { }

        private void DirtyElement()
        {
            if (this.ElementBeingEdited != null)
                this.ElementBeingEdited.DirtyChildElements(true);
        }

        public override bool CanEditType(Type type)
        {
            return type == typeof(bool) || type == typeof(CheckState) || type == typeof(bool?) || type == typeof(string) || type == typeof(object);
        }

        public override bool CanRenderType(Type type) { return this.CanEditType(type); }

        public override bool CanFocus { get { return true; } }

        public override bool Focused
        {
            get
            {
                Control control = this.ElementBeingEdited != null ? this.ElementBeingEdited.Control : null;
                return control != null && control.Focused;
            }
        }

        public override bool Focus()
        {
            Control control = this.ElementBeingEdited != null ? this.ElementBeingEdited.Control : null;
            return control != null && control.Focus();
        }

        public override bool IsValid { get { return true; } }

        /// <summary>True for checked, false for unchecked, DBNull for indeterminate.</summary>
        public override object Value
        {
            get
            {
                if (this.checkState == CheckState.Indeterminate)
                    return DBNull.Value;
                return this.checkState == CheckState.Checked;
            }
            set { this.CheckState = ToCheckState(value); }
        }

        public override string CurrentEditText { get { return this.checkState.ToString(); } }

        internal static CheckState ToCheckState(object value)
        {
            if (value == null || value is DBNull)
                return CheckState.Indeterminate;
            if (value is CheckState)
                return (CheckState)value;
            if (value is bool)
                return (bool)value ? CheckState.Checked : CheckState.Unchecked;
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
            if (converter.CanConvertTo(typeof(bool)))
                return (bool)converter.ConvertTo(value, typeof(bool)) ? CheckState.Checked : CheckState.Unchecked;
            return CheckState.Indeterminate;
        }

        public override Type GetEmbeddableElementType() { return typeof(EmbeddableCheckUIElement); }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            if (previousElement is EmbeddableCheckUIElement && (previousElement == this.ElementBeingEdited || previousElement.Parent == parentElement))
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            return new EmbeddableCheckUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        /// <summary>The check box and the text, in the owner's font.</summary>
        public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders)
        {
            Size size = new Size(13, 13);
            if (!valueOnly && this.text.Length > 0)
            {
                Size textSize = TextRenderer.MeasureText(this.text, Control.DefaultFont);
                size = new Size(size.Width + 2 + textSize.Width, Math.Max(size.Height, textSize.Height));
            }
            return size;
        }

        public override bool IsInputKey(Keys keyData) { return keyData == Keys.Space; }

        protected override void OnAfterEnterEditMode()
        {
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            this.checkState = ToCheckState(element.Owner.GetValue(element.OwnerContext));
            base.OnAfterEnterEditMode();
        }
    }

    public enum EditCheckStyle { Check, Button, Custom }
}
