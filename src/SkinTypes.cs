using System;

namespace CalneZa
{
    /// <summary>
    /// Parts that Painter cuts from the skin image.
    /// </summary>
    internal enum SkinPartKind
    {
        spShadow,
        spCloseButtonLigh,
        spCloseButtonDark
    }

    /// <summary>
    /// Colours that Painter takes from the current palette.
    /// </summary>
    internal enum SkinColor
    {
        clBackground,
        clWindowBorder,
        clListItemSelect,
        clListBackGround,
        clHeaderColor
    }

    internal enum ControlState
    {
        isUp
    }

    [Flags]
    public enum BorderSide
    {
        bsNone = 0,
        bsLeft = 1,
        bsTop = 2,
        bsRight = 4,
        bsBottom = 8,
        bsAll = bsLeft | bsTop | bsRight | bsBottom
    }
}
