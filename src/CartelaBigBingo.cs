/*
 * Scores one 15-cell bingo card. A drawn number reaches check, which daubs the matching cell and
 * starts the checkPremio coroutine. checkPremio tests the prize patterns in a fixed order, from
 * the highest prize down. For each new win it shows the pattern's line, plays its sound and queues
 * a pause, so the next test waits for the sound to end. It then calls calculaPremio, which totals
 * the wins that no larger win has absorbed and starts delayMarca to flag cells that are one daub
 * short of a pattern. Reset clears all per-game state, and setAposta sets the bet that every prize
 * is multiplied by.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cells are indexed 0 to 14. The three line patterns treat cell i as row i % 3 and column i / 3,
/// so the card is 3 rows by 5 columns.
/// </summary>
public class CartelaBigBingo : MonoBehaviour
{
    /// <summary>
    /// Receives setFeito with a prize index whenever a pattern is paid, and resetAll on Reset.
    /// </summary>
    public MiniPremioCtl mpc;
    /// <summary>
    /// Near-miss markers. Each is shown while its pattern is exactly one cell short, and hidden
    /// when that pattern is won or by removeLines.
    /// </summary>
    public GameObject linha1M, linha2M, linha3M, linhaVM, linhaV2M, linhaCruzM, linhaTrianguloM, linhaPiramideM, linhaXXM,
        linhaQuadradoM, linhaMM, linhaWM, linhaMWM, linhaDuploTrianguloM, linhaPerimetroM, linhaBingoM;

    /// <summary>
    /// Indexed by the same prize index as premios. pisca calls setMelado on an entry and fazFade
    /// calls removeMelado on it.
    /// </summary>
    public MiniPremioBigBingo[] miniPremio = new MiniPremioBigBingo[12];
    public TampaCartelaBig tampa;
    public SpriteRenderer fundo;
    public Sprite[] fundos;
    public PedraBigBingo[] pedras;
    /// <summary>
    /// Won-pattern lines. Some names differ from their pattern: linhaTriangulo shows a Piramide
    /// win, linhaTriangulo2 a Triangulo win, linhaXX a Grade win and linhaMW a Mira win.
    /// </summary>
    public GameObject linha1, linha2, linha3, linhaV, linhaV2, linhaCruz, linhaTriangulo, linhaTriangulo2, linhaXX,
        linhaQuadrado, linhaM, linhaW, linhaMW, linhaDuploTriangulo, linhaPerimetro, linhaBingo;

    /// <summary>
    /// Prize multipliers by prize index as the code uses them: 0 any single line, 1 V and V2, 2
    /// Cruz, 3 Triangulo and Piramide, 4 Grade, 5 Quadrado, 6 M and W, 7 two lines (dupla), 8 Mira,
    /// 9 DuploTriangulo, 10 Perimetro, 11 full card. Each is multiplied by aposta, so Cruz at a bet
    /// of 2 pays 8 * 2 = 16.
    /// </summary>
    int[] premios = { 3, 3, 8, 10, 40, 40, 100, 100, 200, 500, 750, 1500 };

    public AudioSource sndCtl;
    public AudioClip sndLinha, sndV, sndV2, sndCruz, sndTriangulo, sndTriangulo2, sndXX, sndQuadrado, sndM, sndW, sndDupla,
        sndMW, sndDuploTriangulo, sndPerimetro, sndBingo, sndAcumulado;
    public AudioSource sndMelada;
    public Text txtAposta, txtGanho;

    [System.NonSerialized]
    public bool temExtra;
    /// <summary>
    /// For each cell, the prize that daubing it would complete, as last set by pisca. fazFade and
    /// Reset set it back to 0, and ExtraPrice sums it.
    /// </summary>
    int[] conta30 = new int[15];
    /// <summary>
    /// Jackpot value paid for a full card within fewer than 30 draws. setAcumulado replaces it.
    /// </summary>
    int acumulado = 5000;
    int aposta = 1;
    [System.NonSerialized]
    public int[] VPattern = new int[] { 0, 4, 8, 10, 12 };
    [System.NonSerialized]
    public int[] PerimetroPattern = new int[] { 0, 3, 6, 9, 12, 2, 5, 8, 11, 14, 1, 13 };
    [System.NonSerialized]
    public int[] BingoPattern = new int[] { 0, 3, 6, 9, 12, 1, 4, 7, 10, 13, 2, 5, 8, 11, 14 };
    [System.NonSerialized]
    public int[] PiramidePattern = new int[] { 2, 5, 8, 11, 14, 10, 6, 4 };
    [System.NonSerialized]
    public int[] CruzPattern = new int[] { 6, 1, 4, 7, 10, 13, 8 };
    [System.NonSerialized]
    public int[] GradePattern = new int[] { 0, 2, 4, 6, 8, 10, 12, 14 };
    [System.NonSerialized]
    public int[] DuploTrianguloPattern = new int[] { 0, 3, 6, 9, 12, 2, 5, 8, 11, 14, 4, 10 };
    [System.NonSerialized]
    public int[] QuadradoPattern = new int[] { 3, 4, 5, 6, 8, 9, 10, 11 };
    [System.NonSerialized]
    public int[] MiraPattern = new int[] { 0, 1, 2, 4, 6, 8, 10, 12, 13, 14 };
    [System.NonSerialized]
    public int[] WPattern = new int[] { 0, 1, 2, 4, 6, 10, 12, 13, 14 };
    [System.NonSerialized]
    public int[] MPattern = new int[] { 0, 1, 2, 4, 8, 10, 12, 13, 14 };
    [System.NonSerialized]
    public int[] TrianguloPattern = new int[] { 0, 3, 6, 9, 12, 4, 8, 10 };
    [System.NonSerialized]
    public int[] V2Pattern = new int[] { 2, 4, 6, 10, 14 };
    [System.NonSerialized]
    public int[] L1Pattern = new int[] { 0, 3, 6, 9, 12 };
    [System.NonSerialized]
    public int[] L2Pattern = new int[] { 1, 4, 7, 10, 13 };
    [System.NonSerialized]
    public int[] L3Pattern = new int[] { 2, 5, 8, 11, 14 };

    /// <summary>
    /// Set by pisca for a near-miss cell and cleared by fazFade when a pattern containing that cell
    /// is paid.
    /// </summary>
    bool[] vm = new bool[15];
    /// <summary>
    /// Cells daubed so far, filled in by check and cleared by Reset. Every pattern test counts hits
    /// in this array.
    /// </summary>
    bool[] dabert = new bool[15];
    [System.NonSerialized]
    public int[] numeros = new int[15];
    List<int> filaAnuncios = new List<int>();
    [System.NonSerialized]
    public bool saiu2X;

    /// <summary>
    /// Set once the full card is paid. From then on check returns at once, and every canX guard
    /// returns false.
    /// </summary>
    bool bingo = false;
    int premio;
    [System.NonSerialized]
    public bool pagouAcumulado;
    /// <summary>
    /// Number of check calls since Reset, including draws that matched no cell. It decides the
    /// jackpot and the match flag.
    /// </summary>
    int conta;
    /// <summary>
    /// Per-pattern won flags. checkPremio sets each one the first time its pattern pays, and only
    /// Reset clears them. The canX guards read them to suppress prizes that a larger win absorbs.
    /// </summary>
    bool duplaOk = false;
    bool Vok = false;
    bool V2ok = false;
    bool Cruzok = false;
    bool Trianguloz2ok = false;
    bool Piramideok = false;
    bool Gradeok = false;
    bool Quadradook = false;
    bool Mok = false;
    bool Wok = false;
    bool DuploTrianguloOk = false;
    bool MeWok = false;
    bool Perimetroo = false;
    [System.NonSerialized]
    public bool isFilar;

    /// <summary>
    /// True while at least one queued pause is running; checkPremio polls it between pattern tests.
    /// </summary>
    bool pausado;
    bool melado;
    bool tirarMarcas;

    /// <summary>
    /// Cell daubed by the most recent check. fazFade uses it to clear that cell's mini-prize mark.
    /// </summary>
    int pedraMarcada;

    /// <summary>
    /// Pops one announcement per call while no pause is active. It reschedules itself every second
    /// while the queue is not empty, one call at a time.
    /// </summary>
    void verificaLista()
    {

        if (filaAnuncios.Count > 0)
        {
            if (!pausado)
            {
                filaAnuncios.RemoveAt(0);
                print("Tem: " + filaAnuncios.Count + " na fila <..>");
                // Dropping any pending call here keeps the Invoke below from stacking a second
                // schedule.
                CancelInvoke("verificaLista");
            }
        }
        if (filaAnuncios.Count > 0)
        {
            Invoke("verificaLista", 1f);
        }
    }

    public bool Melada()
    {
        return melado;
    }
    public int getPremio()
    {
        return premio;
    }

    public bool inPause()
    {
        return pausado;
    }
    /// <summary>How many checkPremio runs are still going; premio holds the card's prize once it is 0.</summary>
    [System.NonSerialized]
    public int checando;
    /// <summary>
    /// Runs when the front pause ends. It drops that entry and, if another is queued, waits that
    /// entry's full length, so queued pauses run back to back. For example, pauses of 2 s and 1.5 s
    /// keep pausado true for 3.5 s.
    /// </summary>
    void removePausa()
    {
        if (pausas.Count > 0)
        {
            pausas.RemoveAt(0);
        }
        if (pausas.Count > 0)
        {
            Invoke("removePausa", pausas[0]);
        }
        else
        {
            pausado = false;
        }
    }
    
    /// <summary>
    /// Queues a pause of t seconds. Only the first pause of a run starts the removePausa chain;
    /// later ones wait their turn in the list.
    /// </summary>
    void fazPausa(float t)
    {
        float t1 = t;
        pausas.Add(t1);
        if (!pausado)
        {
            pausado = true;
            Invoke("removePausa", t1);
        }
        print("Tem: " + pausas.Count);
    }
    public List<float> pausas = new List<float>();
    /// <summary>
    /// The body runs up to its yield as soon as StartCoroutine is called, so pausado is already
    /// true when checkPremio reaches its next wait loop.
    /// </summary>
    IEnumerator waitPause(float t)
    {
        fazPausa(t);
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// PlayOneShot lets a new clip overlap one that is still playing on sndCtl.
    /// </summary>
    void playCtl(AudioClip c) {
        sndCtl.PlayOneShot(c);
    }

    /// <summary>
    /// When false, a full card pays the normal bingo prize even within fewer than 30 draws.
    /// </summary>
    bool acumuladoOn=true;
    public void desativaAcumulado()
    {
        acumuladoOn = false;
        print("desativou acumulado");
    }
    public void ativaAcumulado()
    {
        acumuladoOn = true;
        print("ativou acumulado");
    }

    void removeMelado(int p)
    {
        pedras[p].normaliza();
    }
    /// <summary>
    /// Clears all per-game state: daubs, won flags, near-miss marks, pause queue, displayed lines,
    /// prize text and the draw count. It must run before a new card's numbers are dealt.
    /// </summary>
    public void Reset()
    {
        pagouAcumulado = false;
        isFilar = false;
        saiu2X = false;
        // vm, conta30 and dabert hold 15 entries, so pedras must not hold more than 15 stones.
        for (int i = 0; i < pedras.Length; i++)
        {
            removeMelado(i);
            pedras[i].normaliza();
            vm[i] = false;
            conta30[i] = 0;
            dabert[i] = false;
        }

        for (int i = 0; i < miniPremio.Length; i++)
        {
            miniPremio[i].reset();
        }
        mpc.resetAll();
        conta = 0;
        premio = 0;
        bingo = false;
        Perimetroo = false;
        DuploTrianguloOk = false;
        Quadradook = false;
        MeWok = false;
        duplaOk = false;
        Gradeok = false;
        Piramideok = false;
        Trianguloz2ok = false;
        Cruzok = false;
        bingoLinha1 = false;
        bingoLinha2 = false;
        bingoLinha3 = false;
        Vok = false;
        V2ok = false;
        Mok = false;
        Wok = false;
        melado = false;
        temExtra = false;
        removeLines();
        extr = 0;
        filaAnuncios.Clear();
        pausas.Clear();
        linhaBingo.SetActive(false);
        txtGanho.text = string.Empty;
        if (sndMelada != null)
        {
            sndMelada.Stop();
        }
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].txtMelado.text = string.Empty;
        }
    }
    /// <summary>
    /// Hides both the won-pattern lines and the near-miss markers.
    /// </summary>
    void removeLines()
    {
        linha1.SetActive(false);
        linha2.SetActive(false);
        linha3.SetActive(false);
        linhaV.SetActive(false);
        linhaV2.SetActive(false);
        linhaCruz.SetActive(false);
        linhaTriangulo.SetActive(false);
        linhaTriangulo2.SetActive(false);
        linhaXX.SetActive(false);
        linhaQuadrado.SetActive(false);
        linhaM.SetActive(false);
        linhaW.SetActive(false);
        linhaMW.SetActive(false);
        linhaDuploTriangulo.SetActive(false);
        linhaPerimetro.SetActive(false);
        linhaBingo.SetActive(false);

        linha1M.SetActive(false);
        linha2M.SetActive(false);
        linha3M.SetActive(false);
        linhaVM.SetActive(false);
        linhaV2M.SetActive(false);
        linhaCruzM.SetActive(false);
        linhaTrianguloM.SetActive(false);
        linhaPiramideM.SetActive(false);
        linhaXXM.SetActive(false);
        linhaQuadradoM.SetActive(false);
        linhaMM.SetActive(false);
        linhaWM.SetActive(false);
        linhaMWM.SetActive(false);
        linhaDuploTrianguloM.SetActive(false);
        linhaPerimetroM.SetActive(false);
        linhaBingoM.SetActive(false);
    }

    void ganhouBingo()
    {
        // Clears every other line so only the full-card line stays visible.
        removeLines();
        linhaBingo.SetActive(true);
    }

    /// <summary>
    /// Counts daubed cells of the full card. At exactly one short it flags the missing cell at
    /// prize index 11, shows linhaBingoM, sets melado and starts sndMelada. It returns true only
    /// when all 15 cells are daubed. Because of these side effects, calling it from a condition
    /// also updates the near-miss display.
    /// </summary>
    public bool MarcouBingo()
    {
        int conta = 0;
        for (int i = 0; i < BingoPattern.Length; i++)
        {
            if (dabert[BingoPattern[i]])
            {
                conta++;
            }
        }
        // Example: 14 of 15 cells daubed gives conta 14 == 15 - 1, so the one undaubed cell is
        // flagged.
        if (conta == BingoPattern.Length - 1)
        {
            for (int i = 0; i < BingoPattern.Length; i++)
            {
                if (!dabert[BingoPattern[i]])
                {
                    pisca(BingoPattern[i], 11);
                    break;
                }
            }

            linhaBingoM.SetActive(true);
            melado = true;
            if (sndMelada != null)
            {
                sndMelada.Play();
            }
        }

        return BingoPattern.Length == conta;
    }

    /// <summary>
    /// Same count-and-flag scheme as MarcouBingo, using prize index 10. The near-miss cell and
    /// marker appear only while canPisca allows them.
    /// </summary>
    public bool MarcouPerimetro()
    {
        int conta = 0;
        for (int i = 0; i < PerimetroPattern.Length; i++)
        {
            if (dabert[PerimetroPattern[i]])
            {
                conta++;
            }
        }
        if (conta == PerimetroPattern.Length - 1)
        {
            for (int i = 0; i < PerimetroPattern.Length; i++)
            {
                if (!dabert[PerimetroPattern[i]])
                {
                    if (canPisca())
                    {
                        pisca(PerimetroPattern[i], 10);
                    }
                    break;
                }
            }
            if (canPisca())
            {
                linhaPerimetroM.SetActive(true);
            }
        }

        return PerimetroPattern.Length == conta;
    }

    /// <summary>
    /// Flags the missing cell at prize index 9 when one short, unless the full card is already won.
    /// </summary>
    public bool marcouDuploTriangulo()
    {

        int conta = 0;
        for (int i = 0; i < DuploTrianguloPattern.Length; i++)
        {
            if (dabert[DuploTrianguloPattern[i]])
            {
                conta++;
            }
        }
        if (conta == DuploTrianguloPattern.Length - 1)
        {
            for (int i = 0; i < DuploTrianguloPattern.Length; i++)
            {
                if (!dabert[DuploTrianguloPattern[i]])
                {
                    if (canBeatDuploTriangulo())
                    {
                        pisca(DuploTrianguloPattern[i], 9);
                    }

                    break;
                }
            }
            if (canBeatDuploTriangulo())
            {
                linhaDuploTrianguloM.SetActive(true);
            }
        }

        return DuploTrianguloPattern.Length == conta;
    }

    /// <summary>
    /// Flags the missing cell at prize index 8 when one short, unless canBeatMiraWM blocks it.
    /// </summary>
    public bool marcouMira()
    {

        int conta = 0;
        for (int i = 0; i < MiraPattern.Length; i++)
        {
            if (dabert[MiraPattern[i]])
            {
                conta++;
            }
        }
        if (conta == MiraPattern.Length - 1)
        {
            for (int i = 0; i < MiraPattern.Length; i++)
            {
                if (!dabert[MiraPattern[i]])
                {
                    if (canBeatMiraWM())
                    {
                        pisca(MiraPattern[i], 8);
                    }

                    break;
                }

            }
            if (canBeatMiraWM())
            {
                linhaMWM.SetActive(true);

            }
        }

        return MiraPattern.Length == conta;
    }
    /// <summary>
    /// Flags the missing cell at prize index 6 when one short, guarded by canBeatX750.
    /// </summary>
    public bool marcouW()
    {

        int conta = 0;
        for (int i = 0; i < WPattern.Length; i++)
        {
            if (dabert[WPattern[i]])
            {
                conta++;
            }
        }
        if (conta == WPattern.Length - 1)
        {
            for (int i = 0; i < WPattern.Length; i++)
            {
                if (!dabert[WPattern[i]])
                {
                    if (canBeatX750())
                    {
                        pisca(WPattern[i], 6);
                    }

                    break;
                }
            }
            if (canBeatX750())
            {
                linhaWM.SetActive(true);
            }
        }

        return WPattern.Length == conta;
    }
    /// <summary>
    /// Flags the missing cell at prize index 6 when one short, guarded by canPiscaX100.
    /// </summary>
    public bool marcouM()
    {

        int conta = 0;
        for (int i = 0; i < MPattern.Length; i++)
        {
            if (dabert[MPattern[i]])
            {
                conta++;
            }
        }
        if (conta == MPattern.Length - 1)
        {
            for (int i = 0; i < MPattern.Length; i++)
            {
                if (!dabert[MPattern[i]])
                {
                    if (canPiscaX100())
                    {
                        pisca(MPattern[i], 6);
                    }

                    break;
                }
            }
            if (canPiscaX100())
            {
                linhaMM.SetActive(true);
            }
        }

        return MPattern.Length == conta;
    }
    /// <summary>
    /// Flags the missing cell at prize index 5 when one short, guarded by canPiscaX200.
    /// </summary>
    public bool marcouQuadrado()
    {

        int conta = 0;
        for (int i = 0; i < QuadradoPattern.Length; i++)
        {
            if (dabert[QuadradoPattern[i]])
            {
                conta++;
            }
        }
        if (conta == QuadradoPattern.Length - 1)
        {
            for (int i = 0; i < QuadradoPattern.Length; i++)
            {
                if (!dabert[QuadradoPattern[i]])
                {
                    if (canPiscaX200())
                    {
                        pisca(QuadradoPattern[i], 5);
                    }

                    break;
                }
            }
            if (canPiscaX200())
            {
                linhaQuadradoM.SetActive(true);
            }
        }

        return QuadradoPattern.Length == conta;
    }

    /// <summary>
    /// Flags the missing cell at prize index 4 when one short, guarded by canPiscaX500; linhaXXM is
    /// its marker.
    /// </summary>
    public bool marcouGrade()
    {

        int conta = 0;
        for (int i = 0; i < GradePattern.Length; i++)
        {
            if (dabert[GradePattern[i]])
            {
                conta++;
            }
        }
        if (conta == GradePattern.Length - 1)
        {
            for (int i = 0; i < GradePattern.Length; i++)
            {
                if (!dabert[GradePattern[i]])
                {
                    if (canPiscaX500())
                    {
                        pisca(GradePattern[i], 4);
                    }
                    break;
                }
            }
            if (canPiscaX500())
            {
                linhaXXM.SetActive(true);
            }
        }

        return GradePattern.Length == conta;
    }

    /// <summary>
    /// Flags the missing cell at prize index 3 when one short, guarded by canPiscaX10.
    /// </summary>
    public bool marcouPiramide()
    {

        int conta = 0;
        for (int i = 0; i < PiramidePattern.Length; i++)
        {
            if (dabert[PiramidePattern[i]])
            {
                conta++;
            }
        }
        if (conta == PiramidePattern.Length - 1)
        {
            for (int i = 0; i < PiramidePattern.Length; i++)
            {
                if (!dabert[PiramidePattern[i]])
                {
                    if (canPiscaX10())
                    {
                        pisca(PiramidePattern[i], 3);
                    }
                    break;
                }
            }
            if (canPiscaX10())
            {
                linhaPiramideM.SetActive(true);
            }
        }

        return PiramidePattern.Length == conta;
    }
    /// <summary>
    /// Flags the missing cell at prize index 3 when one short, guarded by canBeatTriangulos.
    /// </summary>
    public bool marcouTriangulo()
    {

        int conta = 0;
        for (int i = 0; i < TrianguloPattern.Length; i++)
        {
            if (dabert[TrianguloPattern[i]])
            {
                conta++;
            }
        }
        if (conta == TrianguloPattern.Length - 1)
        {
            for (int i = 0; i < TrianguloPattern.Length; i++)
            {
                if (!dabert[TrianguloPattern[i]])
                {
                    if (canBeatTriangulos())
                    {
                        pisca(TrianguloPattern[i], 3);
                    }
                    break;
                }
            }
            if (canBeatTriangulos())
            {
                linhaTrianguloM.SetActive(true);
            }
        }

        return TrianguloPattern.Length == conta;
    }

    /// <summary>
    /// Flags the missing cell at prize index 2 when one short, guarded by canBaetCruz.
    /// </summary>
    public bool marcouCruz()
    {

        int conta = 0;
        for (int i = 0; i < CruzPattern.Length; i++)
        {
            if (dabert[CruzPattern[i]])
            {
                conta++;
            }
        }
        if (conta == CruzPattern.Length - 1)
        {
            for (int i = 0; i < CruzPattern.Length; i++)
            {
                if (!dabert[CruzPattern[i]])
                {
                    if (canBaetCruz())
                    {
                        pisca(CruzPattern[i], 2);
                    }

                    break;
                }
            }
            if (canBaetCruz())
            {
                linhaCruzM.SetActive(true);

            }
        }

        return CruzPattern.Length == conta;
    }
    /// <summary>
    /// Flags the missing cell at prize index 1 when one short, guarded by canBeatV2.
    /// </summary>
    public bool marcouV2()
    {

        int conta = 0;
        for (int i = 0; i < V2Pattern.Length; i++)
        {
            if (dabert[V2Pattern[i]])
            {
                conta++;
            }
        }
        if (conta == V2Pattern.Length - 1)
        {
            for (int i = 0; i < V2Pattern.Length; i++)
            {
                if (!dabert[V2Pattern[i]])
                {
                    if (canBeatV2())
                    {
                        pisca(V2Pattern[i], 1);
                    }
                    break;
                }
            }
            if (canBeatV2())
            {
                linhaV2M.SetActive(true);
            }
        }

        return V2Pattern.Length == conta;
    }

    /// <summary>
    /// Flags the missing cell at prize index 1 when one short, guarded by canBeatV.
    /// </summary>
    public bool marcouV()
    {

        int conta = 0;
        for (int i = 0; i < VPattern.Length; i++)
        {
            if (dabert[VPattern[i]])
            {
                conta++;
            }
        }
        if (conta == VPattern.Length - 1)
        {
            for (int i = 0; i < VPattern.Length; i++)
            {
                if (!dabert[VPattern[i]])
                {
                    if (canBeatV())
                    {
                        pisca(VPattern[i], 1);
                    }
                    break;
                }
            }
            if (canBeatV())
            {
                linhaVM.SetActive(true);
            }
        }

        return VPattern.Length == conta;
    }

    public bool marcouLinha1()
    {

        int conta = 0;
        for (int i = 0; i < L1Pattern.Length; i++)
        {
            if (dabert[L1Pattern[i]])
            {
                conta++;
            }
        }
        if (conta == L1Pattern.Length - 1)
        {
            for (int i = 0; i < L1Pattern.Length; i++)
            {
                if (!dabert[L1Pattern[i]])
                {

                    if ((!duplaOk && bingoLinha2) || (!duplaOk && bingoLinha3))
                    {
                        if (canBeatL1BeatL2())
                        {
                            pisca(L1Pattern[i], 7);
                            linha1M.SetActive(true);

                        }
                    }
                    else
                    {

                        if (canBeatLinha())
                        {
                            linha1M.SetActive(true);
                            pisca(L1Pattern[i], 0);

                        }
                    }

                    break;
                }
            }

        }

        return L1Pattern.Length == conta;
    }

    /// <summary>
    /// Same scheme as marcouLinha1 for the middle row, using canBeatL2 for the single-line case.
    /// </summary>
    public bool marcouLinha2()
    {

        int conta = 0;
        for (int i = 0; i < L2Pattern.Length; i++)
        {
            if (dabert[L2Pattern[i]])
            {
                conta++;
            }
        }
        if (conta == L2Pattern.Length - 1)
        {
            for (int i = 0; i < L2Pattern.Length; i++)
            {
                if (!dabert[L2Pattern[i]])
                {

                    if ((!duplaOk && bingoLinha1) || (!duplaOk && bingoLinha3))
                    {
                        if (canBeatL1BeatL2())
                        {
                            pisca(L2Pattern[i], 7);
                            linha2M.SetActive(true);
                        }
                    }
                    else
                    {
                        if (canBeatL2())
                        {
                            pisca(L2Pattern[i], 0);
                            linha2M.SetActive(true);
                        }
                    }

                    break;
                }
            }

        }

        return L2Pattern.Length == conta;
    }

    /// <summary>
    /// Same scheme as marcouLinha1 for the third row, using canBeatL3 for the single-line case.
    /// </summary>
    public bool marcouLinha3()
    {

        int conta = 0;
        for (int i = 0; i < L3Pattern.Length; i++)
        {
            if (dabert[L3Pattern[i]])
            {
                conta++;
            }
        }
        if (conta == L3Pattern.Length - 1)
        {
            for (int i = 0; i < L3Pattern.Length; i++)
            {
                if (!dabert[L3Pattern[i]])
                {

                    if ((!duplaOk && bingoLinha1) || (!duplaOk && bingoLinha2))
                    {
                        if (canBeatL1BeatL2())
                        {
                            pisca(L3Pattern[i], 7);
                            linha3M.SetActive(true);
                        }
                    }
                    else
                    {
                        if (canBeatL3())
                        {
                            pisca(L3Pattern[i], 0);
                            linha3M.SetActive(true);
                        }
                    }

                    break;
                }
            }

        }

        return L3Pattern.Length == conta;
    }

    /// <summary>
    /// Stores the bet used by every prize calculation and picks the card background for it.
    /// </summary>
    public void setAposta(int a)
    {
        aposta = a;
        txtAposta.text = aposta.ToString();
        // Bets 0 to 10 index fundos directly and update the cover. Bets 12, 15 and 20 map to
        // fundos 10, 11 and 12. Any other bet changes only the text.
        if (a < 11)
        {
            fundo.sprite = fundos[a];
            tampa.setBet(a);
        }
        else if (a == 12)
        {
            fundo.sprite = fundos[10];


        }
        else if (a == 15)
        {
            fundo.sprite = fundos[11];
        }
        else if (a == 20)
        {
            fundo.sprite = fundos[12];
        }

        print("aposta:  " + a);
    }

    int extr = 0;
    /// <summary>
    /// Returns 3.5% of the summed conta30 values, raised by a further 3.5% of itself for each
    /// earlier call since Reset. Example: conta30 summing to 1000 gives val 35. The first call
    /// returns 35; the second returns (int)(35 + 0.035 * 35) = 36.
    /// </summary>
    public int ExtraPrice()
    {
        float pr = 0, val, tot;
        for (int i = 0; i < conta30.Length; i++)
        {
            pr = pr + conta30[i];
        }
        val = pr * 0.035f;
        tot = (3.5f * extr / 100) * val;
        tot = tot + val;
        extr++;
        return (int)tot;
    }

    /// <summary>
    /// Marks cell p as the missing cell of a pattern with prize index pr. It stores that prize,
    /// premios[pr] * aposta, in conta30 and shows it on the stone. A later call for the same cell
    /// overwrites the earlier value.
    /// </summary>
    void pisca(int p, int pr)
    {

        vm[p] = true;
        float pre = premios[pr] * aposta;
        conta30[p] = premios[pr] * aposta;
        // Prizes from index 2 up use the second display style and raise temExtra; lines, V and V2
        // use the plain one.
        if (pr >= 2)
        {
            pedras[p].setMelado2(pre.ToString());
            temExtra = true;
        }
        else
        {
            pedras[p].setMelado(pre.ToString());
        }

        miniPremio[pr].setMelado(p);

        // Indexes 8 to 11 are Mira, DuploTriangulo, Perimetro and the full card.
        if (pr > 7)
        {
            isFilar = true;
        }
    }
    public void setToExtra()
    {
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].setMeladoExtra();
        }
    }
    void marca(int pos)
    {
        pedras[pos].marca();
    }

    void acreditaEsse(int p)
    {
        vm[p] = true;
    }

    // Use this for initialization
    void Start()
    {
        // Reassigns every pattern with the same indexes as its field initializer, so a change to
        // any pattern has to be made in both places.
        VPattern = new int[] { 0, 4, 8, 10, 12 };
        PerimetroPattern = new int[] { 0, 3, 6, 9, 12, 2, 5, 8, 11, 14, 1, 13 };
        BingoPattern = new int[] { 0, 3, 6, 9, 12, 1, 4, 7, 10, 13, 2, 5, 8, 11, 14 };
        PiramidePattern = new int[] { 2, 5, 8, 11, 14, 10, 6, 4 };
        CruzPattern = new int[] { 6, 1, 4, 7, 10, 13, 8 };
        GradePattern = new int[] { 0, 2, 4, 6, 8, 10, 12, 14 };
        DuploTrianguloPattern = new int[] { 0, 3, 6, 9, 12, 2, 5, 8, 11, 14, 4, 10 };
        QuadradoPattern = new int[] { 3, 4, 5, 6, 8, 9, 10, 11 };
        MiraPattern = new int[] { 0, 1, 2, 4, 6, 8, 10, 12, 13, 14 };
        WPattern = new int[] { 0, 1, 2, 4, 6, 10, 12, 13, 14 };
        MPattern = new int[] { 0, 1, 2, 4, 8, 10, 12, 13, 14 };
        TrianguloPattern = new int[] { 0, 3, 6, 9, 12, 4, 8, 10 };
        V2Pattern = new int[] { 2, 4, 6, 10, 14 };
        L1Pattern = new int[] { 0, 3, 6, 9, 12 };
        L2Pattern = new int[] { 1, 4, 7, 10, 13 };
        L3Pattern = new int[] { 2, 5, 8, 11, 14 };
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Deals number n to cell pos. check compares drawn numbers against numeros.
    /// </summary>
    public void setNum(int pos, int n)
    {

        numeros[pos] = n;
        pedras[pos].setNum(n);
    }
    bool match = false;
    public bool e_match()
    {
        return match;
    }
    /// <summary>
    /// Handles one drawn number. match is true only after more than 30 draws and only when the
    /// number daubs a cell not daubed before.
    /// </summary>
    public void check(int num)
    {

        match = false;

        // After a full card, later draws neither count nor daub.
        if (bingo)
            return;
        // Counted before the search, so a number missing from the card still advances the draw
        // count.
        conta++;
        for (int i = 0; i < 15; i++)
        {

            if (numeros[i] == num)
            {
                marca(i);
                pedraMarcada = i;
                // With conta above 30, a first daub of this cell sets match; repeating an already
                // daubed number does not.
                if (conta > 30 && !dabert[i])
                {
                    match = true;
                }
                dabert[i] = true;
                // One checkPremio run starts per matching draw, so several can be running at once;
                // checando counts them.
                StartCoroutine(checkPremio());
                // Only the first cell holding the number is daubed.
                break;
            }
        }

        sync();
        if (conta > 30 && !match)
        {
            match = false;
        }
    }

    public void sync()
    {
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].sync();
        }
    }

    /// <summary>
    /// Settles a paid pattern. Its cells drop their near-miss state and prize value and are shown
    /// as done, and mpc is told which prize index paid.
    /// </summary>
    void fazFade(int[] a, int p)
    {
        int n = 0;
        for (n = 0; n < a.Length; n++)
        {
            vm[a[n]] = false;
            conta30[a[n]] = 0;
            pedras[a[n]].setFeito();
        }

        // Clears only the mini-prize mark on the cell from the latest draw, which is the cell that
        // completed this pattern.
        miniPremio[p].removeMelado(pedraMarcada);
        mpc.setFeito(p);

    }

    IEnumerator fadeOut(int[] a)
    {
        float t = 1f;
        int cont = 0;
        while (cont < 4)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (cont == 0)
                {
                    t = 1.3f;
                }
                if (cont == 1)
                {
                    t = 1f;
                }
                if (cont == 2)
                {
                    t = 1.3f;
                }
                if (cont == 3)
                {
                    t = 1f;
                }
            }
            yield return new WaitForSeconds(0.5f);
            cont++;


        }
    }

    public int Ganho()
    {
        return premio;
    }

    public void setAcumulado(int a)
    {
        acumulado = a;
    }

    public void calculaPremio()
    {

        premio = 0;
        if (bingoLinha1 && canBeatLinha())
        {
            premio = premio + premios[0] * aposta;
        }
        if (bingoLinha2 && canBeatL2())
        {
            premio = premio + premios[0] * aposta;
        }
        if (bingoLinha3 && canBeatL3())
        {
            premio = premio + premios[0] * aposta;
        }
        if (Vok && canBeatV())
        {
            premio = premio + premios[1] * aposta;
        }
        if (V2ok && canBeatV2())
        {
            premio = premio + premios[1] * aposta;
        }
        if (Cruzok && canBaetCruz())
        {
            premio = premio + premios[2] * aposta;
        }
        if (Trianguloz2ok && canBeatTriangulos())
        {
            premio = premio + premios[3] * aposta;
        }
        if (Piramideok && canPiscaX10())
        {
            premio = premio + premios[3] * aposta;
        }
        if (Gradeok && canPiscaX500())
        {
            premio = premio + premios[4] * aposta;
        }
        if (Quadradook && canPiscaX200())
        {
            premio = premio + premios[5] * aposta;
        }
        if (Mok && canPiscaX100())
        {
            premio = premio + premios[6] * aposta;
        }
        if (Wok && canBeatX750())
        {
            premio = premio + premios[6] * aposta;
        }
        if (duplaOk && canBeatL1BeatL2())
        {
            premio = premio + premios[7] * aposta;
        }
        if (MeWok && canBeatMiraWM())
        {
            premio = premio + premios[8] * aposta;
        }
        if (DuploTrianguloOk && canBeatDuploTriangulo())
        {
            premio = premio + premios[9] * aposta;
        }
        if (Perimetroo && canPisca())
        {
            premio = premio + premios[10] * aposta;
        }
        // A full card sets premio outright, discarding the lower pattern prizes added above. It
        // pays premios[11] times the bet, or the jackpot value when checkPremio paid the jackpot.
        if (bingo && !pagouAcumulado)
        {
            premio = premios[11] * aposta;
        }
        else if (bingo && pagouAcumulado)
        {
            premio = acumulado;
            print("o acumulado é " + acumulado);
        }
        // The prize text is the localized "Win" label followed by the amount, or empty when
        // nothing paid.
        if (premio > 0)
        {
            txtGanho.text = txtGanho.text = Idioma.Get("Win") + " " + premio.ToString();
        }
        else
        {
            txtGanho.text = string.Empty;
        }
        // Near-miss flags are recomputed one frame later by delayMarca, after this total is set.
        tirarMarcas = true;
        StartCoroutine(delayMarca());


    }
    /// <summary>
    /// Each canX guard returns false once the full card or a listed larger pattern has won.
    /// calculaPremio uses them to pay, and the marcou methods use them to flag near-misses.
    /// </summary>
    bool canPisca()
    {
        if (!bingo)
            return true;
        return false;
    }
    bool canPiscaX500()
    {
        if (!MeWok && !DuploTrianguloOk && !bingo)
            return true;
        return false;
    }
    bool canPiscaX200()
    {
        if (!DuploTrianguloOk && !Perimetroo && !bingo)
            return true;
        return false;
    }
    bool canPiscaX100()
    {
        if (!MeWok && !DuploTrianguloOk && !bingo)
            return true;
        return false;
    }
    bool canPiscaX10()
    {
        if (!bingo && !DuploTrianguloOk)
            return true;
        return false;
    }
    bool canBeatX750()
    {
        if (!MeWok && !DuploTrianguloOk && !bingo)
            return true;
        return false;
    }
    bool canBaetCruz()
    {
        if (!bingo && !Perimetroo && !DuploTrianguloOk)
            return true;
        return false;
    }
    bool canBeatV2()
    {
        if (!Piramideok && !Gradeok && !Wok && !MeWok && !DuploTrianguloOk && !bingo)
            return true;
        return false;
    }
    /// <summary>
    /// Every flag listed here belongs to a pattern whose cells include all five V cells.
    /// </summary>
    bool canBeatV()
    {
        if (!Trianguloz2ok && !Mok && !Gradeok && !MeWok && !DuploTrianguloOk && !bingo)
            return true;
        return false;
    }
    bool canBeatL1BeatL2()
    {
        if (!bingo && !Perimetroo && !DuploTrianguloOk)
            return true;
        return false;
    }
    bool canBeatLinha()
    {
        if (!bingo && !duplaOk && !bingoLinha2 && !bingoLinha3 && !Perimetroo && !DuploTrianguloOk && !Trianguloz2ok)
            return true;
        return false;
    }

    bool canBeatL2()
    {
        if (!bingo && !duplaOk && !bingoLinha1 && !bingoLinha3 && !Cruzok && !DuploTrianguloOk && !Perimetroo)
            return true;
        return false;
    }
    bool canBeatL3()
    {
        if (!bingo && !duplaOk && !bingoLinha1 && !bingoLinha2 && !Piramideok && !DuploTrianguloOk && !Perimetroo)
            return true;
        return false;
    }
    bool canBeatTriangulos()
    {
        if (!DuploTrianguloOk && !bingo)
            return true;
        return false;
    }
    bool canBeatDuploTriangulo()
    {
        if (!bingo)
            return true;
        return false;
    }
    bool canBeatMiraWM()
    {
        if (!bingo && !DuploTrianguloOk)
            return true;
        return false;
    }
    bool fezLinhas1e2()
    {
        if (bingoLinha1 && bingoLinha2)
            return true;
        return false;
    }
    bool fezLinhas2e3()
    {
        if (bingoLinha2 && bingoLinha3)
            return true;
        return false;
    }
    bool fezLinhas1e3()
    {
        if (bingoLinha1 && bingoLinha3)
            return true;
        return false;
    }

    bool bingoLinha1 = false;
    bool bingoLinha2 = false;
    bool bingoLinha3 = false;
    /// <summary>
    /// Refreshes the near-miss flags after calculaPremio. The calls run roughly from low to high
    /// prize, and a cell missing from several patterns keeps whichever value pisca wrote last.
    /// </summary>
    IEnumerator delayMarca()
    {
        tirarMarcas = false;
        // Waits one frame before re-flagging.
        yield return 0;
        marcouV();
        marcouV2();
        marcouCruz();
        marcouTriangulo();
        marcouPiramide();
        marcouGrade();
        marcouQuadrado();
        marcouM();
        marcouW();
        // Rows are checked for a near-miss here only when exactly one line is won; then each of
        // the other two can complete a dupla.
        if (bingoLinha1 || bingoLinha2 || bingoLinha3)
        {
            if (bingoLinha1 && !bingoLinha2 && !bingoLinha3)
            {
                marcouLinha2();
            }
            if (bingoLinha1 && !bingoLinha2 && !bingoLinha3)
            {
                marcouLinha3();
            }
            if (bingoLinha2 && !bingoLinha1 && !bingoLinha3)
            {
                marcouLinha1();
            }
            if (bingoLinha2 && !bingoLinha1 && !bingoLinha3)
            {
                marcouLinha3();
            }
            if (bingoLinha3 && !bingoLinha1 && !bingoLinha2)
            {
                marcouLinha1();
            }
            if (bingoLinha3 && !bingoLinha1 && !bingoLinha2)
            {
                marcouLinha2();
            }
        }
        marcouMira();
        marcouDuploTriangulo();
        MarcouPerimetro();
        MarcouBingo();
    }

    /// <summary>
    /// Evaluates the card after a daub. A full card is tested first and pays immediately. Otherwise
    /// each pattern is tested in descending prize order, waiting out any running pause before each
    /// test. The run ends with calculaPremio.
    /// </summary>
    IEnumerator checkPremio()
    {
        checando++;
        premio = 0;
        // Short-circuit: once bingo is set, MarcouBingo is not called again here.
        if (!bingo && MarcouBingo())
        {

            bingo = true;
            // Queued pauses are dropped so the bingo sound starts a fresh pause of its own.
            removeLines(); pausas.Clear();
            CancelInvoke("removePausa");
            pausado = false;
            ganhouBingo();
            temExtra = false;
            melado = false;
            // conta counts draws including this one, so a full card on the 29th draw pays the
            // jackpot and on the 30th it pays premios[11] * aposta.
            if (conta < 30 && acumuladoOn)
            {
                pagouAcumulado = true;
                removeLines();
                premio = acumulado;
                playCtl(sndAcumulado);
                StartCoroutine(waitPause(sndAcumulado.length));
            }
            else
            {
                playCtl(sndBingo);
                StartCoroutine(waitPause(sndBingo.length));
            }
            linhaBingoM.SetActive(false);
            linhaBingo.SetActive(true);
            fazFade(BingoPattern, 11);

            // calculaPremio runs again at the end of this coroutine and sets the final text.
            if (premio > 0)
            {
                txtGanho.text = Idioma.Get("Win") + " " + premio.ToString();
            }
            else
            {
                txtGanho.text = string.Empty;
            }
        }
        else
        {
            // When bingo is already set, every guard below returns false, so this branch only
            // waits and then recalculates.
            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // Each test checks its flag first so a pattern pays only once. It then runs the marcou
            // method, which also refreshes that pattern's near-miss flag, and finally the canX
            // guard.
            if (!Perimetroo && MarcouPerimetro() && canPisca())
            {

                Perimetroo = true;
                linhaPerimetro.SetActive(true);
                linhaPerimetroM.SetActive(false);
                playCtl(sndPerimetro);
                fazFade(PerimetroPattern, 10);

                StartCoroutine(waitPause(sndPerimetro.length));
                linha1.SetActive(false);
                linha3.SetActive(false);

            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!DuploTrianguloOk && marcouDuploTriangulo() && canBeatDuploTriangulo())
            {

                DuploTrianguloOk = true;
                linhaDuploTriangulo.SetActive(true);
                linhaDuploTrianguloM.SetActive(false);
                linhaDuploTriangulo.SetActive(true);
                playCtl(sndDuploTriangulo);
                fazFade(DuploTrianguloPattern, 9);

                linha1.SetActive(false);
                linha3.SetActive(false);
                linhaTriangulo.SetActive(false);
                linhaTriangulo2.SetActive(false);
                linhaV.SetActive(false);
                linhaV2.SetActive(false);
                linhaQuadrado.SetActive(false);

                StartCoroutine(waitPause(sndDuploTriangulo.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!MeWok && marcouMira() && canBeatMiraWM())
            {

                MeWok = true;
                linhaMW.SetActive(true);
                linhaMWM.SetActive(false);
                fazFade(MiraPattern, 8);
                playCtl(sndMW);
                saiu2X = true;
                print("Saiu 2x");

                StartCoroutine(waitPause(sndMW.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // Two completed rows pay the dupla at index 7 once. Each completed row is then settled
            // and drawn.
            if (canBeatL1BeatL2())
            {
                if ((!duplaOk && marcouLinha1() && marcouLinha2()) || (!duplaOk && marcouLinha1() && marcouLinha3()) || (!duplaOk && marcouLinha3() && marcouLinha2()))
                {

                    duplaOk = true;
                    // All three rows can be complete here, and each complete one is settled.
                    if (marcouLinha1())
                    {
                        fazFade(L1Pattern, 7);
                        linha1.SetActive(true);
                        linha1M.SetActive(false);
                    }
                    if (marcouLinha2())
                    {
                        fazFade(L2Pattern, 7);
                        linha2.SetActive(true);
                        linha2M.SetActive(false);
                    }
                    if (marcouLinha3())
                    {
                        fazFade(L3Pattern, 7);
                        linha3.SetActive(true);
                        linha3M.SetActive(false);
                    }
                    playCtl(sndDupla);

                    StartCoroutine(waitPause(sndDupla.length));
                }
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Wok && marcouW() && canBeatX750())
            {

                Wok = true;
                linhaW.SetActive(true);
                linhaWM.SetActive(false);
                playCtl(sndW);
                fazFade(WPattern, 6);
                StartCoroutine(waitPause(sndW.length));

            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Mok && marcouM() && canPiscaX100())
            {

                Mok = true;
                linhaM.SetActive(true);
                linhaMM.SetActive(false);
                fazFade(MPattern, 6);
                playCtl(sndM);

                StartCoroutine(waitPause(sndM.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Quadradook && marcouQuadrado() && canPiscaX200())
            {

                Quadradook = true;
                linhaQuadrado.SetActive(true);
                linhaQuadradoM.SetActive(false);
                playCtl(sndQuadrado);
                fazFade(QuadradoPattern, 5);

                StartCoroutine(waitPause(sndQuadrado.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Gradeok && marcouGrade() && canPiscaX500())
            {

                Gradeok = true;
                linhaXX.SetActive(true);
                linhaXXM.SetActive(false);
                playCtl(sndXX);
                fazFade(GradePattern, 4);

                StartCoroutine(waitPause(sndXX.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Piramideok && marcouPiramide() && canPiscaX10())
            {

                Piramideok = true;
                linhaTriangulo.SetActive(true);
                linhaPiramideM.SetActive(false);
                playCtl(sndTriangulo);
                fazFade(PiramidePattern, 3);

                StartCoroutine(waitPause(sndTriangulo.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Trianguloz2ok && marcouTriangulo() && canBeatTriangulos())
            {

                Trianguloz2ok = true;
                linhaTriangulo2.SetActive(true);
                linhaTrianguloM.SetActive(false);
                playCtl(sndTriangulo);
                fazFade(TrianguloPattern, 3);

                StartCoroutine(waitPause(sndTriangulo.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Cruzok && marcouCruz() && canBaetCruz())
            {

                Cruzok = true;
                linhaCruz.SetActive(true);
                linhaCruzM.SetActive(false);
                playCtl(sndCruz);
                fazFade(CruzPattern, 2);

                StartCoroutine(waitPause(sndCruz.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!V2ok && marcouV2() && canBeatV2())
            {

                V2ok = true;
                linhaV2.SetActive(true);
                linhaV2M.SetActive(false);
                playCtl(sndV2);
                fazFade(V2Pattern, 1);

                StartCoroutine(waitPause(sndV2.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!Vok && marcouV() && canBeatV())
            {

                Vok = true;
                linhaV.SetActive(true);
                linhaVM.SetActive(false);
                playCtl(sndV);
                fazFade(VPattern, 1);

                StartCoroutine(waitPause(sndV.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // Single lines are tested last, after any dupla, so a second completed row pays as a
            // dupla and not as a line.
            if (!bingoLinha1 && marcouLinha1() && canBeatLinha())
            {

                bingoLinha1 = true;
                linha1.SetActive(true);
                linha1M.SetActive(false);
                playCtl(sndLinha);
                fazFade(L1Pattern, 0);
                StartCoroutine(waitPause(sndLinha.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!bingoLinha2 && marcouLinha2() && canBeatL2())
            {

                bingoLinha2 = true;
                linha2.SetActive(true);
                linha2M.SetActive(false);
                playCtl(sndLinha);
                fazFade(L2Pattern, 0);
                StartCoroutine(waitPause(sndLinha.length));
            }

            while (pausado)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (!bingoLinha3 && marcouLinha3() && canBeatL3())
            {

                bingoLinha3 = true;
                linha3.SetActive(true);
                linha3M.SetActive(false);
                playCtl(sndLinha);
                StartCoroutine(waitPause(sndLinha.length));
                fazFade(L3Pattern, 0);
            }
        }

        while (pausado)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // Runs after the last pause ends, so the prize text updates only after all win sounds have
        // played.
        calculaPremio();
        // Once checando is back to 0, premio holds the card's final prize.
        checando--;
    }

}
