// Stand-in for the Infragistics.Win editor renderer control: a control that shows an embeddable editor's element for an owner and context (a tooltip shows a value this way).
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class EmbeddableEditorRendererControl : UltraControlBase
    {
        private RendererUIElement element;
        private EmbeddableEditorBase editor;
        private EmbeddableEditorOwnerBase owner;
        private object ownerContext;

        public void Initialize(EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            this.editor = editor;
            this.owner = owner;
            this.ownerContext = ownerContext;
            this.ControlUIElement.DirtyChildElements();
        }

        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.element == null)
                    this.element = new RendererUIElement(this);
                return this.element;
            }
        }

        /// <summary>Holds the editor's element over the whole control.</summary>
        private class RendererUIElement : ControlUIElementBase
        {
            private readonly EmbeddableEditorRendererControl control;

            public RendererUIElement(EmbeddableEditorRendererControl control) : base(control, control) { this.control = control; }

            protected override void PositionChildElements()
            {
                ArrayList old = new ArrayList(this.ChildElements);
                this.ChildElements.Clear();
                if (this.control.editor == null || this.control.owner == null)
                    return;
                EmbeddableUIElementBase previous = old.Count > 0 ? old[0] as EmbeddableUIElementBase : null;
                EmbeddableUIElementBase child = this.control.editor.GetEmbeddableElement(this, this.control.owner, this.control.ownerContext,
                    false, false, true, true, previous);
                child.Rect = this.RectInsideBorders;
                this.ChildElements.Add(child);
            }
        }
    }
}
