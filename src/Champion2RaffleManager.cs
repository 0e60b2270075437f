using System.Collections.Generic;

/// <summary>
/// Ball draw of Champion 2 (75 balls, 25-cell card): the Turbo 90 draw over the card's own patterns and prizes
/// (Champion2Math, by the card's prize id). Level 1 holds the prizes whose near miss sells nothing (diagonals, four
/// corners, two lines, X, T), level 2 those whose near miss sells an extra ball (three and four lines, perimeter, X
/// plus perimeter); the full card is the bingo / accumulated prize.
/// </summary>
public class Champion2RaffleManager : Turbo90RaffleManager
{
    static readonly int[][] Linhas = { Champion2Math.L1Pattern, Champion2Math.L2Pattern, Champion2Math.L3Pattern,
        Champion2Math.L4Pattern, Champion2Math.L5Pattern };

    protected override int[] Premios
    {
        get { return Champion2Math.Premios; }
    }

    protected override Prize AddPrizes(Level l1, Level l2)
    {
        l1.AddPrize(NewPrize("Diagonal1", Champion2Math.Diagonal1Pattern, 0));
        l1.AddPrize(NewPrize("Diagonal2", Champion2Math.Diagonal2Pattern, 0));
        l1.AddPrize(NewPrize("Cantos", Champion2Math.FourCornersPattern, 1));
        l1.AddPrize(NewPrize("X", Champion2Math.XPattern, 3));
        l1.AddPrize(NewPrize("T", Champion2Math.TPattern, 3));

        // Every set of two, three or four of the five lines (prize ids 2, 4, 6); bit i of m is line i + 1.
        for (int m = 1; m < 31; m++)
        {
            var casas = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                if ((m >> i & 1) == 1) casas.AddRange(Linhas[i]);
            }
            int n = casas.Count / 5;
            if (n >= 2) (n == 2 ? l1 : l2).AddPrize(NewPrize("Linhas" + m, casas.ToArray(), 2 * n - 2));
        }

        l2.AddPrize(NewPrize("Perimetro", Champion2Math.PerimetroPattern, 5));
        l2.AddPrize(NewPrize("XPerimetro", Plus3Math.Juntar(Champion2Math.XPattern, Champion2Math.PerimetroPattern), 7));
        return NewPrize("Bingo", Champion2Math.FullPattern, 7);
    }
}
