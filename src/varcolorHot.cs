/// <summary>
/// Hot Bingo flags shared by the blinking labels (SuperLinha, HotpiscaDupla).
/// </summary>
public static class varcolorHot
{
    public static bool piscasuperlinha;
    public static bool piscadupla;
}
