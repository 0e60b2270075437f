using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Conteúdo e matemática do SlotSeven. A avaliação da grade é payout fixo; o limite de prêmio só entra
/// pelo callback de JogarComRtp.
///
/// Grade 5x3, 20 linhas. Line[l][r] = linha 0..2 onde sai o símbolo na rolagem r. Cada linha tem um
/// sentido de leitura ('l' começa na rolagem 0, 'r' começa na rolagem 4).
///
/// Bingo independente: cartela de 15 casas marcada como bitmask, premiada pela tabela BingoPrize.
/// </summary>
public class SlotSevenLinha
{
    /// <summary>
    /// Set only for lines whose payout factor is positive; Limpar resets it to false.
    /// </summary>
    public bool temPremio;
    public int linha;
    public int icone;
    /// <summary>
    /// Counts consecutive matching reels from the line's starting side, so 1..5.
    /// </summary>
    public int quantidade;       // 1..5
    public int premio;           // já multiplicado pela aposta
    /// <summary>
    /// Bit r is set for reel r; a line read from the right with three matches gives bits 4, 3 and
    /// 2, which is 0x1C.
    /// </summary>
    public int mascaraIcone;     // bits das rolagens que contaram este símbolo nesta linha

    public void Limpar()
    {
        temPremio = false;
        linha = 0;
        icone = -1;
        quantidade = 0;
        premio = 0;
        mascaraIcone = 0;
    }
}

public class SlotSevenResultado
{
    public int premio;                       // soma das linhas
    public int premioBingo;                  // ganho extra do bingo independente (completar cartela)
    public List<SlotSevenLinha> linhas = new List<SlotSevenLinha>();

    public int bonusIcones;                  // quantidade de ícones Bonus (9) na grade
    public bool bonusAberto;                 // 20 linhas ativas + 4 Bonus: libera o bonusgame
    public bool ganhouAcumulado;             // 20 linhas ativas e 5 do ícone 0 em linha: decide a redistribuição dos jackpots por fora

    /// <summary>
    /// Indexed [reel, row] with five reels and three rows; Avaliar stores the caller's array here
    /// without copying it.
    /// </summary>
    public int[,] rolos;                      // [rolo, linha] = ícone 0..9
    /// <summary>
    /// The bingo prize is counted outside premio, so JogarComRtp's limit check never sees it.
    /// </summary>
    public int Total { get { return premio + premioBingo; } }
}

public class SlotSevenEngine
{
    private readonly System.Random rnd;

    public SlotSevenEngine() : this(Environment.TickCount) { }

    public SlotSevenEngine(int semente)
    {
        rnd = new System.Random(semente);
    }

    /// <summary>Sorteia um ícone pelos pesos de IconFrequence.</summary>
    public int SortearIcone()
    {
        // Cumulative draw: with weights {3,1}, r in 0..2 gives icon 0 and r equal to 3 gives icon
        // 1.
        int soma = SlotSevenConf.IconFrequenceSum();
        // With no positive weight there is nothing to draw, so icon 0 is returned.
        if (soma <= 0) return 0;

        int r = rnd.Next(soma);
        int acumulado = 0;
        for (int i = 0; i < SlotSevenConf.IconFrequence.Length; i++)
        {
            acumulado += SlotSevenConf.IconFrequence[i];
            if (r < acumulado) return i;
        }
        // Reached only if the sum passed in differs from the running total of the weights.
        return SlotSevenConf.IconFrequence.Length - 1;
    }

    /// <summary>Sorteia a grade 5x3 [rolo, linha].</summary>
    public int[,] SortearRolos()
    {
        int[,] rolos = new int[5, 3];
        for (int r = 0; r < 5; r++)
            for (int i = 0; i < 3; i++)
                rolos[r, i] = SortearIcone();
        return rolos;
    }

    /// <summary>Mede a sequência de uma linha: símbolo-base, nº de rolagens seguidas e bitmask.</summary>
    private static int MedirLinha(int[,] rolos, int linha, out int icone, out int mascara)
    {
        // facing 'r' = a leitura começa no rolo 4 e segue para a esquerda; 'l' começa no rolo 0.
        char facing = "lrrllrrrlllrrrrllllr"[linha];
        // The first symbol always counts, so every line gives at least a quantity of 1.
        bool invertido = facing == 'r';            // começa à direita
        int baseRolo = invertido ? 4 : 0;
        int passo = invertido ? -1 : 1;

        icone = rolos[baseRolo, SlotSevenConf.Line[linha, baseRolo]];
        mascara = 1 << baseRolo;
        int qtd = 1;

        for (int k = 1; k < 5; k++)
        {
            int r = baseRolo + (passo * k);
            // The run stops at the first mismatch, so a match further along after a gap does not
            // count.
            if (rolos[r, SlotSevenConf.Line[linha, r]] != icone) break;
            mascara |= 1 << r;
            qtd++;
        }

        return qtd;
    }

    /// <summary>
    /// Avalia um resultado de grade. bet = aposta por linha (1..10). linhasAtivas = 1..20.
    /// Não mexe com RTP: é matemática pura do cartão.
    /// </summary>
    public SlotSevenResultado Avaliar(int[,] rolos, int bet, int linhasAtivas)
    {
        // Out-of-range bet and line counts are clamped instead of rejected.
        if (bet < 1) bet = 1;
        if (bet > 10) bet = 10;
        if (linhasAtivas < 1) linhasAtivas = 1;
        if (linhasAtivas > 20) linhasAtivas = 20;

        SlotSevenResultado r = new SlotSevenResultado();
        r.rolos = rolos;

        // Only the first linhasAtivas lines are evaluated, in index order.
        for (int linha = 0; linha < linhasAtivas; linha++)
        {
            int icone, mascara;
            int quantidade = MedirLinha(rolos, linha, out icone, out mascara);
            int fator = SlotSevenConf.PremioDe(icone, quantidade);
            // A run with no entry in the payout table adds no line to the result.
            if (fator <= 0) continue;

            SlotSevenLinha l = new SlotSevenLinha();
            l.temPremio = true;
            l.linha = linha;
            l.icone = icone;
            l.quantidade = quantidade;
            l.premio = fator * bet;
            l.mascaraIcone = mascara;
            r.linhas.Add(l);
            r.premio += l.premio;
        }

        // Bonus (9) na grade — ícone fixo, fora das linhas.
        for (int col = 0; col < 5; col++)
            for (int line = 0; line < 3; line++)
                if (rolos[col, line] == 9) r.bonusIcones++;

        // Bonusgame: 20 linhas ativas + 4 símbolos Bonus na grade.
        bool giroCompleto = linhasAtivas >= 20;
        // Bonus icons are counted over the whole grid whatever the active lines, but only open the
        // bonus game when all 20 lines are active.
        r.bonusAberto = giroCompleto && r.bonusIcones >= 4;

        // 5 do ícone 0 em linha com 20 linhas ativas: decide a redistribuição dos jackpots (por fora do total).
        r.ganhouAcumulado = false;
        if (giroCompleto)
        {
            for (int i = 0; i < r.linhas.Count; i++)
                if (r.linhas[i].icone == 0 && r.linhas[i].quantidade == 5)
                {
                    r.ganhouAcumulado = true;
                    break;
                }
        }

        return r;
    }

    /// <summary>Sorteia e avalia em uma chamada só.</summary>
    public SlotSevenResultado Jogar(int bet, int linhasAtivas)
    {
        return Avaliar(SortearRolos(), bet, linhasAtivas);
    }

    /// <summary>
    /// Mesma coisa que Jogar, mas confere o premio com o allow do caller. Se o premio for recusado,
    /// gira de novo até 40 vezes; um giro sem premio ou com premio aceito é devolvido na hora.
    /// Se nenhuma retentativa passar, devolve uma grade de menor premio entre várias sorteadas.
    /// </summary>
    public SlotSevenResultado JogarComRtp(int bet, int linhasAtivas, Func<int, bool> allowPremio)
    {
        SlotSevenResultado melhor = Jogar(bet, linhasAtivas);
        // A spin with no prize, or with no callback, is returned without asking the limit.
        if (melhor.premio <= 0 || allowPremio == null || allowPremio(melhor.premio)) return melhor;

        const int maxTentativas = 40;
        for (int i = 0; i < maxTentativas; i++)
        {
            SlotSevenResultado tentativa = Jogar(bet, linhasAtivas);
            // A spin with no prize is accepted even though it was not what the caller rejected.
            if (tentativa.premio <= 0) return tentativa;
            if (allowPremio(tentativa.premio)) return tentativa;
        }

        // Nenhum giro de retentativa passou: devolve o de menor premio.
        return Avaliar(SortearRolosMenosPerigosos(bet, linhasAtivas), bet, linhasAtivas);
    }

    /// <summary>
    /// Último recurso de JogarComRtp: sorteia até 30 grades extras e fica com a de menor premio,
    /// parando assim que encontrar uma sem premio.
    /// </summary>
    private int[,] SortearRolosMenosPerigosos(int bet, int linhasAtivas)
    {
        const int amostras = 30;
        int[,] melhor = SortearRolos();
        int premioMelhor = Avaliar(melhor, bet, linhasAtivas).premio;
        // Stops early once a zero-prize grid is found; at most 31 grids are evaluated in total.
        for (int i = 0; i < amostras && premioMelhor > 0; i++)
        {
            int[,] tentativa = SortearRolos();
            int premioTentativa = Avaliar(tentativa, bet, linhasAtivas).premio;
            if (premioTentativa < premioMelhor)
            {
                premioMelhor = premioTentativa;
                melhor = tentativa;
            }
        }
        return melhor;
    }

    // ---------------- BINGO INDEPENDENTE ----------------

    /// <summary>Valor em créditos das linhas completadas por uma cartela (bitmask de 15 bolas) na aposta dada.</summary>
    public static int PremioCartela(int cartela, int bet)
    {
        int premio = 0;
        for (int i = 0; i < SlotSevenConf.BingoPrize.GetLength(0); i++)
        {
            int mascara = SlotSevenConf.BingoPrize[i, 0];
            // A row pays only when every bit of its mask is marked; rows that overlap each pay.
            if ((cartela & mascara) == mascara)
                premio += SlotSevenConf.BingoPrize[i, 1] * bet;
        }
        return premio;
    }

    /// <summary>Cartela sortida: 15 números distintos de 1..75.</summary>
    public int[] SortearCartela()
    {
        List<int> pool = new List<int>();
        for (int n = 1; n <= 75; n++) pool.Add(n);

        int[] cartela = new int[15];
        for (int i = 0; i < 15; i++)
        {
            int idx = rnd.Next(pool.Count);
            cartela[i] = pool[idx];
            pool.RemoveAt(idx);
        }
        return cartela;
    }

    /// <summary>
    /// Marca ao acaso até 'quantidade' casas ainda livres da cartela.
    /// Devolve a máscara atualizada; as casas sorteadas saem em 'sorteadas'.
    /// </summary>
    public int MarcarBolas(int marcadas, int quantidade, out List<int> sorteadas)
    {
        sorteadas = new List<int>();
        List<int> livres = new List<int>();
        for (int i = 0; i < 15; i++)
            if ((marcadas & (1 << i)) == 0) livres.Add(i);

        int restantes = quantidade;
        // Asking for more balls than there are free cells marks only the free ones; a full card
        // marks nothing.
        if (restantes > livres.Count) restantes = livres.Count;

        for (int i = 0; i < restantes; i++)
        {
            int idx = rnd.Next(livres.Count);
            int bola = livres[idx];
            livres.RemoveAt(idx);
            marcadas |= 1 << bola;
            sorteadas.Add(bola);
        }
        return marcadas;
    }

    /// <summary>
    /// Premio extra liberado pela cartela depois de um sorteio (antes -> depois), com a mesma tabela de
    /// PremioCartela: so conta as linhas completadas agora.
    /// </summary>
    public static int PremioBingoNovo(int antes, int depois, int bet)
    {
        int premio = 0;
        for (int i = 0; i < SlotSevenConf.BingoPrize.GetLength(0); i++)
        {
            int mascara = SlotSevenConf.BingoPrize[i, 0];
            bool jaFeito = (antes & mascara) == mascara;
            bool feitaAgora = (depois & mascara) == mascara;
            // Rows already completed before this draw are skipped, so each row pays at most once
            // per card.
            if (feitaAgora && !jaFeito)
                premio += SlotSevenConf.BingoPrize[i, 1] * bet;
        }
        return premio;
    }

    /// <summary>Cartela toda marcada (todas as 15 casas)?</summary>
    public static bool CartelaCheia(int marcadas)
    {
        // Bits 15 and above are ignored; 0x7FFF covers cells 0..14.
        return (marcadas & 0x7FFF) == 0x7FFF;
    }

    // ---------------- SIMULAÇÃO ----------------

    /// <summary>
    /// Retorno medido sobre N giros (sem mexer no RTP global): soma dos prêmios / total apostado, em %.
    /// </summary>
    public static double SimularRTP(int giros, int bet, int linhasAtivas, int semente)
    {
        SlotSevenEngine motor = new SlotSevenEngine(semente);
        long apostado = 0;
        long ganho = 0;
        for (int i = 0; i < giros; i++)
        {
            // Multiplied in long so a large number of spins cannot overflow the total bet.
            apostado += (long)bet * linhasAtivas;
            // Uses Jogar, so the result ignores the payout limit and the bingo.
            ganho += motor.Jogar(bet, linhasAtivas).premio;
        }
        // Zero or negative spins would divide by zero, so they report 0.
        if (apostado == 0) return 0;
        return (double)ganho * 100.0 / apostado;
    }
}
