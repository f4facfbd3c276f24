// Stand-in for the Infragistics.Win control and editor enums: button, drop-down, spin and display styles.
using System;

namespace Infragistics.Win
{
    public enum ButtonAlignment { Left, Right }

    public enum ButtonDisplayStyle { Always, OnMouseEnter, Never }

    public enum ColorStyle { WebColors, SystemColors }

    [Flags]
    public enum Corners { None = 0, TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8, All = 15 }

    public enum CustomColorBoxDisplayStyle { Office2000, OfficeXP, VisualStudio }

    public enum DropDownListAlignment { Left, Center, Right, AutoDropDown, LeftWithAutoDropDown, RightWithAutoDropDown }

    public enum DropDownPosition { BelowExclusionRect, LeftOfExclusionRect, RightOfExclusionRect }

    public enum DropDownStyle { DropDown, DropDownList }

    public enum EmbeddableElementDisplayStyle { Default, Standard, Office2000, OfficeXP, Office2003, Classic }

    public enum IndicatorAlignment { Near, Center, Far }

    public enum MouseMessageType { Down, Move, Up }

    public enum SpinButtonDisplayStyle { None, OnLeft, OnRight }

    [Flags]
    public enum SpinButtonTypes { NextOrPreviousItem = 1, NextOrPreviousPage = 2, FirstOrLast = 4 }

    public enum ToolTipBorderStyle { None, FixedSingle, Solid, Raised }

    /// <summary>The modifier keys a key mapping requires or disallows.</summary>
    [Flags]
    public enum SpecialKeys { None = 0, Shift = 1, Ctrl = 2, Alt = 4, ShiftCtrl = 3, All = 7 }

    /// <summary>The areas of an embeddable editor an owner resolves an appearance for.</summary>
    public enum EmbeddableEditorArea { Default, Editor, Text, Value, Button, Buttons, DropDown, DropDownButton, SpinButton, MaskLiterals, Prompt, EditorAdjacent, Custom }
}
