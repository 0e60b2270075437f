/// <summary>
/// Champion 2 card: 25 cells, row by row (cell = row * 5 + column). Premios is indexed by the card's
/// prize id: 0 diagonal, 1 four corners, 2 two lines, 3 X or T, 4 three lines, 5 perimeter,
/// 6 four lines, 7 full card (also X plus perimeter); the card multiplies it by the bet.
/// </summary>
public static class Champion2Math
{
    public static readonly int[] Premios = { 5, 3, 10, 20, 50, 100, 250, 1000 };

    public static readonly int[] FullPattern = {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
    public static readonly int[] L1Pattern = { 0, 1, 2, 3, 4 };
    public static readonly int[] L2Pattern = { 5, 6, 7, 8, 9 };
    public static readonly int[] L3Pattern = { 10, 11, 12, 13, 14 };
    public static readonly int[] L4Pattern = { 15, 16, 17, 18, 19 };
    public static readonly int[] L5Pattern = { 20, 21, 22, 23, 24 };
    public static readonly int[] Diagonal1Pattern = { 0, 6, 12, 18, 24 };
    public static readonly int[] Diagonal2Pattern = { 4, 8, 12, 16, 20 };
    public static readonly int[] XPattern = { 0, 6, 12, 18, 24, 4, 8, 16, 20 };
    public static readonly int[] TPattern = { 0, 1, 2, 3, 4, 7, 12, 17, 22 };
    public static readonly int[] PerimetroPattern = { 0, 1, 2, 3, 4, 5, 9, 10, 14, 15, 19, 20, 21, 22, 23, 24 };
    public static readonly int[] FourCornersPattern = { 0, 4, 20, 24 };
}
