// Stand-in for the Infragistics.Win appearance enums: how a resolved appearance fills, aligns and blends.
using System;

namespace Infragistics.Win
{
    public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent, Intermediate }

    public enum AlphaBlendMode { Optimized, Standard, Disabled }

    /// <summary>Default and None, then each System.Drawing.Drawing2D.HatchStyle two above its value.</summary>
    public enum BackHatchStyle
    {
        Default, None,
        Horizontal = 2,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal,
        Cross,
        DiagonalCross,
        Percent05,
        Percent10,
        Percent20,
        Percent25,
        Percent30,
        Percent40,
        Percent50,
        Percent60,
        Percent70,
        Percent75,
        Percent80,
        Percent90,
        LightDownwardDiagonal,
        LightUpwardDiagonal,
        DarkDownwardDiagonal,
        DarkUpwardDiagonal,
        WideDownwardDiagonal,
        WideUpwardDiagonal,
        LightVertical,
        LightHorizontal,
        NarrowVertical,
        NarrowHorizontal,
        DarkVertical,
        DarkHorizontal,
        DashedDownwardDiagonal,
        DashedUpwardDiagonal,
        DashedHorizontal,
        DashedVertical,
        SmallConfetti,
        LargeConfetti,
        ZigZag,
        Wave,
        DiagonalBrick,
        HorizontalBrick,
        Weave,
        Plaid,
        Divot,
        DottedGrid,
        DottedDiamond,
        Shingle,
        Trellis,
        Sphere,
        SmallGrid,
        SmallCheckerBoard,
        LargeCheckerBoard,
        OutlinedDiamond,
        SolidDiamond
    }

    public enum GradientAlignment { Default, Element, Client, Container, Form }

    public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, VerticalBump, HorizontalBump }

    public enum HAlign { Default, Left, Center, Right, Stretch }

    public enum ImageBackgroundOrigin { Element, Client, Container, Form, Relative }

    public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled }

    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath, Inherit }

    public enum DefaultableBoolean { Default, True, False }

    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Double, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded3, Sunken, SunkenSoft, Picture, ThemedControl }

    public enum ScaleImage { Never, OnlyWhenNeeded, Always }

    public enum TextPlacement { Default, LeftOfImage, RightOfImage, AboveImage, BelowImage }
}
