using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.WelviLia;
using Xunit;

public class ControlTests
{
    /// <summary>Owner of one value for an editor, with an optional mask.</summary>
    private sealed class Owner : EmbeddableEditorOwnerBase
    {
        public object Value;
        public string Mask;
        public EmbeddableEditorBase Editor;
        public Control Host;

        public override bool DesignMode { get { return false; } }
        public override object GetValue(object ownerContext) { return this.Value; }
        public override EmbeddableEditorBase GetEditor(object ownerContext) { return this.Editor; }
        public override Control GetControl(object ownerContext) { return this.Host; }

        public override bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
        {
            mask = this.Mask;
            dataMode = MaskMode.Raw;
            displayMode = MaskMode.IncludeLiterals;
            clipMode = MaskMode.IncludeLiterals;
            return this.Mask != null;
        }
    }

    private sealed class ClickableColorBox : CustomColorBox
    {
        public void Click(Point point)
        {
            this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
            this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
        }

        public void Press(Keys key) { this.OnKeyDown(new KeyEventArgs(key)); }
    }

    [Fact]
    public void ClickOnAColourBucketChoosesItsColour()
    {
        using (Form form = new Form())
        {
            ClickableColorBox box = new ClickableColorBox { DisplayStyle = CustomColorBoxDisplayStyle.OfficeXP };
            form.Controls.Add(box);
            form.CreateControl();
            UIElement main = ((IUltraControlElement)box).MainUIElement;
            main.Rect = box.ClientRectangle;
            main.VerifyChildElements(true);
            string chosen = null;
            box.ColorChanged += (s, e) => chosen = box.Color.Name;

            // The first bucket of the Office XP palette, under the Automatic button, is black.
            box.Click(new Point(10, 32));

            Assert.Equal("Black", chosen);

            // Laid out again, the arrow keys still move the focus: Right goes to the second bucket, a dark brown.
            main.DirtyChildElements();
            main.VerifyChildElements(true);
            box.Press(Keys.Right);

            Assert.Equal(Color.FromArgb(153, 51, 0).ToArgb(), box.Color.ToArgb());
        }
    }

    [Fact]
    public void TabbedColorPickerTakesTheColourChosenOnItsWebTab()
    {
        using (TabbedColorPicker picker = new TabbedColorPicker())
        {
            TabControl tabs = (TabControl)picker.Controls[0];
            ColorListBox webColors = (ColorListBox)tabs.TabPages[1].Controls[0];

            webColors.Color = Color.Red;
            Assert.Equal(Color.Red, picker.Color);

            // An unnamed colour matches no entry, so the selection and the picker's colour stay.
            webColors.Color = Color.FromArgb(1, 2, 3);
            Assert.Equal(Color.Red, picker.Color);
        }
    }

    [Fact]
    public void ValueListTranslatesBetweenDataValuesAndDisplayTexts()
    {
        ValueList list = new ValueList();
        list.ValueListItems.Add(1, "One");
        list.ValueListItems.Add(2, "Two");
        IValueList values = list;
        int index = -1;

        Assert.Equal(2, values.ItemCount);
        Assert.Equal("Two", values.GetText(2, ref index));
        Assert.Equal(1, index);
        index = -1;
        Assert.Equal(1, values.GetValue("One", ref index));
    }

    [Fact]
    public void MaskedEditorShowsAValueThroughTheOwnersMask()
    {
        Owner owner = new Owner { Value = "5551234", Mask = "###-####" };
        EditorWithMask editor = new EditorWithMask(owner);
        owner.Editor = editor;

        Assert.Equal("555-1234", editor.DataValueToText(owner.Value, owner, null));
    }

    // Shows the owner's editor in a renderer control on the form and puts it into edit mode there.
    private static void EnterEditModeInAHost(Form form, Owner owner, EmbeddableEditorBase editor)
    {
        owner.Editor = editor;
        EmbeddableEditorRendererControl host = new EmbeddableEditorRendererControl { Size = new Size(180, 22) };
        owner.Host = host;
        host.Initialize(editor, owner, null);
        form.Controls.Add(host);
        form.Show();
        host.Refresh();
        EmbeddableUIElementBase element = (EmbeddableUIElementBase)((IUltraControlElement)host).MainUIElement.GetDescendant(typeof(EmbeddableUIElementBase));
        Assert.True(editor.EnterEditMode(element));
    }

    [Fact]
    public void TextTypedIntoTheEmbeddableTextBoxBecomesTheEditorsValue()
    {
        using (Form form = new Form { ClientSize = new Size(200, 40) })
        {
            Owner owner = new Owner { Value = "Old" };
            EditorWithText editor = new EditorWithText(owner);
            EnterEditModeInAHost(form, owner, editor);

            Assert.Equal("Old", editor.TextBox.Text);
            editor.TextBox.Text = "New";

            Assert.Equal("New", editor.Value);
            form.Close();
        }
    }

    [Fact]
    public void IGContextMenuDrawsInTheStandardStyleUntilItsHookIsInstalled()
    {
        using (IGContextMenu menu = new IGContextMenu(new MenuItem[] { new IGMenuItem("Copy") }) { Style = MenuStyle.OfficeXP })
            Assert.Equal(MenuStyle.Standard, menu.StyleResolved);
    }

    private sealed class AccessKeyButton : IGButton
    {
        public bool Mnemonic(char c) { return this.ProcessMnemonic(c); }
    }

    [Fact]
    public void ADisabledIGButtonIgnoresItsAccessKey()
    {
        using (Form form = new Form())
        {
            AccessKeyButton button = new AccessKeyButton { Text = "&Go", Enabled = false };
            form.Controls.Add(button);
            form.CreateControl();
            bool clicked = false;
            button.Click += (s, e) => clicked = true;

            Assert.False(button.Mnemonic('g'));
            Assert.False(clicked);
        }
    }

    [Fact]
    public void ASecondColourBoxKeepsTheCustomColoursChosenInTheFirst()
    {
        using (CustomColorBox first = new CustomColorBox())
        {
            first.CustomColors[0].Color = Color.Red;

            using (new CustomColorBox())
                Assert.Equal(Color.Red, first.CustomColors[0].Color);
        }
    }

    [Fact]
    public void AColourNameSetAsTheColourPickersValueInEditModeIsKept()
    {
        using (Form form = new Form { ClientSize = new Size(200, 40) })
        {
            Owner owner = new Owner { Value = Color.Blue };
            ColorPickerEditor editor = new ColorPickerEditor(owner);
            EnterEditModeInAHost(form, owner, editor);

            editor.Value = "Red";

            Assert.Equal(Color.Red.ToArgb(), editor.Color.ToArgb());
            form.Close();
        }
    }

    private sealed class Row : ISelectableItem
    {
        public bool IsSelected { get; set; }
        public bool IsSelectable { get { return true; } }
        public bool IsTabStop { get { return true; } }
        public bool IsDraggable { get { return true; } }
    }

    /// <summary>Selection owner that keeps the selected rows.</summary>
    private sealed class Rows : ISelectionManager
    {
        public readonly List<Row> All = new List<Row>();
        public readonly Control Host = new Control();

        public bool SelectItem(ISelectableItem item, bool clearExistingSelection)
        {
            if (clearExistingSelection)
                foreach (Row row in this.All)
                    row.IsSelected = false;
            ((Row)item).IsSelected = true;
            return false;
        }

        public void UnselectItem(ISelectableItem item, bool clearExistingSelection) { ((Row)item).IsSelected = false; }
        public ISelectionStrategy GetSelectionStrategy(ISelectableItem item) { return null; }
        public Control GetControl() { return this.Host; }
        public bool ActivateItem(ISelectableItem item) { return false; }
        public bool SelectRange(ISelectableItem item, bool clearExistingSelection) { return false; }
        public void UnselectRange(ISelectableItem item, bool clearExistingSelection) { }
        public ISelectableItem GetPivotItem(ISelectableItem item) { return item; }
        public void SetPivotItem(ISelectableItem item, bool isRangeSelect) { }
        public void SetInitialSelection(ISelectableItem item) { }
        public void ClearInitialSelection() { }
        public bool IsItemSelectableWithCurrentSelection(ISelectableItem item) { return true; }
        public bool IsMaxSelectedItemsExceeded(ISelectableItem item) { return false; }
        public ISelectableItem ItemNearestPoint(Point point, ISelectableItem lastItem) { return null; }
        public void TranslateItem(ref ISelectableItem item) { }
        public void EnterSnakingMode(ISelectableItem item) { }
        public bool OnDragStart(ISelectableItem item, Point mousePosition) { return false; }
        public void OnDragMove(ref MouseMessageInfo msgInfo) { }
        public void OnDragEnd(bool cancelled) { }
        public void OnMouseUp(ref MouseMessageInfo msgInfo) { }
        public bool DoesDragNeedScrollHorizontal(Point mousePosition, ref int timerInterval) { return false; }
        public bool DoesDragNeedScrollVertical(Point mousePosition, ref int timerInterval) { return false; }
        public void DoDragScrollHorizontal(int timerInterval) { }
        public void DoDragScrollVertical(int timerInterval) { }
    }

    [Fact]
    public void AClickOnOneOfSeveralSelectedRowsSelectsOnlyThatRow()
    {
        Rows rows = new Rows();
        Row first = new Row { IsSelected = true };
        Row second = new Row { IsSelected = true };
        rows.All.Add(first);
        rows.All.Add(second);
        SelectionStrategyExtended strategy = new SelectionStrategyExtended(rows);

        MouseMessageInfo down = new MouseMessageInfo(MouseButtons.Left, MouseMessageType.Down, 5, 5);
        MouseMessageInfo up = new MouseMessageInfo(MouseButtons.Left, MouseMessageType.Up, 5, 5);
        strategy.OnMouseMessage(first, ref down);
        strategy.OnMouseMessage(first, ref up);

        Assert.True(first.IsSelected);
        Assert.False(second.IsSelected);
    }

    private sealed class PressableText : TextUIElement
    {
        public PressableText(UIElement parent) : base(parent, "Text") { }

        public UIElement Press(MouseButtons button)
        {
            UIElement capture = null;
            this.OnMouseDown(new MouseEventArgs(button, 1, 1, 1, 0), false, ref capture);
            return capture;
        }
    }

    [Fact]
    public void ALeftPressOnAClickableTextFocusesItsControlAndCapturesTheMouse()
    {
        using (Form form = new Form())
        {
            Button other = new Button();
            ClickableColorBox box = new ClickableColorBox { Top = 40 };
            form.Controls.Add(other);
            form.Controls.Add(box);
            form.Show();
            other.Focus();
            PressableText text = new PressableText(((IUltraControlElement)box).MainUIElement);
            text.ElementClick += (s, e) => { };

            Assert.Same(text, text.Press(MouseButtons.Left));
            Assert.True(box.Focused);
            form.Close();
        }
    }

    [Fact]
    public void TilingABackgroundLeavesTheCallersImageAttributesUsable()
    {
        using (Control control = new Control { Size = new Size(40, 40) })
        using (Bitmap target = new Bitmap(40, 40))
        using (Bitmap tile = new Bitmap(8, 8))
        using (Graphics g = Graphics.FromImage(target))
        {
            ImageAttributes attributes = new ImageAttributes();
            AppearanceData data = new AppearanceData { ImageBackground = tile, ImageBackgroundStyle = ImageBackgroundStyle.Tiled };
            DrawUtility.DrawImageBackground(g, ref data, AlphaBlendMode.Standard, control.ClientRectangle, control, control.ClientRectangle, attributes);

            attributes.SetGamma(0.5f);
            g.DrawImage(tile, new Rectangle(0, 0, 8, 8), 0, 0, 8, 8, GraphicsUnit.Pixel, attributes);
            attributes.Dispose();
        }
    }

    [Fact]
    public void ValueListFindsAnItemByTheStartOfItsText()
    {
        ValueList list = new ValueList();
        list.ValueListItems.Add(1, "One");
        list.ValueListItems.Add(2, "Two");

        Assert.Equal(1, list.FindString("tw"));
    }

    [Fact]
    public void AnOptionSetWithoutAValueListIsLaidOut()
    {
        using (Form form = new Form { ClientSize = new Size(200, 60) })
        {
            Owner owner = new Owner { Value = 1 };
            OptionSetEditor editor = new OptionSetEditor(owner);
            owner.Editor = editor;
            EmbeddableEditorRendererControl host = new EmbeddableEditorRendererControl { Size = new Size(180, 40) };
            owner.Host = host;
            host.Initialize(editor, owner, null);
            form.Controls.Add(host);
            form.Show();
            host.Refresh();
            UIElement element = ((IUltraControlElement)host).MainUIElement.GetDescendant(typeof(OptionSetEmbeddableUIElement));

            element.DirtyChildElements(false);
            element.VerifyChildElements(false);

            Assert.Empty(element.ChildElements);
            form.Close();
        }
    }
}
