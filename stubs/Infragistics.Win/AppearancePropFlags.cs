// Stand-in for the Infragistics.Win appearance property flags: one bit per appearance property, for requests and for what is set.
using System;

namespace Infragistics.Win
{
    [Flags]
    public enum AppearancePropFlags : long
    {
        NotSet = 0,
        None = 0,
        BackColor = 0x1L,
        ForeColor = 0x2L,
        BorderColor = 0x4L,
        ForeColorDisabled = 0x8L,
        BackColorDisabled = 0x10L,
        Image = 0x20L,
        ImageHAlign = 0x40L,
        ImageVAlign = 0x80L,
        BackColor2 = 0x100L,
        TextHAlign = 0x200L,
        TextVAlign = 0x400L,
        TextTrimming = 0x800L,
        BackGradientStyle = 0x1000L,
        AlphaLevel = 0x2000L,
        BorderAlpha = 0x4000L,
        BackColorAlpha = 0x8000L,
        ForegroundAlpha = 0x10000L,
        ImageAlpha = 0x20000L,
        ImageBackgroundAlpha = 0x40000L,
        ImageBackgroundStyle = 0x80000L,
        ImageBackgroundOrigin = 0x100000L,
        BackColorDisabled2 = 0x200000L,
        FontName = 0x400000L,
        FontSize = 0x800000L,
        FontBold = 0x1000000L,
        FontItalic = 0x2000000L,
        ImageBackground = 0x4000000L,
        BackHatchStyle = 0x8000000L,
        BackGradientAlignment = 0x10000000L,
        FontStrikeout = 0x20000000L,
        FontUnderline = 0x40000000L,
        ThemedElementAlpha = 0x80000000L,
        BorderColor3DBase = 0x100000000L,
        Cursor = 0x200000000L,
        Themed = 0x400000000L,
        BorderColorLeft = 0x800000000L,
        BorderColorTop = 0x1000000000L,
        BorderColorRight = 0x2000000000L,
        BorderColorBottom = 0x4000000000L,
        FontSizeInPoints = FontSize,
        FontSizeDelta = FontSize,
        BorderColor3D = BorderColor3DBase,
        FontData = FontName | FontSize | FontBold | FontItalic | FontStrikeout | FontUnderline,
        AllRender = BackColor | ForeColor | BorderColor | ForeColorDisabled | BackColorDisabled | Image | ImageHAlign | ImageVAlign
            | BackColor2 | TextHAlign | TextVAlign | TextTrimming | BackGradientStyle | AlphaLevel | BorderAlpha | BackColorAlpha
            | ForegroundAlpha | ImageAlpha | ImageBackgroundAlpha | ImageBackgroundStyle | ImageBackgroundOrigin | BackColorDisabled2
            | FontData | ImageBackground | BackHatchStyle | BackGradientAlignment | ThemedElementAlpha | BorderColor3DBase | Themed,
        AllRenderFlags = AllRender,
        AllRenderingFlags = AllRender,
        AllRenderingRaw = AllRender,
        AllRenderAndCursor = AllRender | Cursor,
    }
}
