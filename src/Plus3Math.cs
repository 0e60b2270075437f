/// <summary>
/// Scores a 15-cell card by cell index. Marcar turns the card's numbers and the drawn balls into
/// per-cell marks. PadroesPagos collects every complete pattern from the static table, plus a built
/// Dupla when two or more lines are complete. Resolver then drops any pattern covered by a
/// better-paying one. Pagamento pays a full card on its own, either as the bonus or as the Cheia
/// prize; otherwise it sums the surviving base prizes times the multiplier.
/// </summary>
public static class Plus3Math {
    public const int CasasNaCartela = 15;
    public const int TotalNumeros = 90;
    public const int BolasNaRodada = 30;

    /// <summary>
    /// Prize ids are indexes into Premios, so Premios[IdDupla] is 100 and Premios[IdCheia] is 1500.
    /// </summary>
    public const int IdLinha = 0, IdV = 1, IdCruz = 2, IdTriangulo = 3, IdDuploV = 4,
                     IdQuadrado = 5, IdLetra = 6, IdDupla = 7, IdMW = 8,
                     IdDuploTriangulo = 9, IdPerimetro = 10, IdCheia = 11;

    public static readonly int[] Premios = { 3, 3, 8, 10, 40, 40, 100, 100, 200, 500, 750, 1500 };
    public static readonly int[] Extras  = { 0, 0, 1, 1, 2, 2, 3, 3, 8, 16, 25, 50 };

    public static readonly float[] Adicional = {
        0f, 0f, 0.3f, 0.3f, 0.4f, 0.4f, 0.5f, 0.5f, 0.5f, 1f, 1f, 3f
    };

    /// <summary>
    /// Entries are card cell indexes 0..14. The three line patterns take every third index,
    /// starting at 0, 1 and 2, and FullPattern is those three lines in a row, covering all 15
    /// cells.
    /// </summary>
    public static readonly int[] FullPattern          = { 0, 3, 6, 9, 12, 1, 4, 7, 10, 13, 2, 5, 8, 11, 14 };
    public static readonly int[] PerimetroPattern     = { 0, 3, 6, 9, 12, 1, 13, 2, 5, 8, 11, 14 };
    public static readonly int[] DuploTrianguloPattern = { 0, 3, 6, 9, 12, 4, 10, 2, 5, 8, 11, 14 };
    public static readonly int[] MWPattern            = { 0, 6, 12, 1, 4, 10, 13, 2, 8, 14 };
    public static readonly int[] L1Pattern            = { 0, 3, 6, 9, 12 };
    public static readonly int[] L2Pattern            = { 1, 4, 7, 10, 13 };
    public static readonly int[] L3Pattern            = { 2, 5, 8, 11, 14 };
    public static readonly int[] MPattern             = { 0, 1, 2, 4, 8, 10, 12, 13, 14 };
    public static readonly int[] WPattern             = { 0, 1, 2, 4, 6, 10, 14, 13, 12 };
    public static readonly int[] V2Pattern            = { 6, 4, 10, 2, 14 };
    public static readonly int[] VPattern             = { 0, 12, 4, 10, 8 };
    public static readonly int[] CruzPattern          = { 6, 1, 4, 7, 10, 13, 8 };
    public static readonly int[] TrianguloPattern     = { 6, 4, 10, 2, 5, 8, 11, 14 };
    public static readonly int[] QuadradoPattern      = { 3, 6, 9, 4, 10, 5, 8, 11 };
    public static readonly int[] Triangulo2Pattern    = { 0, 12, 4, 10, 8, 3, 6, 9 };

    /// <summary>
    /// One payable pattern: its key, prize id, the base prize copied from Premios, and the cells
    /// that must all be marked.
    /// </summary>
    public class Padrao {
        public string Chave;
        public int PremioId;
        public int PremioBase;
        public int[] Casas;
    }

    /// <summary>
    /// Table order is the order PadroesPagos adds complete patterns. Several keys share a prize id,
    /// such as M and W, or the two V shapes.
    /// </summary>
    private static Padrao[] CriarTabela() {
        return new Padrao[] {
            P("Cheia",          IdCheia,             FullPattern),
            P("Perimetro",      IdPerimetro,         PerimetroPattern),
            P("DuploTriangulo", IdDuploTriangulo,    DuploTrianguloPattern),
            P("MW",             IdMW,                MWPattern),
            P("M",              IdLetra,             MPattern),
            P("W",              IdLetra,             WPattern),
            P("Quadrado",       IdQuadrado,          QuadradoPattern),
            P("DuploV",         IdDuploV,            Juntar(VPattern, V2Pattern)),
            P("Triangulo",      IdTriangulo,         TrianguloPattern),
            P("Triangulo2",     IdTriangulo,         Triangulo2Pattern),
            P("Cruz",           IdCruz,              CruzPattern),
            P("V",              IdV,                 VPattern),
            P("V2",             IdV,                 V2Pattern),
            P("Linha1",         IdLinha,             L1Pattern),
            P("Linha2",         IdLinha,             L2Pattern),
            P("Linha3",         IdLinha,             L3Pattern),
        };
    }

    private static Padrao P(string chave, int premioId, int[] casas) {
        return new Padrao { Chave = chave, PremioId = premioId, PremioBase = Premios[premioId], Casas = casas };
    }

    /// <summary>
    /// Ordered union without duplicates. For example, Juntar(VPattern, V2Pattern) keeps
    /// 0,12,4,10,8, skips the repeated 4 and 10, and adds 6,2,14, giving 8 cells.
    /// </summary>
    public static int[] Juntar(params int[][] partes) {
        var resultado = new System.Collections.Generic.List<int>();
        for (int i = 0; i < partes.Length; i++) {
            for (int j = 0; j < partes[i].Length; j++) {
                if (!resultado.Contains(partes[i][j])) resultado.Add(partes[i][j]);
            }
        }
        return resultado.ToArray();
    }

    /// <summary>
    /// Static initializers run in text order, so this must stay below Premios and the pattern
    /// arrays, which CriarTabela reads.
    /// </summary>
    private static readonly Padrao[] tabela = CriarTabela();

    public static Padrao[] Tabela {
        get { return tabela; }
    }

    /// <summary>
    /// An empty pattern counts as complete. Every index must fit inside marcadas.
    /// </summary>
    public static bool Completo(int[] casas, bool[] marcadas) {
        for (int i = 0; i < casas.Length; i++) {
            if (!marcadas[casas[i]]) return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the number of unmarked cells in the pattern, so it is 0 exactly when Completo is
    /// true.
    /// </summary>
    public static int Faltam(int[] casas, bool[] marcadas) {
        int faltam = 0;
        for (int i = 0; i < casas.Length; i++) {
            if (!marcadas[casas[i]]) faltam++;
        }
        return faltam;
    }

    // Mede se um conjunto esta contido em outro (como conjuntos de casas numeradas 0..14, independente da ordem).
    private static bool EstaContido(int[] menor, int[] maior) {
        // A longer set cannot fit inside a shorter one, so the nested scan is skipped.
        if (menor.Length > maior.Length) return false;
        for (int i = 0; i < menor.Length; i++) {
            bool achou = false;
            for (int j = 0; j < maior.Length; j++) {
                if (menor[i] == maior[j]) { achou = true; break; }
            }
            if (!achou) return false;
        }
        return true;
    }

    // Mantem so os maiores: descarta qualquer padrao completo que esteja contido em outro padrao maior ou igual em premio e conjunto
    public static System.Collections.Generic.List<Padrao> Resolver(System.Collections.Generic.List<Padrao> padroes) {
        // Pattern i is dropped when all its cells lie in another kept pattern j that pays more.
        // For example, Linha2 (3) inside Cruz (8) is dropped. It is also dropped when j has the
        // same prize and the same size, which for subsets means the same cells; in that case only
        // the ordinally greatest key survives. A subset that pays more than its superset stays.
        // Patterns already dropped no longer drop others.
        bool[] descartado = new bool[padroes.Count];
        for (int i = 0; i < padroes.Count; i++) {
            if (descartado[i]) continue;
            for (int j = 0; j < padroes.Count; j++) {
                if (i == j || descartado[j]) continue;
                if (!EstaContido(padroes[i].Casas, padroes[j].Casas)) continue;
                if (padroes[j].PremioBase > padroes[i].PremioBase) { descartado[i] = true; break; }
                if (padroes[j].PremioBase == padroes[i].PremioBase && padroes[i].Casas.Length == padroes[j].Casas.Length && string.CompareOrdinal(padroes[j].Chave, padroes[i].Chave) > 0) { descartado[i] = true; break; }
            }
        }
        var resultado = new System.Collections.Generic.List<Padrao>();
        for (int i = 0; i < padroes.Count; i++) {
            if (!descartado[i]) resultado.Add(padroes[i]);
        }
        return resultado;
    }

    // Devolve TODOS os padroes completos na cartela, separados por contenção (so o maior de cada cadeia).
    // Regra: duas ou mais linhas completas ao mesmo tempo = "Dupla".
    public static System.Collections.Generic.List<Padrao> PadroesPagos(bool[] marcadas) {
        var pagos = new System.Collections.Generic.List<Padrao>();
        bool linha1 = Completo(L1Pattern, marcadas);
        bool linha2 = Completo(L2Pattern, marcadas);
        bool linha3 = Completo(L3Pattern, marcadas);
        for (int i = 0; i < tabela.Length; i++) {
            if (Completo(tabela[i].Casas, marcadas)) pagos.Add(tabela[i]);
            // Dupla is added once, right after the MW slot, whether or not MW itself is complete.
            // Its cells are the union of the complete lines, so Resolver then drops those lines (3
            // each) inside it (100).
            if (tabela[i].Chave == "MW") {
                int linhas = (linha1 ? 1 : 0) + (linha2 ? 1 : 0) + (linha3 ? 1 : 0);
                if (linhas >= 2) {
                    var partes = new System.Collections.Generic.List<int[]>();
                    if (linha1) partes.Add(L1Pattern);
                    if (linha2) partes.Add(L2Pattern);
                    if (linha3) partes.Add(L3Pattern);
                    pagos.Add(new Padrao { Chave = "Dupla", PremioId = IdDupla, PremioBase = Premios[IdDupla], Casas = Juntar(partes.ToArray()) });
                }
            }
        }
        return Resolver(pagos);
    }

    public static bool[] Marcar(int[] numeros, bool[] sorteados) {
        var marcadas = new bool[CasasNaCartela];
        // Cell i holds numeros[i], and sorteados is indexed by the ball number itself. Numbers of
        // 0 or less, or numbers beyond sorteados, are never marked. A short numeros leaves the
        // remaining cells unmarked.
        for (int i = 0; i < CasasNaCartela && i < numeros.Length; i++) {
            int numero = numeros[i];
            if (numero > 0 && numero < sorteados.Length && sorteados[numero]) marcadas[i] = true;
        }
        return marcadas;
    }

    // Pagamento de uma cartela - cartela cheia paga o bonus (se ativo e dentro da rodada) ou o premio de cheia; senao soma o valor de TODOS os padroes pagos (so os maiores de cada cadeia)
    public static int Pagamento(int[] numeros, bool[] sorteados, int bolasSorteadas, int multiplicador, bool bonusAtivo, int premioBonus, out bool ganhouBonus) {
        ganhouBonus = false;
        bool[] marcadas = Marcar(numeros, sorteados);
        // A full card returns before pattern scoring. The bonus is paid only when enabled and
        // drawn within BolasNaRodada balls, and it is returned without the multiplier. Otherwise
        // the card pays 1500 times the multiplier.
        if (Completo(FullPattern, marcadas)) {
            if (bonusAtivo && bolasSorteadas <= BolasNaRodada) { ganhouBonus = true; return premioBonus; }
            return Premios[IdCheia] * multiplicador;
        }
        var padroes = PadroesPagos(marcadas);
        int total = 0;
        for (int k = 0; k < padroes.Count; k++) {
            // For example, with multiplier 2 and only Cruz's seven cells marked, Linha2 is also
            // complete but lies inside Cruz, so the total is 8 × 2 = 16.
            total += padroes[k].PremioBase * multiplicador;
        }
        return total;
    }

    // Pagamento de uma cartela sem bonus.
    public static int PagamentoDaCartela(int[] numeros, bool[] sorteados, int bolasSorteadas, int multiplicador) {
        bool ganhouBonus;
        // With the bonus off, a full card always pays Premios[IdCheia] times the multiplier, and
        // bolasSorteadas has no effect.
        return Pagamento(numeros, sorteados, bolasSorteadas, multiplicador, false, 0, out ganhouBonus);
    }
}
