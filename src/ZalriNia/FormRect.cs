namespace ZalriNia;

/// <summary>
/// A rectangle on a Configure page, by its edges: a static group's box (STATICGROUPTYPE.m_oBox),
/// or the page's placement cursor (FormConfigure.m_oCurrentLocation).
/// </summary>
public struct FormRect
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;

    public FormRect(int f_nLeft, int f_nTop, int f_nRight, int f_nBottom)
    {
        Left = f_nLeft;
        Top = f_nTop;
        Right = f_nRight;
        Bottom = f_nBottom;
    }
}
