// Stand-in for the Infragistics.Win draw phases: the steps of drawing one element, each a flag a draw filter may ask for.
using System;

namespace Infragistics.Win
{
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawElement = 0x1,
        BeforeDrawBackColor = 0x2, AfterDrawBackColor = 0x4,
        BeforeDrawImageBackground = 0x8, AfterDrawImageBackground = 0x10,
        BeforeDrawBorders = 0x20, AfterDrawBorders = 0x40,
        BeforeDrawImage = 0x80, AfterDrawImage = 0x100,
        BeforeDrawForeground = 0x200, AfterDrawForeground = 0x400,
        BeforeDrawTheme = 0x800, AfterDrawTheme = 0x1000,
    }
}
