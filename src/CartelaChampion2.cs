/*
 * Tracks one bingo-style card of numbered cells. Each drawn number passed to Check marks the
 * matching cell, then re-scores every prize pattern (full card, five lines, perimeter, two
 * diagonals, X, T, four corners) as complete or one cell away. Completed patterns are latched so
 * each pays once, and win flags feed getFinalPrize, which returns only the highest-ranked prize.
 * The one-away flags drive BestMagic, temExtra and extraPrice, so read those after Check. Toggle
 * closes the card, which stops marking and zeroes its prize; ResetCartela clears per-round state
 * but keeps bet, pot and open state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CartelaChampion2 : MonoBehaviour
{
    public GameObject winDisplay;
    public Text winText;
    public AudioClip[] prizeSounds;
    public AudioSource prizeSource;
    public Text txtOn;
    public Text txtOff;
    public Color colorOn;
    public Color colorOff;
    public Image bgImage;
    public Sprite[] bgs;
    public GameObject[] onObjects;
    public PedraCH2[] pedras;
    public Color corMarcado = Color.blue;
    public Color cornormal = Color.white;
    /// <summary>
    /// Not serialized, so every instance starts open regardless of inspector data.
    /// </summary>
    [NonSerialized]
    public bool isOpen = true;

	/// <summary>
	/// By usage in Check: 0 diagonal, 1 four corners, 2 two lines, 3 X or T, 4 three lines, 5
	/// perimeter, 6 four lines, 7 full card or X plus perimeter; each is multiplied by _bet.
	/// </summary>
	private int[] _premios = Champion2Math.Premios;
	/// <summary>
	/// Per-prize-id weights for the extra calculation: ids 6 and 7 weigh 3, 4 and 5 weigh 2, 2 and
	/// 3 weigh 1, 0 and 1 weigh 0; e.g. premioBase for id 5 is 2.
	/// </summary>
	private int[] _prizeIds = new int[] { 0, 0, 1, 1, 2, 2, 3, 3 };
	/// <summary>
	/// Fractions of the bet added by calculaAdicional, indexed by prize id; ids 0 and 1 add
	/// nothing.
	/// </summary>
	private float[] _prizeExtraPercent = new float[] { 0f, 0f, 0.3f, 0.3f, 0.4f, 0.4f, 0.5f, 0.5f };

    private int _bet = 1;
    /// <summary>
    /// Accumulated pot, paid instead of the full-card prize when larger (see _getFinalPrice).
    /// </summary>
    private int _acumulado = 0;
    
    void _playPrizeSound(int premioId)
    {
        // A missing clip or out-of-range id only logs and skips the sound; id 8, the pot win,
        // needs at least nine clips.
        if (prizeSounds == null || premioId < 0 || premioId >= prizeSounds.Length || prizeSounds[premioId] == null)
        {
            Debug.LogWarning("CartelaChampion2: sem som cadastrado para o premio " + premioId);
            return;
        }
        // Copies the effects mute state at each play so prize sounds follow the global mute.
        prizeSource.mute = AudioManagerCH2.instance.effectsSource.mute;
        prizeSource.PlayOneShot(prizeSounds[premioId]);
    }

    /// <summary>
    /// Reports whether a prize clip is still playing on this card.
    /// </summary>
    public bool anySound()
    {
        if (!isOpen) { return false; } // fechada = quieta, mesmo que ainda marque

        return prizeSource.isPlaying;
    }

    /// <summary>
    /// When true, a completed full card pays the pot with sound 8 instead of the regular full-card
    /// prize.
    /// </summary>
    public bool isJackpot = false;
    public int extraPrice = 0;
    public bool pagouAcumulado = false;
    /// <summary>
    /// Each pattern is a list of indices into pedras, scored by _checkJackpot.
    /// </summary>
    static readonly int[] bingo = Champion2Math.FullPattern;
    static readonly int[] t = Champion2Math.TPattern;
    static readonly int[] perimetro = Champion2Math.PerimetroPattern;
    static readonly int[] diagonal1 = Champion2Math.Diagonal1Pattern;
    static readonly int[] diagonal2 = Champion2Math.Diagonal2Pattern;
    static readonly int[] x = Champion2Math.XPattern;
    static readonly int[] l1 = Champion2Math.L1Pattern;
    static readonly int[] l2 = Champion2Math.L2Pattern;
    static readonly int[] l3 = Champion2Math.L3Pattern;
    static readonly int[] l4 = Champion2Math.L4Pattern;
    static readonly int[] l5 = Champion2Math.L5Pattern;
    static readonly int[] fourCorners = Champion2Math.FourCornersPattern;
    /// <summary>
    /// Completion flags: once set, Check stops re-scoring that pattern, so it stays won until
    /// ResetCartela.
    /// </summary>
    private bool l1_flag;
    private bool l2_flag;
    private bool l3_flag;
    private bool l4_flag;
    private bool l5_flag;
    private bool perimetro_flag;
    private bool diagonalOne_flag;
    private bool diagonalTwo_flag;
    private bool x_flag;
    private bool corners_flag;
    private bool bingo_flag;
    private bool Tflag;
    /// <summary>
    /// Guards that let each prize block in Check fire and play its sound once per round.
    /// </summary>
    private bool _duasLinhasJaConsolidado;
    private bool _tresLinhasJaConsolidado;
    private bool _quatroLinhasJaConsolidado;
    private bool _perimetroJaConsolidado;
    private bool _diagonal1JaConsolidado;
    private bool _diagonal2JaConsolidado;
    private bool _xJaConsolidado;
    private bool _cornersJaConsolidado;
    private bool _tJaConsolidado;
    private bool _meladoJaConsolidado;
    /// <summary>
    /// True while a pattern is exactly one unmarked cell from complete; the call that completes it
    /// sets this false.
    /// </summary>
    private bool l1_ready_flag;
    private bool l2_ready_flag;
    private bool l3_ready_flag;
    private bool l4_ready_flag;
    private bool l5_ready_flag;
    private bool perimetro_ready_flag;
    private bool diagonal1_ready_flag;
    private bool diagonal2_ready_flag;
    private bool x_ready_flag;
    private bool corners_ready_flag;
    private bool bingo_ready_flag;
    private bool T_ready_flag;
    /// <summary>
    /// X complete with perimeter one away, or the reverse, while the full card is neither complete
    /// nor one away.
    /// </summary>
    private bool _melado;
    /// <summary>
    /// Win flags read by getFinalPrize in priority order.
    /// </summary>
    private bool _acumuladoGanho;
    private bool _jackpotGanho;
    private bool _perimetroEarly;
    private bool _diagonalEarly;
    private bool _xOuTEarly;
    private bool _cornersEarly;
    private bool _quatroLinhas;
    private bool _tresLinhas;
    private bool _duasLinhas;
    /// <summary>
    /// Written by Check on each prize; getFinalPrize recomputes from the win flags and does not
    /// read it.
    /// </summary>
    private int _finalprice;

    void Start()
    {
        winDisplay.SetActive(false);
    }

    /// <summary>
    /// Restores cell colours, hides magic highlights and clears every per-round flag and amount;
    /// _bet, _acumulado and isOpen keep their values.
    /// </summary>
    public void ResetCartela()
    {
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].setNormal(cornormal);
            pedras[i].showBestMagicNumber(false);
        }

        l1_flag = l2_flag = l3_flag = l4_flag = l5_flag = perimetro_flag = false;
        diagonalOne_flag = diagonalTwo_flag = x_flag = corners_flag = bingo_flag = Tflag = false;
        _duasLinhasJaConsolidado = _tresLinhasJaConsolidado = _quatroLinhasJaConsolidado = false;
        _perimetroJaConsolidado = _diagonal1JaConsolidado = _diagonal2JaConsolidado = _xJaConsolidado = false;
        _cornersJaConsolidado = _tJaConsolidado = _meladoJaConsolidado = false;
        l1_ready_flag = l2_ready_flag = l3_ready_flag = l4_ready_flag = l5_ready_flag = perimetro_ready_flag = false;
        diagonal1_ready_flag = diagonal2_ready_flag = x_ready_flag = corners_ready_flag = bingo_ready_flag = T_ready_flag = false;
        _acumuladoGanho = _jackpotGanho = _perimetroEarly = _diagonalEarly = _xOuTEarly = _cornersEarly = false;
        _quatroLinhas = _tresLinhas = _duasLinhas = false;
        _finalprice = 0;
        extraPrice = 0;
        winDisplay.SetActive(false);
        _melado = false;
        pagouAcumulado = false;
        isJackpot = false;
    }

    /// <summary>
    /// The bet multiplies every prize; bet and pot both survive ResetCartela.
    /// </summary>
    public void setBet(int bet, int acumulado)
    {
        _bet = bet;
        _acumulado = acumulado;
    }

    public void enableJackpot(bool enable)
    {
        isJackpot = enable;
    }

    /// <summary>
    /// Counts marked cells, counting repeated indices once: for {0,4,4,20} with 0 and 4 marked,
    /// total is 3 and marcadas 2, so completo is false and faltaUma true. An empty pattern comes
    /// out complete. Returns the marked count.
    /// </summary>
    private int _checkJackpot(int[] pattern, out bool completo, out bool faltaUma)
    {
        int total = 0;
        int marcadas = 0;
        for (int i = 0; i < pattern.Length; i++)
        {
            int idx = pattern[i];
            bool repetido = false;
            // Scans earlier entries so a duplicate index is skipped rather than counted twice.
            for (int j = 0; j < i; j++)
            {
                if (pattern[j] == idx)
                {
                    repetido = true;
                    break;
                }
            }
            if (repetido) continue;

            total++;
            if (pedras[idx].isMarked) marcadas++;
        }
        completo = marcadas == total;
        faltaUma = marcadas == total - 1;
        return marcadas;
    }

    public void setAcumulado(int acumulado)
    {
        _acumulado = acumulado;
    }

    /// <summary>
    /// Marks the first cell holding the number, then re-scores patterns and pays newly completed
    /// ones. A number not on the card marks nothing but still re-scores. Several prizes can fire in
    /// one call, each with its own sound, and the call ends by recomputing _melado and extraPrice.
    /// </summary>
    public void Check(int thisNumerro)
    {
        // After a full card, or while the card is closed, drawn numbers are ignored.
        if (bingo_flag || !isOpen) return;
        for (int i = 0; i < pedras.Length; i++)
        {
            if (pedras[i].numero == thisNumerro)
            {
                pedras[i].setMarcado(corMarcado);
                break;
            }
        }


        // The full card is re-scored on every call and, once complete, returns before any smaller
        // pattern is checked.
        _checkJackpot(bingo, out bingo_flag, out bingo_ready_flag);
        if (bingo_flag)
        {
            if (isJackpot)
            {
                _playPrizeSound(8);
                _finalprice = _getFinalPrice();
                _setMarked(bingo);
                _acumuladoGanho = true;
                pagouAcumulado = true;
                return;
            }
            
            _playPrizeSound(7);
            _finalprice = _premios[7] * _bet;
            _setMarked(bingo);
            _jackpotGanho = true;
            return;
        }

        // Won patterns are skipped, keeping their flags latched and their ready flags false.
        if (!l1_flag)
            _checkJackpot(l1, out l1_flag, out l1_ready_flag);
        if (!l2_flag)
            _checkJackpot(l2, out l2_flag, out l2_ready_flag);
        if (!l3_flag)
            _checkJackpot(l3, out l3_flag, out l3_ready_flag);
        if (!l4_flag)
            _checkJackpot(l4, out l4_flag, out l4_ready_flag);
        if (!l5_flag)
            _checkJackpot(l5, out l5_flag, out l5_ready_flag);
        if (!perimetro_flag)
            _checkJackpot(perimetro, out perimetro_flag, out perimetro_ready_flag);
        if (!diagonalOne_flag)
            _checkJackpot(diagonal1, out diagonalOne_flag, out diagonal1_ready_flag);
        if (!diagonalTwo_flag)
            _checkJackpot(diagonal2, out diagonalTwo_flag, out diagonal2_ready_flag);
        if (!Tflag)
            _checkJackpot(t, out Tflag, out T_ready_flag);
        if (!x_flag)
            _checkJackpot(x, out x_flag, out x_ready_flag);
        if (!corners_flag)
            _checkJackpot(fourCorners, out corners_flag, out corners_ready_flag);

        // X + perimetro juntos pagam como melado
        if (x_flag && perimetro_flag && !_meladoJaConsolidado)
        {
            // Fires even when X or perimeter was already paid alone, so a later pair is upgraded
            // to the full-card prize.
            _playPrizeSound(7);
            _finalprice = _premios[7] * _bet;
            _setMarked(x);
            _setMarked(perimetro);
            _perimetroJaConsolidado = true;
            _xJaConsolidado = true;
            _meladoJaConsolidado = true;
            _jackpotGanho = true;
        }

        // Perimeter alone pays only while X is incomplete; if both finish in the same call only
        // the combined block above pays.
        if (perimetro_flag && !x_flag && !_perimetroJaConsolidado)
        {
            _playPrizeSound(5);
            _finalprice = _premios[5] * _bet;
            _setMarked(perimetro);
            _perimetroJaConsolidado = true;
            _perimetroEarly = true;
        }

        if (x_flag && !perimetro_flag && !_xJaConsolidado)
        {
            _playPrizeSound(3);
            _finalprice = _premios[3] * _bet;
            _setMarked(x);
            _xJaConsolidado = true;
            _xOuTEarly = true;
        }

        // Counts completed lines. The else-if chain pays one tier per call, so a jump that skips a
        // tier pays only the tier reached, and five lines match no tier.
        int qtyLinha = 0;
        if (l1_flag) qtyLinha++;
        if (l2_flag) qtyLinha++;
        if (l3_flag) qtyLinha++;
        if (l4_flag) qtyLinha++;
        if (l5_flag) qtyLinha++;
        if (qtyLinha == 4 && !_quatroLinhasJaConsolidado)
        {
            _quatroLinhasJaConsolidado = true;
            _playPrizeSound(6);
            _finalprice = _premios[6] * _bet;
            if (l1_flag) _setMarked(l1);
            if (l2_flag) _setMarked(l2);
            if (l3_flag) _setMarked(l3);
            if (l4_flag) _setMarked(l4);
            if (l5_flag) _setMarked(l5);
            _quatroLinhas = true;
        }
        else if (qtyLinha == 3 && !_tresLinhasJaConsolidado)
        {
            _tresLinhasJaConsolidado = true;
            _playPrizeSound(4);
            _finalprice = _premios[4] * _bet;
            if (l1_flag) _setMarked(l1);
            if (l2_flag) _setMarked(l2);
            if (l3_flag) _setMarked(l3);
            if (l4_flag) _setMarked(l4);
            if (l5_flag) _setMarked(l5);
            _tresLinhas = true;
        }
        else if (qtyLinha == 2 && !_duasLinhasJaConsolidado)
        {
            _duasLinhasJaConsolidado = true;
            _playPrizeSound(2);
            _finalprice = _premios[2] * _bet;
            if (l1_flag) _setMarked(l1);
            if (l2_flag) _setMarked(l2);
            if (l3_flag) _setMarked(l3);
            if (l4_flag) _setMarked(l4);
            if (l5_flag) _setMarked(l5);
            _duasLinhas = true;
        }

        // Diagonals pay only while X is incomplete; each diagonal pays once and both set
        // _diagonalEarly.
        if (diagonalOne_flag && !x_flag && !_diagonal1JaConsolidado)
        {
            _diagonalEarly = true;
            _playPrizeSound(0);
            _finalprice = _premios[0] * _bet;
            _setMarked(diagonal1);
            _diagonal1JaConsolidado = true;
        }

        if (diagonalTwo_flag && !x_flag && !_diagonal2JaConsolidado)
        {
            _diagonalEarly = true;
            _playPrizeSound(0);
            _finalprice = _premios[0] * _bet;
            _setMarked(diagonal2);
            _diagonal2JaConsolidado = true;
        }

        if (corners_flag && !_cornersJaConsolidado)
        {
            _cornersEarly = true;
            _cornersJaConsolidado = true;
            _playPrizeSound(1);
            _finalprice = _premios[1] * _bet;
            _setMarked(fourCorners);
        }

        if (Tflag && !_tJaConsolidado)
        {
            _xOuTEarly = true;
            _playPrizeSound(3);
            _finalprice = _premios[3] * _bet;
            _setMarked(t);
            _tJaConsolidado = true;
        }
        // && binds tighter than ||, so this reads (perimeter done, X one away) or (X done,
        // perimeter one away), each requiring the full card neither done nor one away.
        _melado = perimetro_flag && x_ready_flag && !bingo_flag && !bingo_ready_flag || x_flag && perimetro_ready_flag && !bingo_flag && !bingo_ready_flag;
        _updateExtraPrice();
    }

    /// <summary>
    /// Returns a new array of the cell numbers in pedras order.
    /// </summary>
    public int[] GetNumeros()
    {
        int[] x = new int[pedras.Length];
        for (int i = 0; i < pedras.Length; i++)
        {
            x[i] = pedras[i].numero;
        }

        return x;
    }

    /// <summary>
    /// Returns the first unmarked cell in pattern order, or null when all are marked; creditos is
    /// left for the caller.
    /// </summary>
    private MeladoCH2 _findMeladoCandidate(int[] pattern)
    {
        MeladoCH2 best = null;
        foreach (int idx in pattern)
        {
            if (!pedras[idx].isMarked)
            {
                best = new MeladoCH2();
                best.numero = pedras[idx].numero;
                best.pedra = idx;
                best.pedraCls = pedras[idx];
                break;
            }
        }
        return best;
    }

    /// <summary>
    /// Keeps the current best unless this pattern is one away and its prize times _bet is strictly
    /// higher, so ties go to the pattern offered first.
    /// </summary>
    private MeladoCH2 _maxGapCandidate(MeladoCH2 best, bool readyFlag, int[] pattern, int creditsPerUnit)
    {
        if (!readyFlag) return best;
        MeladoCH2 candidate = _findMeladoCandidate(pattern);
        if (candidate == null) return best;
        candidate.creditos = creditsPerUnit * _bet;
        if (best == null || candidate.creditos > best.creditos) return candidate;
        return best;
    }

    /// <summary>
    /// Suggests the one cell whose marking pays most, trying one-away patterns in a fixed order:
    /// full card, melado pair, lines, perimeter, X, T, corners, diagonals. Returns null when
    /// nothing is one away.
    /// </summary>
    public MeladoCH2 BestMagic()
    {
        MeladoCH2 best = null;

        int qtyLinha = 0;
        if (l1_flag) qtyLinha++;
        if (l2_flag) qtyLinha++;
        if (l3_flag) qtyLinha++;
        if (l4_flag) qtyLinha++;
        if (l5_flag) qtyLinha++;

        best = _maxGapCandidate(best, bingo_ready_flag, bingo, _premios[7]);
        if (_melado)
        {
            if (perimetro_flag)
                best = _maxGapCandidate(best, x_ready_flag, x, _premios[7]);
            else if (x_flag)
                best = _maxGapCandidate(best, perimetro_ready_flag, perimetro, _premios[7]);
        }

        // Another line moves to the next tier: with 2 lines done a third pays _premios[4]; with 3
        // or more, _premios[6].
        if (qtyLinha >= 2)
        {
            int fullLinePrize = qtyLinha >= 3 ? _premios[6] : _premios[4];
            best = _maxGapCandidate(best, l1_ready_flag, l1, fullLinePrize);
            best = _maxGapCandidate(best, l2_ready_flag, l2, fullLinePrize);
            best = _maxGapCandidate(best, l3_ready_flag, l3, fullLinePrize);
            best = _maxGapCandidate(best, l4_ready_flag, l4, fullLinePrize);
            best = _maxGapCandidate(best, l5_ready_flag, l5, fullLinePrize);
        }

        best = _maxGapCandidate(best, perimetro_ready_flag, perimetro, _premios[5]);
        best = _maxGapCandidate(best, x_ready_flag, x, _premios[3]);
        best = _maxGapCandidate(best, T_ready_flag, t, _premios[3]);
        best = _maxGapCandidate(best, corners_ready_flag, fourCorners, _premios[1]);
        best = _maxGapCandidate(best, diagonal1_ready_flag, diagonal1, _premios[0]);
        best = _maxGapCandidate(best, diagonal2_ready_flag, diagonal2, _premios[0]);

        return best;
    }

    /// <summary>
    /// True while the card is open, not full, and a higher prize is one cell away: full card,
    /// melado, perimeter, or another line once two are done.
    /// </summary>
    public bool temExtra()
    {
        if (bingo_flag || !isOpen) return false;

        if (bingo_ready_flag || _melado) return true;
        if (perimetro_ready_flag) return true;

        int qtyLinha = 0;
        if (l1_flag) qtyLinha++;
        if (l2_flag) qtyLinha++;
        if (l3_flag) qtyLinha++;
        if (l4_flag) qtyLinha++;
        if (l5_flag) qtyLinha++;

        if (qtyLinha >= 2 && (l1_ready_flag || l2_ready_flag || l3_ready_flag || l4_ready_flag || l5_ready_flag))
            return true;

        return false;
    }

    public int GetExtraPrice()
    {
        return extraPrice;
    }

    // Conjuntos de pedras por padrao (indices no vetor pedras).
    private HashSet<int> _asSet(int[] arr)
    {
        HashSet<int> s = new HashSet<int>();
        for (int i = 0; i < arr.Length; i++) s.Add(arr[i]);
        return s;
    }

    private HashSet<int> _unionSet(params int[][] patterns)
    {
        HashSet<int> s = new HashSet<int>();
        for (int p = 0; p < patterns.Length; p++)
        {
            for (int i = 0; i < patterns[p].Length; i++) s.Add(patterns[p][i]);
        }
        return s;
    }

    // true se todas as pedras de 'sub' estao contidas em 'super' (sub incluido)
    private bool _isSubset(HashSet<int> sub, HashSet<int> super)
    {
        if (sub.Count > super.Count) return false;
        foreach (int item in sub)
        {
            if (!super.Contains(item)) return false;
        }
        return true;
    }

    /// <summary>
    /// Drops candidate i when its cells lie inside another candidate's with higher premioBase, or
    /// when both sets and bases are equal and the other key sorts ordinally later, so one of two
    /// identical sets survives. If the perimeter lay inside the full set, MeladoPerimetro (base 2)
    /// would drop beside MeladoFull (base 3).
    /// </summary>
    private List<_PremioCandidato> _aplicarRecursoExtra(List<_PremioCandidato> candidatos)
    {
        bool[] descartado = new bool[candidatos.Count];

        for (int i = 0; i < candidatos.Count; i++)
        {
            // A discarded candidate is neither tested again nor able to discard others.
            if (descartado[i]) continue;
            for (int j = 0; j < candidatos.Count; j++)
            {
                if (i == j || descartado[j]) continue;

                bool iSubsetJ = _isSubset(candidatos[i].pedras, candidatos[j].pedras);
                if (!iSubsetJ) continue;

                if (candidatos[j].premioBase > candidatos[i].premioBase)
                {
                    descartado[i] = true;
                    break;
                }
                else if (candidatos[j].premioBase == candidatos[i].premioBase)
                {
                    bool mesmoConjunto = candidatos[i].pedras.Count == candidatos[j].pedras.Count && _isSubset(candidatos[j].pedras, candidatos[i].pedras);
                    if (mesmoConjunto && string.CompareOrdinal(candidatos[j].key, candidatos[i].key) > 0)
                    {
                        descartado[i] = true;
                        break;
                    }
                }
            }
        }

        List<_PremioCandidato> r = new List<_PremioCandidato>();
        for (int i = 0; i < candidatos.Count; i++)
        {
            if (!descartado[i]) r.Add(candidatos[i]);
        }
        return r;
    }

    /// <summary>
    /// Builds one candidate per extra chance from the ready flags, each carrying its prize id, its
    /// _prizeIds weight and its cell set.
    /// </summary>
    private List<_PremioCandidato> _coletarCandidatos()
    {
        List<_PremioCandidato> c = new List<_PremioCandidato>();

        if (bingo_ready_flag)
            c.Add(new _PremioCandidato { key = "MeladoFull", premioId = 7, premioBase = _prizeIds[7], pedras = _asSet(bingo) });

        if (perimetro_ready_flag)
            c.Add(new _PremioCandidato { key = "MeladoPerimetro", premioId = 5, premioBase = _prizeIds[5], pedras = _asSet(perimetro) });

        // With the perimeter done the missing piece is X; otherwise it is the perimeter.
        if (_melado)
            c.Add(new _PremioCandidato { key = "MeladoBingoAlt", premioId = 7, premioBase = _prizeIds[7], pedras = _asSet(perimetro_flag ? x : perimetro) });

        int qtyLinha = 0;
        if (l1_flag) qtyLinha++;
        if (l2_flag) qtyLinha++;
        if (l3_flag) qtyLinha++;
        if (l4_flag) qtyLinha++;
        if (l5_flag) qtyLinha++;
        int linhasNearReady = 0;
        List<int[]> readyPatterns = new List<int[]>();
        if (l1_ready_flag) { linhasNearReady++; readyPatterns.Add(l1); }
        if (l2_ready_flag) { linhasNearReady++; readyPatterns.Add(l2); }
        if (l3_ready_flag) { linhasNearReady++; readyPatterns.Add(l3); }
        if (l4_ready_flag) { linhasNearReady++; readyPatterns.Add(l4); }
        if (l5_ready_flag) { linhasNearReady++; readyPatterns.Add(l5); }

        // One-away lines compete as a single candidate whose cells are the union of those lines.
        if (qtyLinha >= 2 && linhasNearReady >= 1)
            c.Add(new _PremioCandidato { key = "MeladoMultiplasLinhas", premioId = 3, premioBase = _prizeIds[3], pedras = _unionSet(readyPatterns.ToArray()) });

        return c;
    }

    /// <summary>
    /// Recomputes extraPrice from zero as the sum of premioBase times _bet over surviving
    /// candidates; the full card one away alone at bet 2 gives 3 × 2 = 6.
    /// </summary>
    private void _updateExtraPrice()
    {
        extraPrice = 0;
        List<_PremioCandidato> cand = _coletarCandidatos();
        List<_PremioCandidato> h = _aplicarRecursoExtra(cand);
        for (int i = 0; i < h.Count; i++)
        {
            // Current candidates have ids 3, 5 or 7, so each passes this test.
            if (h[i].premioId >= 2) extraPrice += h[i].premioBase * _bet;
        }
    }

    /// <summary>Soma ao extraPrice sem alterar quais padroes estao marcados nem tocar som.</summary>
    public void calculaAdicional()
    {
        // Adds without resetting, so repeated calls between Checks stack; a surviving id 7
        // candidate at bet 10 adds 0.5 × 10 = 5.
        List<_PremioCandidato> cand = _coletarCandidatos();
        List<_PremioCandidato> h = _aplicarRecursoExtra(cand);
        for (int i = 0; i < h.Count; i++)
        {
            if (h[i].premioId >= 2) extraPrice += Mathf.RoundToInt(_prizeExtraPercent[h[i].premioId] * _bet);
        }
    }

    /// <summary>
    /// Shows the display only for a positive prize; a closed card yields 0 and stays hidden.
    /// </summary>
    public void showWinDisplay()
    {
        int final = getFinalPrize();

        if (winDisplay != null && final > 0)
        {
            winText.text = final.ToString();
            winDisplay.SetActive(true);
        }
    }

    /// <summary>
    /// Larger of pot and full-card prize: with _premios[7] 100 and bet 5 the base is 500, and a pot
    /// of 800 pays 800.
    /// </summary>
    private int _getFinalPrice()
    {
        int baseValue = _premios[7] * _bet;
        return _acumulado > baseValue ? _acumulado : baseValue;
    }

    /// <summary>
    /// Returns one prize, from the first win flag in this order, not a sum; perimeter outranks
    /// three lines, and diagonal is checked before corners.
    /// </summary>
    public int getFinalPrize()
    {
        if (!isOpen) return 0;
        if (_acumuladoGanho) return _getFinalPrice();
        if (_jackpotGanho) return _premios[7] * _bet;
        if (_quatroLinhas) return _premios[6] * _bet;
        if (_perimetroEarly) return _premios[5] * _bet;
        if (_tresLinhas) return _premios[4] * _bet;
        if (_xOuTEarly) return _premios[3] * _bet;
        if (_duasLinhas) return _premios[2] * _bet;
        if (_diagonalEarly) return _premios[0] * _bet;
        if (_cornersEarly) return _premios[1] * _bet;
        return 0;
    }

    /// <summary>
    /// Repaints each cell of the pattern through setFeito to show it as won.
    /// </summary>
    private void _setMarked(int[] desired)
    {
        foreach (int item in desired)
        {
            pedras[item].setFeito(corMarcado);
        }
    }
    void Update()
    {
    }

    /// <summary>
    /// bgs[0] is the open background and bgs[1] the closed one; the on and off labels swap colours
    /// and the audio manager gets the new state.
    /// </summary>
    public void Toggle(bool on)
    {
        isOpen = on;
        bgImage.sprite = bgs[isOpen ? 0 : 1];
        foreach(var obj in onObjects)
        {
            obj.SetActive(isOpen);
        }
        txtOn.color = isOpen ? colorOn : colorOff;
        txtOff.color = isOpen ? colorOff : colorOn;
        AudioManagerCH2.instance.ToglleCard(isOpen);
    }
    
    class _PremioCandidato
    {
        public string key;
        public int premioId;
        public int premioBase;
        public HashSet<int> pedras;
    }
}

/// <summary>
/// Holds a suggested cell: its index in pedras, its number, the cell object and the credits marking
/// it would pay.
/// </summary>
public class MeladoCH2 : IEquatable<MeladoCH2>
{
    int _pedra;
    int _creditos;
    int _id;
    int _numero;
    PedraCH2 _pedraCls;

    public MeladoCH2()
    {

    }

    public int pedra { get
        {
            return _pedra;
        }
        set
        {
            _pedra = value;
        }
    }
    public int creditos { get
        {
            return _creditos;
        }
        set
        {
            _creditos = value;
        }
    }
    public int id { get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    public int numero { get
        {
            return _numero;
        }
        set
        {
            _numero = value;
        }
    }
    public PedraCH2 pedraCls { get
        {
            return _pedraCls;
        }
        set
        {
            _pedraCls = value;
        }
    }

    /// <summary>
    /// Only pedra, creditos and id take part, so suggestions differing only in numero or pedraCls
    /// compare equal.
    /// </summary>
    public bool Equals(MeladoCH2 other)
    {
        if (ReferenceEquals(null, other)) return false;
        if (ReferenceEquals(this, other)) return true;

        return pedra == other.pedra && creditos == other.creditos && id == other.id;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as MeladoCH2);
    }

    public override int GetHashCode()
    {
        // Combines the same three fields as Equals with the 17/23 multiply-add scheme, keeping
        // hash and equality consistent.
        int hash = 17;
        hash = hash * 23 + pedra.GetHashCode();
        hash = hash * 23 + creditos.GetHashCode();
        hash = hash * 23 + id.GetHashCode();
        return hash;
    }
}
