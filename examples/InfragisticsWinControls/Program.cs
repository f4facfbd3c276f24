// Example: places the Infragistics.Win controls on one form, with an owner of its own for the text editor.
// Usage: InfragisticsWinControls.exe [seconds] [menu]  (closes after the given seconds, 0 stays open; "menu" pops up the IG context menu)
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.WelviLia;

namespace InfragisticsWinControls
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            int seconds = args.Length > 0 ? int.Parse(args[0]) : 0;
            bool popupMenu = args.Length > 1 && args[1] == "menu";
            Form form = new Form { Text = "Infragistics.Win controls", ClientSize = new Size(660, 470) };

            CustomColorBox colorBox = new CustomColorBox { Location = new Point(10, 10), DisplayStyle = CustomColorBoxDisplayStyle.OfficeXP };
            TabbedColorPicker picker = new TabbedColorPicker { Location = new Point(175, 10) };
            ColorListBox colorList = new ColorListBox { Location = new Point(395, 10), Size = new Size(255, 224), ColorStyle = ColorStyle.SystemColors };
            colorBox.ColorChanged += (s, e) => Console.WriteLine("CustomColorBox colour: " + colorBox.Color.Name);
            picker.ColorChanged += (s, e) => Console.WriteLine("TabbedColorPicker colour: " + picker.Color.Name);

            IGPanel panel = new IGPanel { Location = new Point(10, 245), Size = new Size(300, 215), BorderStyle = BorderStyle.FixedSingle, AutoScroll = true };
            IGButton button = new IGButton { Text = "&Button", Location = new Point(10, 10), Width = 100 };
            IGCheckBox check = new IGCheckBox { Text = "&Check box", Location = new Point(10, 45), Width = 120 };
            IGRadioButton radio1 = new IGRadioButton { Text = "Radio &one", Location = new Point(10, 75), Width = 120, Checked = true };
            IGRadioButton radio2 = new IGRadioButton { Text = "Radio &two", Location = new Point(10, 100), Width = 120 };
            Label hint = new Label { Text = "Right-click for the IG context menu", Location = new Point(10, 135), Width = 280 };
            IGContextMenu menu = new IGContextMenu(new MenuItem[] { new IGMenuItem("Cut"), new IGMenuItem("Copy"), new IGMenuItem("-"), new IGMenuItem("Paste") });
            menu.Style = MenuStyle.OfficeXP;
            panel.ContextMenu = menu;
            button.Click += (s, e) => Console.WriteLine("IGButton clicked");
            panel.Controls.AddRange(new Control[] { button, check, radio1, radio2, hint });

            TextOwner owner = new TextOwner("Edit me");
            EditorHost editorHost = new EditorHost(owner) { Location = new Point(320, 250), Size = new Size(330, 24) };
            owner.Host = editorHost;

            form.Controls.AddRange(new Control[] { colorBox, picker, colorList, panel, editorHost });
            form.Shown += (s, e) =>
            {
                // Puts the text editor in edit mode, which shows its EmbeddableTextBox over the element.
                editorHost.Refresh();
                UIElement main = ((IUltraControlElement)editorHost).MainUIElement;
                EmbeddableUIElementBase element = main.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                bool editing = element != null && owner.Editor.EnterEditMode(element);
                Console.WriteLine("Editor in edit mode: " + editing + ", text box: \"" + owner.Editor.TextBox.Text + "\"");
                if (editing)
                {
                    // Mono's X11 driver draws the text box only once it is shown again in its new place.
                    owner.Editor.TextBox.Hide();
                    owner.Editor.TextBox.Show();
                }
                Console.WriteLine("Controls: " + string.Join(", ", Array.ConvertAll(new Control[] { colorBox, picker, colorList, panel, button, check, radio1, radio2, editorHost }, c => c.GetType().Name)));
                if (popupMenu)
                {
                    Timer popup = new Timer { Interval = 1000 };
                    popup.Tick += (s2, e2) => { popup.Stop(); menu.Show(panel, new Point(150, 100)); };
                    popup.Start();
                }
                if (seconds > 0)
                {
                    Timer timer = new Timer { Interval = seconds * 1000 };
                    timer.Tick += (s2, e2) => form.Close();
                    timer.Start();
                }
            };
            Application.Run(form);
        }

        /// <summary>A control that shows the owner's editor over its whole area.</summary>
        private sealed class EditorHost : UltraControlBase
        {
            private readonly HostElement element;

            public EditorHost(TextOwner owner) { this.element = new HostElement(this, owner); }

            protected override ControlUIElementBase ControlUIElement { get { return this.element; } }

            private sealed class HostElement : ControlUIElementBase
            {
                private readonly TextOwner owner;

                public HostElement(EditorHost host, TextOwner owner) : base(host, host) { this.owner = owner; }

                protected override void PositionChildElements()
                {
                    EmbeddableUIElementBase old = this.ChildElements.Count > 0 ? this.ChildElements[0] as EmbeddableUIElementBase : null;
                    this.ChildElements.Clear();
                    EmbeddableUIElementBase child = this.owner.Editor.GetEmbeddableElement(this, this.owner, null, true, true, true, false, old);
                    child.Rect = this.Rect;
                    this.ChildElements.Add(child);
                }
            }
        }

        /// <summary>The owner of the example's text editor: keeps the value and names the host control.</summary>
        private sealed class TextOwner : EmbeddableEditorOwnerBase
        {
            private object value;

            public TextOwner(object value)
            {
                this.value = value;
                this.Editor = new EditorWithText(this);
                this.Editor.ValueChanged += (s, e) => this.value = this.Editor.Value;
            }

            public EditorWithText Editor { get; private set; }

            public Control Host { get; set; }

            public override bool DesignMode { get { return false; } }

            public override object GetValue(object ownerContext) { return this.value; }

            public override EmbeddableEditorBase GetEditor(object ownerContext) { return this.Editor; }

            public override Control GetControl(object ownerContext) { return this.Host; }

            /// <summary>Text box colours; false lets the editor add its defaults for the rest.</summary>
            public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
                EmbeddableEditorArea area, bool hotTracking, string customArea)
            {
                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    appearance.BackColor = SystemColors.Window;
                if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    appearance.ForeColor = SystemColors.WindowText;
                requestedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor);
                return false;
            }
        }
    }
}
