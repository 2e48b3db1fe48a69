namespace Mirelix
{
    public enum JackPotType { None, Mini, Maxi, Mega }

    // Where MoveAnim moves a window to.
    public enum Position { AsIs }

    // How ScaleAnim scales a window.
    public enum ScaleType { CenterXY }
}
