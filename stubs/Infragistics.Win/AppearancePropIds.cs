// Stand-in for the Infragistics.Win appearance property ids: the id a property change notification carries.
using System;

namespace Infragistics.Win
{
    public enum AppearancePropIds
    {
        Appearance, BackColor, BackColor2, BackColorDisabled, BackColorDisabled2, BackColorAlpha, BackGradientStyle, BackGradientAlignment,
        BackHatchStyle, AlphaLevel, BorderAlpha, BorderColor, BorderColor3DBase, BorderStyle, BorderWidth, Cursor,
        FontData, FontName, FontSize, FontSizeInPoints, FontSizeDelta, FontSizeDelta2, FontBold, FontUnderline,
        ForeColor, ForeColorDisabled, ForegroundAlpha, Image, ImageAlpha, ImageBackground, ImageBackgroundAlpha, ImageBackgroundOrigin,
        ImageBackgroundStyle, ImageHAlign, ImageVAlign, TextHAlign, TextTrimming, TextVAlign, ThemedElementAlpha
    }
}
