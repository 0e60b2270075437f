using System.Collections.Generic;

/// <summary>
/// Ball draw of the 90-ball games with 15-cell cards (Plus3 table, Plus3Math patterns): 30 balls,
/// then extra balls. Level 1 holds the small prizes (lines, V, cross, triangles), level 2 the big
/// ones; the full card is the bingo / accumulated prize.
/// </summary>
public class Turbo90RaffleManager : RaffleManager
{
    public const string LINHA_TOPO = "LinhaTopo";
    public const string LINHA_MEIO = "LinhaMeio";
    public const string LINHA_BAIXO = "LinhaBaixo";

    protected override void Configure()
    {
        StartNumbersAmount = ACCUMULATED_NUMBERS_AMOUNT;
        ExtraNumbersAmount = 10;
        BuildDefaultBidLevels(40);
        BuildDefaultLuckModes();

        List<Level> levels = BuildAndAddLevels(2);
        bingoPrize = AddPrizes(levels[0], levels[1]);
        BingoReward = bingoPrize.Reward;

        // The big prizes are the ones whose near miss sells an extra ball.
        foreach (var prize in levels[1].Prizes)
        {
            AddExtraOpenerPrize(prize);
        }
    }

    /// <summary>The card's prizes, the small ones in level 1 and the big ones in level 2; returns the full card.</summary>
    protected virtual Prize AddPrizes(Level l1, Level l2)
    {
        l1.AddPrize(NewPrize(LINHA_TOPO, Plus3Math.L1Pattern, Plus3Math.IdLinha));
        l1.AddPrize(NewPrize(LINHA_MEIO, Plus3Math.L2Pattern, Plus3Math.IdLinha));
        l1.AddPrize(NewPrize(LINHA_BAIXO, Plus3Math.L3Pattern, Plus3Math.IdLinha));
        l1.AddPrize(NewPrize("V", Plus3Math.VPattern, Plus3Math.IdV));
        l1.AddPrize(NewPrize("V2", Plus3Math.V2Pattern, Plus3Math.IdV));
        l1.AddPrize(NewPrize("Cruz", Plus3Math.CruzPattern, Plus3Math.IdCruz));
        l1.AddPrize(NewPrize("Triangulo", Plus3Math.TrianguloPattern, Plus3Math.IdTriangulo));
        l1.AddPrize(NewPrize("Triangulo2", Plus3Math.Triangulo2Pattern, Plus3Math.IdTriangulo));

        l2.AddPrize(NewPrize("DuploV", Plus3Math.Juntar(Plus3Math.VPattern, Plus3Math.V2Pattern), Plus3Math.IdDuploV));
        l2.AddPrize(NewPrize("Quadrado", Plus3Math.QuadradoPattern, Plus3Math.IdQuadrado));
        l2.AddPrize(NewPrize("M", Plus3Math.MPattern, Plus3Math.IdLetra));
        l2.AddPrize(NewPrize("W", Plus3Math.WPattern, Plus3Math.IdLetra));
        l2.AddPrize(NewPrize("DuplaTopoMeio", Plus3Math.Juntar(Plus3Math.L1Pattern, Plus3Math.L2Pattern), Plus3Math.IdDupla));
        l2.AddPrize(NewPrize("DuplaTopoBaixo", Plus3Math.Juntar(Plus3Math.L1Pattern, Plus3Math.L3Pattern), Plus3Math.IdDupla));
        l2.AddPrize(NewPrize("DuplaMeioBaixo", Plus3Math.Juntar(Plus3Math.L2Pattern, Plus3Math.L3Pattern), Plus3Math.IdDupla));
        l2.AddPrize(NewPrize("MW", Plus3Math.MWPattern, Plus3Math.IdMW));
        l2.AddPrize(NewPrize("DuploTriangulo", Plus3Math.DuploTrianguloPattern, Plus3Math.IdDuploTriangulo));
        l2.AddPrize(NewPrize("Perimetro", Plus3Math.PerimetroPattern, Plus3Math.IdPerimetro));
        return NewPrize("Bingo", Plus3Math.FullPattern, Plus3Math.IdCheia);
    }

    /// <summary>The card's prize table, by prize id.</summary>
    protected virtual int[] Premios
    {
        get { return Plus3Math.Premios; }
    }

    protected Prize NewPrize(string name, int[] pattern, int premioId)
    {
        return new Prize { Name = name, Pattern = pattern, Reward = Premios[premioId] };
    }
}
