/// <summary>
/// Tabelas do SlotSeven lidas por SlotSevenEngine: pesos dos ícones 0..9 (0 = sete do acumulado,
/// 9 = Bonus), as 20 linhas, a tabela de pagamento e os prêmios da cartela do bingo independente.
/// </summary>
public static class SlotSevenConf
{
    /// <summary>Peso do sorteio de cada ícone nas rolagens.</summary>
    public static int[] IconFrequence = { 1, 2, 3, 4, 5, 6, 8, 10, 12, 4 };

    public static int IconFrequenceSum()
    {
        int soma = 0;
        for (int i = 0; i < IconFrequence.Length; i++)
            if (IconFrequence[i] > 0) soma += IconFrequence[i];
        return soma;
    }

    /// <summary>Line[l, r] = linha 0..2 (0 em cima) da rolagem r na linha de pagamento l.</summary>
    public static readonly int[,] Line =
    {
        { 1, 1, 1, 1, 1 }, { 0, 0, 0, 0, 0 }, { 2, 2, 2, 2, 2 }, { 0, 1, 2, 1, 0 }, { 2, 1, 0, 1, 2 },
        { 0, 0, 1, 2, 2 }, { 2, 2, 1, 0, 0 }, { 1, 0, 0, 0, 1 }, { 1, 2, 2, 2, 1 }, { 1, 0, 1, 0, 1 },
        { 1, 2, 1, 2, 1 }, { 0, 1, 0, 1, 0 }, { 2, 1, 2, 1, 2 }, { 1, 1, 0, 1, 1 }, { 1, 1, 2, 1, 1 },
        { 0, 1, 1, 1, 0 }, { 2, 1, 1, 1, 2 }, { 0, 2, 0, 2, 0 }, { 2, 0, 2, 0, 2 }, { 0, 2, 2, 2, 0 },
    };

    /// <summary>Retorno das linhas perto de 82% (mais uns 8% do bingo). Fator por aposta de linha: [ícone, quantidade 3..5 - 3]. O Bonus (9) não paga em linha.</summary>
    static readonly int[,] Premio =
    {
        { 500, 2000, 10000 }, { 250, 1000, 4000 }, { 150, 500, 2000 }, { 100, 300, 1000 }, { 80, 200, 600 },
        { 50, 150, 400 }, { 30, 100, 300 }, { 20, 60, 200 }, { 15, 40, 120 }, { 0, 0, 0 },
    };

    public static int PremioDe(int icone, int qtd)
    {
        if (icone < 0 || icone >= Premio.GetLength(0) || qtd < 3) return 0;
        return Premio[icone, (qtd > 5 ? 5 : qtd) - 3];
    }

    /// <summary>
    /// Cartela de 15 casas em 3 fileiras de 5 (casa = fileira * 5 + coluna): [i, 0] máscara, [i, 1] fator por aposta;
    /// as três fileiras, os quatro cantos e a cartela cheia.
    /// </summary>
    public static readonly int[,] BingoPrize =
    {
        { 0x001F, 1 }, { 0x03E0, 1 }, { 0x7C00, 1 }, { 0x4411, 2 }, { 0x7FFF, 20 },
    };
}
