/*
 * Exposes the appearance settings of the editor hosted in a layout item as a serializable property
 * in the Appearance category, and returns null when no editor is hosted.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

namespace ValroTix.Controls.Controls
{
    public class CustomLayoutControlWrapper : LayoutControlItemWrapper
    {
        /// <summary>
        /// Yields null both when the item hosts no control and when its control is not a BaseEdit,
        /// because the as cast then fails.
        /// </summary>
        protected BaseEdit Editor => Item.Control == null ? null : Item.Control as BaseEdit;
        
        public override BasePropertyGridObjectWrapper Clone()
        {
            return new CustomLayoutControlWrapper();
        }

        public CustomLayoutControlWrapper()
        {
        }

        [System.ComponentModel.Category("Appearance"),
DevExpress.Utils.Serializing.XtraSerializableProperty]
        public DevExpress.Utils.AppearanceObject ValueAppearance
        {
            get
            {
                if (Editor == null)
                    return null;

                // Only a hosted BaseEdit reaches this point, so Editor is not null
                // here.
                return (Editor.Properties as RepositoryItem).Appearance;
            }
        }
    }
}
