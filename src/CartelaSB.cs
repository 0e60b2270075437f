/*
 * Scores one 15-cell card as numbers arrive through check. A matching cell is set in curPatern,
 * and checkPremio then tests fixed index patterns, from the full card down to single rows, turning
 * on overlays, playing sounds and starting ligaBloco for each pattern newly completed. A pattern
 * missing exactly one cell marks that cell in vm so the repeating doPiscada toggles it. It also
 * adds a pMelado to lstMelados, whose best credit bestMelado writes into txtPosP. calculaPremio
 * sums premios times aposta into premio, calculaExtra sums extras for near-missed patterns into
 * extraPrice, and Reset must run between cards to clear every flag and array.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using OPS.Obfuscator.Attribute;
using DG.Tweening;



[DoNotObfuscateClass]
public class CartelaSB : MonoBehaviour
{



    /// <summary>
    /// Indexed by pattern id 0 to 11, the same ids used by miniPremio, premios, extras,
    /// premioMelado and pbs; ligaBloco turns the entry for a completed id red.
    /// </summary>
    public Text[] txtPremios;
    /// <summary>
    /// One text per cell (0 to 14) that holds the credit value shown on a cell one short of a
    /// pattern; posPremio parses these, so only integer text or empty strings are written to them.
    /// </summary>
    public Text[] txtPosP;
    public miniPShow[] miniPremio;
    public GameObject coracao;

    /// <summary>
    /// Overlay objects switched on in checkPremio as patterns complete and all switched off again
    /// by escondeLinhas.
    /// </summary>
    public GameObject linha1;
    public GameObject linha2;
    public GameObject linha3;
    public GameObject perimetro;
    public GameObject duploTriangulo;
    public GameObject mw;
    public GameObject m;
    public GameObject w;
    public GameObject quadrado;
    public GameObject vduplo;
    public GameObject triangulo;
    public GameObject triangulo2;
    public GameObject cruz;
    public GameObject v1;
    public GameObject v2;

    /// <summary>
    /// Each sound is chosen in checkPremio by the pattern completed; anySound polls these to report
    /// whether any is still playing.
    /// </summary>
    public AudioSource sndBaixo;
    public AudioSource sndMedio;
    public AudioSource sndBingo;
    public AudioSource sndAcumulado;

    public AudioSource sndPerimetro;
    public AudioSource sndDW;
    public AudioSource sndDuploTriangulo;
    public AudioSource sndMW;
    public AudioSource sndLinhaDupla;
    public AudioSource sndM;
    public AudioSource sndW;

    /// <summary>
    /// Recomputed from zero in each checkPremio run by calculaExtra; calculaAdicional can add more
    /// on top between runs.
    /// </summary>
    public int extraPrice;
    /// <summary>
    /// Once temExtra sets this it stays true until Reset, even if extraPrice later drops back to
    /// aposta or below.
    /// </summary>
    public bool saiExtra;
    public bool pagouAcumulado;
    public Text txtPremio;
    /// <summary>
    /// Cell objects that animaBloco scales between 0.9 and 1 to pulse a completed pattern.
    /// </summary>
    public GameObject[] pedras;
    /// <summary>
    /// Cell labels; check finds a cell by comparing the drawn number's string form with this text,
    /// so setNum must fill them first.
    /// </summary>
    public Text[] num;
    public Animator[] numBG;
    public Animator cartelaAnim;
    int acumulado;
    /// <summary>
    /// True while an animaBloco coroutine is running; exposed through piscaG.
    /// </summary>
    bool piscaGanho;
    int premio;
    /// <summary>
    /// Multiplier applied to every premios, extras and adcional value; set by setAposta.
    /// </summary>
    int aposta = 1;
    /// <summary>
    /// Base payout per pattern id. For example, id 11 with aposta 3 gives 1500 × 3 = 4500.
    /// </summary>
    int[] premios = new int[] { 3, 3, 8, 10, 40, 40, 100, 100, 200, 500, 750, 1500 };
    /// <summary>
    /// Reset rebuilds this array with the same values.
    /// </summary>
    int[] extras = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 8, 16, 25, 50 };
    /// <summary>
    /// Read only by calculaAdicional, where the product with aposta is truncated to int: 0.3 × 1
    /// gives 0, and 0.3 × 4 = 1.2 gives 1.
    /// </summary>
    float[] adcional = new float[] { 0f, 0f, 0.3f, 0.3f, 0.4f, 0.4f, 0.5f, 0.5f, 0.5f, 1f, 1f, 3f };
    /// <summary>
    /// Per pattern id, the position inside that pattern's index array (not the cell number) of its
    /// single missing cell; -1 means none recorded.
    /// </summary>
    public int[] pbs = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    /// <summary>
    /// Cells that doPiscada should blink; pisca and piscavm set entries, and ligaBloco clears them
    /// once the cell's pattern completes.
    /// </summary>
    bool[] vm = new bool[15];
    /// <summary>
    /// Per pattern id, true while that pattern is one cell short; the marcou methods clear their
    /// entry once the pattern is complete.
    /// </summary>
    bool[] premioMelado = new bool[12];
    public List<pMelado> lstMelados = new List<pMelado>();
    /// <summary>
    /// Cells marked so far this card, indexed 0 to 14.
    /// </summary>
    bool[] curPatern = new bool[15];
    /// <summary>
    /// Cells are grouped by index mod 3: 0,3,6,9,12 form one row and 1,4,7,10,13 the next, so a
    /// cell's index is column × 3 + row.
    /// </summary>
    int[] fullPatern = new int[] {
        0, 3, 6, 9, 12,
        1, 4, 7, 10, 13,
       2, 5, 8, 11, 14
    };
    /// <summary>
    /// Every cell of the first and last rows plus 1 and 13, twelve cells in all.
    /// </summary>
    int[] perimetroPatern = new int[] {
        0, 3, 6, 9, 12,
        1,13,
       2, 5, 8, 11, 14
    };

    int[] dTrianguloPatern = new int[] {
        0, 3, 6, 9,12,
        4,10,
       2, 5, 8, 11, 14
    };

    /// <summary>
    /// Ten cells; mPatern and wPatern below have nine each, and v and v2 have five each.
    /// </summary>
    int[] mwPatern = new int[] {
        0,   6,  12,
          1,4,10, 13,
        2,    8,  14
    };
    int[] l1Patern = new int[] {
        0, 3, 6, 9, 12
    };
    int[] l2Patern = new int[] {
        1, 4, 7, 10, 13
    };
    int[] l3Patern = new int[] {
        2, 5, 8, 11, 14
    };
    int[] mPatern = new int[] {
        0,1,2,
        4,
        8,10,
        12,13,14
    };
    int[] wPatern = new int[] {
        0,1,2,
        4,
        6,10,
        14,13,12
    };
    int[] v2Patern = new int[] {
        6,
        4,10,
        2,
        14
    };
    int[] vPatern = new int[] {
        0,
        12,
        4,10,
        8
    };
    int[] cruzPatern = new int[] {
        6,
        1,
        4,7,10,13,
        8
    };
    int[] triPatern = new int[] {
        6,
     4,    10,
           2,
       5,  8,
          11,
         14
    };
    int[] quadPatern = new int[] {
        3,6,9,
        4,   10,
        5,8,11
    };

    /// <summary>
    /// Starts with coracao hidden; it is shown by check only after melada becomes true.
    /// </summary>
    private void Awake()
    {
        coracao.SetActive(false);
    }
    /// <summary>
    /// melada becomes true in marcouCheia as soon as the card is one cell short, and only Reset
    /// clears it.
    /// </summary>
    public bool filar()
    {
        return melada;
    }
    public int Ganho()
    {
        return premio;
    }
    /// <summary>
    /// Example: with aposta 1, near misses on ids 9 and 11 give an extraPrice of 16 + 50 = 66,
    /// which exceeds 1, so saiExtra turns true.
    /// </summary>
    public bool temExtra()
    {
        if (extraPrice > aposta)
        {
            saiExtra = true;
        }
        return saiExtra;
    }
    /// <summary>
    /// Sets isAcumulado to the given value; checkPremio pays acumulado instead of premios[11] only
    /// when this is true and conta is 30 or less.
    /// </summary>
    public void desativaAcumulado(bool a)
    {
        isAcumulado = a;
    }
    public void setAcumulado(int a)
    {
        acumulado = a;
    }
    /// <summary>
    /// Skips cells whose object is inactive in the hierarchy, so no animator state is requested on
    /// them.
    /// </summary>
    void setNormal(int a)
    {
        if (numBG[a].gameObject.activeInHierarchy)
        {
            numBG[a].Play("normal", 0);
        }
    }
    public bool anySound()
    {
        return sndBaixo.isPlaying || sndMedio.isPlaying || sndBingo.isPlaying || sndAcumulado.isPlaying || sndPerimetro.isPlaying || sndDuploTriangulo.isPlaying || sndMW.isPlaying || sndLinhaDupla.isPlaying || sndM.isPlaying || sndW.isPlaying;
        
    }
    /// <summary>
    /// Clears all scoring state, restores the visuals, and restarts doPiscada. CancelInvoke also
    /// stops the repeat started in Start, so only one 0.3 s blink timer is running afterward.
    /// </summary>
    public void Reset()
    {
        lstMelados.Clear();
        CancelInvoke("doPiscada");
        pagouAcumulado = false;
        coracao.SetActive(false);
        // The arrays are replaced with fresh ones rather than cleared in place.
        vm = new bool[15];
        extras = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 8, 16, 25, 50 };
        premioMelado = new bool[12];
        pbs = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        curPatern = new bool[15];
        // Cells run 0 to 14; indices below 12 also serve as pattern ids for miniPremio and
        // txtPremios.
        for (int i = 0; i < 15; i++)
        {
            setNormal(i);
            num[i].color = Color.black;
            txtPosP[i].text = string.Empty;
            if (i < 12)
            {
                miniPremio[i].reset();
                txtPremios[i].color = Color.white;
            }
        }
        conta = 0;
        premio = 0;
        saiExtra = false;
        fez1 = fez2 = fez3 = fezV = fezV2 = fezCruz = fezDuploV = fezTriangulo = fezQuadrado = fezTriangulo2 = false;
        fezM = fezW = fezDupla = fezMW = fezDuploTriangulo = fezPerimetro = fezCheia = melada = false;
        escondeLinhas();
        extraPrice = 0;
        txtPremio.text = string.Empty;
        InvokeRepeating("doPiscada", 0f, 0.3f);
    }
    /// <summary>
    /// Restores the same visuals as Reset but keeps every flag, array and list, so scoring
    /// continues from the current state.
    /// </summary>
    public void limpaCor()
    {
        for (int i = 0; i < 15; i++)
        {
            setNormal(i);
            num[i].color = Color.black;
            txtPosP[i].text = string.Empty;
            if (i < 12)
            {
                miniPremio[i].reset();
                txtPremios[i].color = Color.white;
            }
        }
    }
    void escondeLinhas()
    {
        linha1.SetActive(false);
        linha2.SetActive(false);
        linha3.SetActive(false);
        perimetro.SetActive(false);
        duploTriangulo.SetActive(false);
        mw.SetActive(false);
        m.SetActive(false);
        w.SetActive(false);
        quadrado.SetActive(false);
        vduplo.SetActive(false);
        triangulo.SetActive(false);
        triangulo2.SetActive(false);
        cruz.SetActive(false);
        v1.SetActive(false);
        v2.SetActive(false);
    }
    /// <summary>
    /// Shows all three row overlays and resets every miniPremio after the full card is completed.
    /// </summary>
    void showLinhasBingo()
    {
        linha1.SetActive(true);
        linha2.SetActive(true);
        linha3.SetActive(true);
        for (int i = 0; i < miniPremio.Length; i++)
        {
            miniPremio[i].reset();
        }
    }
    /// <summary>
    /// Counts the marked cells of the full card. At 14 of 15, it finds the missing one and records
    /// its position in pbs[11], blinks it, writes 1500 × aposta into its txtPosP, adds a pMelado
    /// with id 11, and sets premioMelado[11] and melada. Example: if only cell 7 is unmarked,
    /// position 7 of fullPatern is cell 7, so pbs[11] = 7. At 15 it clears premioMelado[11] and
    /// returns true.
    /// </summary>
    public bool marcouCheia()
    {
        int ct = 0;
        for (int i = 0; i < fullPatern.Length; i++)
        {
            if (curPatern[fullPatern[i]])
            {
                ct++;
            }
        }
        if (ct == fullPatern.Length - 1)
        {
            for (int i = 0; i < fullPatern.Length; i++)
            {
                if (!curPatern[fullPatern[i]])
                {
                    pbs[11] = i;
                    pisca(fullPatern[i], 11);
                    int pr = premios[11] * aposta;
                    txtPosP[fullPatern[i]].text = pr.ToString();
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = fullPatern[i];
                    pm.id = 11;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
            premioMelado[11] = true;
            melada = true;
        }
        if (fullPatern.Length == ct)
        {
            premioMelado[11] = false;

        }
        return fullPatern.Length == ct;
    }
    /// <summary>
    /// Same counting scheme as marcouCheia, for id 10. Array.IndexOf returns the first pbs slot
    /// equal to this position i, and only slot 11 exceeds 10. So when the full-card near miss holds
    /// the same position number, the blink is removed from miniPremio[10] and the method returns
    /// false, leaving premioMelado[10] set.
    /// </summary>
    public bool marcouPerimetro()
    {
        int ct = 0;
        for (int i = 0; i < perimetroPatern.Length; i++)
        {
            if (curPatern[perimetroPatern[i]])
            {
                ct++;
            }
        }
        if (ct == perimetroPatern.Length - 1)
        {
            premioMelado[10] = true;
            for (int i = 0; i < perimetroPatern.Length; i++)
            {
                if (!curPatern[perimetroPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 10)
                    {
                        removepisca(perimetroPatern[i], 10);
                        return false;
                    }
                    pbs[10] = i;
                    int pr = premios[10] * aposta;
                    txtPosP[perimetroPatern[i]].text = pr.ToString();
                    pisca(perimetroPatern[i], 10);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = perimetroPatern[i];
                    pm.id = 10;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (perimetroPatern.Length == ct)
        {
            premioMelado[10] = false;
        }
        return perimetroPatern.Length == ct;
    }

    /// <summary>
    /// Same scheme for id 9; the early return happens when the first pbs slot holding this position
    /// is 10 or 11.
    /// </summary>
    public bool marcoudTriangulo()
    {
        int ct = 0;
        for (int i = 0; i < dTrianguloPatern.Length; i++)
        {
            if (curPatern[dTrianguloPatern[i]])
            {
                ct++;
            }
        }
        if (ct == dTrianguloPatern.Length - 1)
        {
            premioMelado[9] = true;
            for (int i = 0; i < dTrianguloPatern.Length; i++)
            {
                if (!curPatern[dTrianguloPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 9)
                    {
                        removepisca(dTrianguloPatern[i], 9);
                        return false;
                    }
                    pbs[9] = i;
                    int pr = premios[9] * aposta;
                    txtPosP[dTrianguloPatern[i]].text = pr.ToString();
                    pisca(dTrianguloPatern[i], 9);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = dTrianguloPatern[i];
                    pm.id = 9;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (dTrianguloPatern.Length == ct)
        {
            premioMelado[9] = false;
        }
        return dTrianguloPatern.Length == ct;
    }
    
    /// <summary>
    /// Same scheme for id 8; the early return happens when the first matching pbs slot is 9 to 11.
    /// </summary>
    public bool marcouMW()
    {
        int ct = 0;
        for (int i = 0; i < mwPatern.Length; i++)
        {
            if (curPatern[mwPatern[i]])
            {
                ct++;
            }
        }
        if (ct == mwPatern.Length - 1)
        {
            premioMelado[8] = true;
            for (int i = 0; i < mwPatern.Length; i++)
            {
                if (!curPatern[mwPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 8)
                    {
                        removepisca(mwPatern[i], 8);
                        return false;
                    }
                    pbs[8] = i;
                    int pr = premios[8] * aposta;
                    txtPosP[mwPatern[i]].text = pr.ToString();
                    pisca(mwPatern[i], 8);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = mwPatern[i];
                    pm.id = 8;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (mwPatern.Length == ct)
        {
            premioMelado[8] = false;
        }
        return mwPatern.Length == ct;
    }

    /// <summary>
    /// Shares id 6 with marcouM: pbs[6], premioMelado[6], miniPremio[6] and txtPremios[6]. Because
    /// checkPremio calls marcouW after marcouM, a W near miss overwrites pbs[6], and completing
    /// either pattern clears premioMelado[6].
    /// </summary>
    public bool marcouW()
    {
        int ct = 0;
        for (int i = 0; i < wPatern.Length; i++)
        {
            if (curPatern[wPatern[i]])
            {
                ct++;
            }
        }
        if (ct == wPatern.Length - 1)
        {
            premioMelado[6] = true;
            for (int i = 0; i < wPatern.Length; i++)
            {
                if (!curPatern[wPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 6)
                    {
                        removepisca(wPatern[i], 6);
                        return false;
                    }
                    pbs[6] = i;
                    int pr = premios[6] * aposta;
                    txtPosP[wPatern[i]].text = pr.ToString();
                    pisca(wPatern[i], 6);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = wPatern[i];
                    pm.id = 6;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (wPatern.Length == ct)
        {
            premioMelado[6] = false;
        }
        return wPatern.Length == ct;
    }
    /// <summary>
    /// Same scheme as marcouW on id 6, for the nine cells of mPatern.
    /// </summary>
    public bool marcouM()
    {
        int ct = 0;
        for (int i = 0; i < mPatern.Length; i++)
        {
            if (curPatern[mPatern[i]])
            {
                ct++;
            }
        }
        if (ct == mPatern.Length - 1)
        {
            premioMelado[6] = true;
            for (int i = 0; i < mPatern.Length; i++)
            {
                if (!curPatern[mPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 6)
                    {
                        removepisca(mPatern[i], 6);
                        return false;
                    }
                    pbs[6] = i;
                    int pr = premios[6] * aposta;
                    txtPosP[mPatern[i]].text = pr.ToString();
                    pisca(mPatern[i], 6);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = mPatern[i];
                    pm.id = 6;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (mPatern.Length == ct)
        {
            premioMelado[6] = false;
        }
        return mPatern.Length == ct;
    }
    /// <summary>
    /// Same scheme for id 5; the early return happens when the first pbs slot holding this position
    /// is 6 or higher.
    /// </summary>
    public bool marcouQuadrado()
    {
        int ct = 0;
        for (int i = 0; i < quadPatern.Length; i++)
        {
            if (curPatern[quadPatern[i]])
            {
                ct++;
            }
        }
        if (ct == quadPatern.Length - 1)
        {
            premioMelado[5] = true;
            for (int i = 0; i < quadPatern.Length; i++)
            {
                if (!curPatern[quadPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 5)
                    {
                        removepisca(quadPatern[i], 5);
                        return false;
                    }
                    pbs[5] = i;
                    int pr = premios[5] * aposta;
                    txtPosP[quadPatern[i]].text = pr.ToString();
                    pisca(quadPatern[i], 5);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = quadPatern[i];
                    pm.id = 5;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (quadPatern.Length == ct)
        {
            premioMelado[5] = false;
        }
        return quadPatern.Length == ct;
    }
    /// <summary>
    /// Same scheme for id 3 over triPatern's eight cells.
    /// </summary>
    public bool marcouTriangulo()
    {
        int ct = 0;
        for (int i = 0; i < triPatern.Length; i++)
        {
            if (curPatern[triPatern[i]])
            {
                ct++;
            }
        }
        if (ct == triPatern.Length - 1)
        {
            premioMelado[3] = true;
            for (int i = 0; i < triPatern.Length; i++)
            {
                if (!curPatern[triPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 3)
                    {
                        removepisca(triPatern[i], 3);
                        return false;
                    }
                    pbs[3] = i;
                    int pr = premios[3] * aposta;
                    txtPosP[triPatern[i]].text = pr.ToString();
                    pisca(triPatern[i], 3);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = triPatern[i];
                    pm.id = 3;
                    if(!lstMelados.Contains(pm))
                    lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (triPatern.Length == ct)
        {
            premioMelado[3] = false;
        }
        return triPatern.Length == ct;
    }
    /// <summary>
    /// Same scheme for id 2 over cruzPatern's seven cells.
    /// </summary>
    public bool marcouCruz()
    {
        int ct = 0;
        for (int i = 0; i < cruzPatern.Length; i++)
        {
            if (curPatern[cruzPatern[i]])
            {
                ct++;
            }
        }
        if (ct == cruzPatern.Length - 1)
        {
            premioMelado[2] = true;
            for (int i = 0; i < cruzPatern.Length; i++)
            {
                if (!curPatern[cruzPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 2)
                    {
                        removepisca(cruzPatern[i], 2);
                        return false;
                    }
                    pbs[2] = i;
                    int pr = premios[2] * aposta;
                    txtPosP[cruzPatern[i]].text = pr.ToString();
                    pisca(cruzPatern[i], 2);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = cruzPatern[i];
                    pm.id = 2;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        if (cruzPatern.Length == ct)
        {
            premioMelado[2] = false;
        }
        return cruzPatern.Length == ct;
    }
    /// <summary>
    /// Records near misses under id 1, shared with marcouV, but sets no premioMelado entry; id 1
    /// would not reach extraPrice anyway, because calculaExtra starts at id 2.
    /// </summary>
    public bool marcouV2()
    {
        int ct = 0;
        for (int i = 0; i < v2Patern.Length; i++)
        {
            if (curPatern[v2Patern[i]])
            {
                ct++;
            }
        }
        if (ct == v2Patern.Length - 1)
        {
            for (int i = 0; i < v2Patern.Length; i++)
            {
                if (!curPatern[v2Patern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 1)
                    {
                        removepisca(v2Patern[i], 1);
                        return false;
                    }
                    pbs[1] = i;
                    int pr = premios[1] * aposta;
                    txtPosP[v2Patern[i]].text = pr.ToString();
                    pisca(v2Patern[i], 1);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = v2Patern[i];
                    pm.id = 1;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        return v2Patern.Length == ct;
    }
    /// <summary>
    /// Same as marcouV2 on vPatern; whichever of the two runs later overwrites pbs[1].
    /// </summary>
    public bool marcouV()
    {
        int ct = 0;
        for (int i = 0; i < vPatern.Length; i++)
        {
            if (curPatern[vPatern[i]])
            {
                ct++;
            }
        }
        if (ct == vPatern.Length - 1)
        {
            for (int i = 0; i < vPatern.Length; i++)
            {
                if (!curPatern[vPatern[i]])
                {
                    if (Array.IndexOf(pbs, i) > 1)
                    {
                        removepisca(vPatern[i], 1);
                        return false;
                    }
                    pbs[1] = i;
                    int pr = premios[1] * aposta;
                    txtPosP[vPatern[i]].text = pr.ToString();
                    pisca(vPatern[i], 1);
                    pMelado pm = new pMelado();
                    pm.creditos = pr;
                    pm.pedra = vPatern[i];
                    pm.id = 1;
                    if (!lstMelados.Contains(pm))
                        lstMelados.Add(pm);
                    break;
                }
            }
        }
        return vPatern.Length == ct;
    }
    /// <summary>
    /// Sums the credit values currently shown on the cells. Empty texts are skipped and the rest
    /// were written from int values, so int.Parse receives plain integers.
    /// </summary>
    public int posPremio()
    {
        int cred = 0;
        for (int i = 0; i < 15; i++)
        {
            if (!string.IsNullOrEmpty(txtPosP[i].text))
                cred += int.Parse(txtPosP[i].text);
        }
        return cred;
    }
    /// <summary>
    /// When row 0 is one cell short, the branch chosen depends on which rows are already done. If
    /// another row is done but no double yet, the missing cell is a near miss for id 7. If a double
    /// is already done, it counts toward id 11. Otherwise it counts as a single row, id 0. Example:
    /// fez2 true, cells 0,3,6,9 marked and 12 not, so i = 4, pbs[7] = 4, and txtPosP[12] shows 100
    /// × aposta.
    /// </summary>
    public bool marcouLinha1()
    {
        int ct = 0;
        for (int i = 0; i < l1Patern.Length; i++)
        {
            if (curPatern[l1Patern[i]])
            {
                ct++;
            }
        }
        if (ct == l1Patern.Length - 1)
        {
            for (int i = 0; i < l1Patern.Length; i++)
            {
                if (!curPatern[l1Patern[i]])
                {
                    // && binds tighter than ||, so this reads (!fezDupla && fez2) || (!fezDupla &&
                    // fez3).
                    if (!fezDupla && fez2 || !fezDupla && fez3)
                    {
                        pbs[7] = i;
                        pisca(l1Patern[i], 7);
                        premioMelado[7] = true;
                        int pr = premios[7] * aposta;
                        txtPosP[l1Patern[i]].text = pr.ToString();
                        pMelado pm = new pMelado();
                        pm.creditos = pr;
                        pm.pedra = l1Patern[i];
                        pm.id = 7;
                        if (!lstMelados.Contains(pm))
                            lstMelados.Add(pm);
                    }
                    else if (fezDupla)
                    {
                        premioMelado[11] = true;
                        pisca(l1Patern[i], 11);
                        int pr = premios[11] * aposta;
                        txtPosP[l1Patern[i]].text = pr.ToString();
                        pMelado pm = new pMelado();
                        pm.creditos = pr;
                        pm.pedra = l1Patern[i];
                        pm.id = 11;
                        if (!lstMelados.Contains(pm))
                            lstMelados.Add(pm);
                    }
                    else
                    {
                        // The test is true when this position is missing from pbs (IndexOf gives
                        // -1) or first found in slot 0; otherwise the single-row blink is removed.
                        if (Array.IndexOf(pbs, i) <= 0)
                        {
                            pisca(l1Patern[i], 0);
                            int pr = premios[0] * aposta;
                            txtPosP[l1Patern[i]].text = pr.ToString();
                            pMelado pm = new pMelado();
                            pm.creditos = pr;
                            pm.pedra = l1Patern[i];
                            pm.id = 0;
                            if (!lstMelados.Contains(pm))
                                lstMelados.Add(pm);
                        }
                        else
                        {
                            removepisca(l1Patern[i], 0);
                        }
                    }
                    break;
                }
            }
        }
        return l1Patern.Length == ct;
    }
    /// <summary>
    /// Mirrors marcouLinha1 for row 1, with rows 0 and 2 as the other rows that lead to the id 7
    /// branch.
    /// </summary>
    public bool marcouLinha2()
    {
        int ct = 0;
        for (int i = 0; i < l2Patern.Length; i++)
        {
            if (curPatern[l2Patern[i]])
            {
                ct++;
            }
        }
        if (ct == l2Patern.Length - 1)
        {
            for (int i = 0; i < l2Patern.Length; i++)
            {
                if (!curPatern[l2Patern[i]])
                {
                    if (!fezDupla && fez1 || !fezDupla && fez3)
                    {
                        pbs[7] = i;
                        premioMelado[7] = true;
                        pisca(l2Patern[i], 7);
                        int pr = premios[7] * aposta;
                        txtPosP[l2Patern[i]].text = pr.ToString();
                        pMelado pm = new pMelado();
                        pm.creditos = pr;
                        pm.pedra = l2Patern[i];
                        pm.id = 0;
                        if (!lstMelados.Contains(pm))
                            lstMelados.Add(pm);
                    }
                    else if (fezDupla)
                    {
                        premioMelado[11] = true;
                        pisca(l2Patern[i], 11);
                        int pr = premios[11] * aposta;
                        txtPosP[l2Patern[i]].text = pr.ToString();
                        pMelado pm = new pMelado();
                        pm.creditos = pr;
                        pm.pedra = l2Patern[i];
                        pm.id = 0;
                        if (!lstMelados.Contains(pm))
                            lstMelados.Add(pm);
                    }
                    else
                    {
                        if (Array.IndexOf(pbs, i) <= 0)
                        {
                            pisca(l2Patern[i], 0);
                            int pr = premios[0] * aposta;
                            txtPosP[l2Patern[i]].text = pr.ToString();
                            pMelado pm = new pMelado();
                            pm.creditos = pr;
                            pm.pedra = l2Patern[i];
                            pm.id = 0;
                            if (!lstMelados.Contains(pm))
                                lstMelados.Add(pm);
                        }
                        else
                        {
                            removepisca(l2Patern[i], 0);
                        }
                    }
                    break;
                }
            }
        }
        return l2Patern.Length == ct;
    }
    /// <summary>
    /// Mirrors marcouLinha1 for row 2, with rows 0 and 1 as the other rows that lead to the id 7
    /// branch.
    /// </summary>
    public bool marcouLinha3()
    {
        int ct = 0;
        for (int i = 0; i < l3Patern.Length; i++)
        {
            if (curPatern[l3Patern[i]])
            {
                ct++;
            }
        }
        if (ct == l3Patern.Length - 1)
        {
            for (int i = 0; i < l3Patern.Length; i++)
            {
                if (!curPatern[l3Patern[i]])
                {
                    if (!fezDupla && fez1 || !fezDupla && fez2)
                    {
                        pbs[7] = i;
                        premioMelado[7] = true;
                        pisca(l3Patern[i], 7);
                        int pr = premios[7] * aposta;
                        txtPosP[l3Patern[i]].text = pr.ToString();
                        pMelado pm = new pMelado();
                        pm.creditos = pr;
                        pm.pedra = l3Patern[i];
                        pm.id = 0;
                        if (!lstMelados.Contains(pm))
                            lstMelados.Add(pm);
                    }
                    else if (fezDupla)
                    {
                        premioMelado[11] = true;
                        pisca(l3Patern[i], 11);
                        int pr = premios[11] * aposta;
                        txtPosP[l3Patern[i]].text = pr.ToString();
                        pMelado pm = new pMelado();
                        pm.creditos = pr;
                        pm.pedra = l3Patern[i];
                        pm.id = 0;
                        if (!lstMelados.Contains(pm))
                            lstMelados.Add(pm);
                    }
                    else
                    {
                        if (Array.IndexOf(pbs, i) <= 0)
                        {
                            pisca(l3Patern[i], 0);
                            int pr = premios[0] * aposta;
                            txtPosP[l3Patern[i]].text = pr.ToString();
                            pMelado pm = new pMelado();
                            pm.creditos = pr;
                            pm.pedra = l3Patern[i];
                            pm.id = 0;
                            if (!lstMelados.Contains(pm))
                                lstMelados.Add(pm);
                        }
                        else
                        {
                            removepisca(l3Patern[i], 0);
                        }
                    }
                    break;
                }
            }
        }
        return l3Patern.Length == ct;
    }
    /// <summary>
    /// Plays the animator state named "ca" followed by the bet, for example "ca3" for a = 3; every
    /// payout computed after this uses the new multiplier.
    /// </summary>
    public void setAposta(int a)
    {
        cartelaAnim.Play("ca" + a, 0);
        aposta = a;
    }
    /// <summary>
    /// Marks the cell in vm so doPiscada toggles it, and passes the cell to the miniPremio for that
    /// pattern id.
    /// </summary>
    void pisca(int pedra, int miniPIndex)
    {
        vm[pedra] = true;
        miniPremio[miniPIndex].pisca(pedra);
    }
    void removepisca(int pedra, int miniPIndex)
    {
        miniPremio[miniPIndex].remove(pedra);
    }
    /// <summary>
    /// conta is incremented in check before this runs, so from the 31st call of check a newly
    /// marked cell also gets the animaExtra flicker.
    /// </summary>
    void marca(int i)
    {
        numBG[i].Play("preto", 0);
        if (conta > 30)
            StartCoroutine(animaExtra(i));
    }
    public bool piscaG()
    {
        return piscaGanho;
    }
    /// <summary>
    /// Pulses the given cells five times at 0.3 s down and 0.3 s up, about 3 s in all, with
    /// piscaGanho true until the last cycle ends.
    /// </summary>
    IEnumerator animaBloco(int[] bl)
    {
        piscaGanho = true;
        for (int t = 0; t < 5; t++)
        {
            for (int i = 0; i < bl.Length; i++)
            {
                pedras[bl[i]].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < bl.Length; i++)
            {
                pedras[bl[i]].transform.localScale = new Vector3(1f, 1f, 1f);
            }
            yield return new WaitForSeconds(0.3f);
        }
        piscaGanho = false;
    }
    /// <summary>
    /// Paints a completed pattern's cells as marked and clears their vm flag and txtPosP text, so
    /// they stop blinking and no longer count in posPremio. Once more than 30 numbers have been
    /// checked, it waits 0.9 s and then starts animaBloco.
    /// </summary>
    IEnumerator ligaBloco(int[] bl, int p)
    {
        for (int i = 0; i < bl.Length; i++)
        {
            numBG[bl[i]].Play("preto");
            vm[bl[i]] = false;
            num[bl[i]].color = Color.white;
            txtPosP[bl[i]].text = string.Empty;
        }
        miniPremio[p].desligaBloco(bl);
        txtPremios[p].color = Color.red;
        if (conta > 30)
        {
            yield return new WaitForSeconds(0.9f);
            StartCoroutine(animaBloco(bl));
        }
    }
    /// <summary>
    /// Alternates the cell between normal and marked looks four times, 0.2 s per cycle, then leaves
    /// it in the marked look.
    /// </summary>
    IEnumerator animaExtra(int n)
    {
        for (int i = 0; i < 4; i++)
        {
            numBG[n].Play("normal", 0);
            num[n].color = Color.black;
            yield return new WaitForSeconds(0.1f);
            numBG[n].Play("preto", 0);
            num[n].color = Color.white;
            yield return new WaitForSeconds(0.1f);
        }
        numBG[n].Play("preto", 0);
        num[n].color = Color.white;
    }
    void verm(int i)
    {
        numBG[i].Play("vm", 0);
    }
    void piscap1(int i)
    {
        numBG[i].Play("piscap1", 0);
    }
    void piscap2(int i)
    {
        numBG[i].Play("piscap2", 0);
    }

    void piscavm(int i)
    {

        vm[i] = true;
    }
    /// <summary>
    /// Phase of the blink; doPiscada flips it on each call.
    /// </summary>
    bool cvm = false;
    /// <summary>
    /// Runs every 0.3 s and alternates two phases for every cell flagged in vm. While conta is
    /// below 30 it switches between the piscap1 and piscap2 states. From conta 30 on, it switches
    /// between the vm state with white text and the normal state with black text, so at exactly 30
    /// the later look is already used.
    /// </summary>
    void doPiscada()
    {
        if (!cvm)
        {
            for (int i = 0; i < 15; i++)
            {
                if (vm[i])
                {
                    if (conta < 30)
                    {
                        piscap1(i);
                    }
                    else
                    {
                        num[i].color = Color.white;
                        verm(i);
                    }
                }
            }
            cvm = true;
        }
        else
        {
            for (int i = 0; i < 15; i++)
            {
                if (vm[i])
                {
                    if (conta < 30)
                    {
                        piscap2(i);
                    }
                    else
                    {
                        num[i].color = Color.black;
                        setNormal(i);
                    }

                }
            }
            cvm = false;
        }
    }
    /// <summary>
    /// Starts the blink timer; Reset cancels and restarts it.
    /// </summary>
    void Start()
    {
        InvokeRepeating("doPiscada", 0f, 0.3f);
    }
    /// <summary>
    /// check finds cells by this text, so each cell needs its number before drawing begins.
    /// </summary>
    public void setNum(int pedra, int n)
    {
        num[pedra].text = n.ToString();
    }
    int sIndex = 0;
    /// <summary>
    /// Feeds check the number of the cell at fullPatern[sIndex] and then advances, so successive
    /// calls mark cells in fullPatern order.
    /// </summary>
    public void simulacc()
    {
        string sn = num[fullPatern[sIndex]].text;
        check(int.Parse(sn));
        sIndex++;
    }
    /// <summary>
    /// Removes every pMelado for the cell; the i-- makes the element shifted into slot i get
    /// checked on the next pass.
    /// </summary>
    void removeMelado(int pedra)
    {
        for (int i = 0; i < lstMelados.Count; i++)
        {
            if (lstMelados[i].pedra == pedra)
            {
                lstMelados.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Count of calls to check since Reset, including calls whose number matches no cell; the 30
    /// threshold in checkPremio, marca, ligaBloco and doPiscada reads it.
    /// </summary>
    int conta = 0;
    bool isAcumulado;
    /// <summary>
    /// After the full card, further numbers only hide coracao. Otherwise only the first cell whose
    /// text matches is marked, its pending pMelado entries are dropped, and checkPremio runs now
    /// and again after 0.3 s unless the full card was just completed. Finally, the row blocks are
    /// passed to miniPremio[0] and miniPremio[7] as rows complete.
    /// </summary>
    public void check(int n)
    {
        if (fezCheia)
        {
            coracao.SetActive(false);
            return;
        }
        string sn = n.ToString("");
        conta++;
        for (int i = 0; i < 15; i++)
        {
            if (num[i].text == sn)
            {
                marca(i);
                curPatern[i] = true;
                num[i].color = Color.white;
                removeMelado(i);

                checkPremio();
                if (!fezCheia)
                {
                    Invoke("checkPremio", 0.3f);
                }
                break;
            }
        }
        if (fezDupla)
        {
            if (fez1)
                miniPremio[7].desligaBloco(l1Patern);
            if (fez2)
                miniPremio[7].desligaBloco(l2Patern);
            if (fez3)
                miniPremio[7].desligaBloco(l3Patern);
            miniPremio[0].desligaBloco(l1Patern);
            miniPremio[0].desligaBloco(l2Patern);
            miniPremio[0].desligaBloco(l3Patern);
        }
        else if (fez1 || fez2 || fez3)
        {
            miniPremio[0].desligaBloco(l1Patern);
            miniPremio[0].desligaBloco(l2Patern);
            miniPremio[0].desligaBloco(l3Patern);
        }

        // Once the card has been one short of full, every miniPremio except the last (id 11) is
        // reset and coracao is shown.
        if (melada)
        {
            for (int i = 0; i < miniPremio.Length - 1; i++)
            {
                miniPremio[i].reset();
            }
            coracao.SetActive(true);
        }
    }
    /// <summary>
    /// Completion flags, each set once in checkPremio and cleared only by Reset; the !fez tests in
    /// checkPremio keep a completed pattern from being detected again or having its near miss
    /// recorded.
    /// </summary>
    bool fez1;
    bool fez2;
    bool fez3;
    bool fezV;
    bool fezV2;
    bool fezCruz;
    bool fezDuploV;
    bool fezTriangulo;
    bool fezTriangulo2;
    bool fezQuadrado;
    bool fezM;
    bool fezW;
    bool fezDupla;
    bool fezMW;
    bool fezDuploTriangulo;
    bool fezPerimetro;
    bool fezCheia;
    bool melada;
    /// <summary>
    /// premio and extraPrice restart from zero each run. The full card is checked first, and then
    /// ids 10 and 9. Lower patterns are only tested while neither of those is done, because the
    /// short-circuited marcou calls are what record near misses and blinks. bestMelado runs on
    /// every path, so the shown cell values always reflect the current lstMelados.
    /// </summary>
    void checkPremio()
    {
        extraPrice = 0;
        premio = 0;
        if (!fezCheia && marcouCheia())
        {
            coracao.SetActive(false);
            fezCheia = true;
            escondeLinhas();
            showLinhasBingo();
            // The acumulado value is paid instead of premios[11] × aposta only when the full card
            // comes within the first 30 checks and isAcumulado is true.
            if (conta <= 30 && isAcumulado)
            {
                sndAcumulado.Play();
                premio = acumulado;
                pagouAcumulado = true;
            }
            else
            {
                sndBingo.Play();
                premio = premios[11] * aposta;
            }
            StartCoroutine(ligaBloco(fullPatern, 11));
            if (premio > 0)
            {
                txtPremio.text = premio.ToString();
            }
            else
            {
                txtPremio.text = string.Empty;
            }
        }
        else
        {
            if (!fezPerimetro && marcouPerimetro())
            {
                fezPerimetro = true;
                perimetro.SetActive(true);
                sndPerimetro.Play();
                StartCoroutine(ligaBloco(perimetroPatern, 10));
            }
            if (!fezDuploTriangulo && marcoudTriangulo())
            {
                fezDuploTriangulo = true;
                duploTriangulo.SetActive(true);
                sndDuploTriangulo.Play();
                StartCoroutine(ligaBloco(dTrianguloPatern, 9));
            }
            if (!fezPerimetro && !fezDuploTriangulo)
            {
                if (!fezMW && marcouMW())
                {
                    fezMW = true;
                    mw.SetActive(true);
                    sndMW.Play();
                    StartCoroutine(ligaBloco(mwPatern, 8));
                }
                // A double needs any two of the three rows. Each marcouLinha call also refreshes
                // that row's near miss, so calling them repeatedly here is part of recording near
                // misses.
                if ((!fezDupla && (marcouLinha1() && marcouLinha2())) || (!fezDupla && (marcouLinha1() && marcouLinha3())) || (!fezDupla && (marcouLinha3() && marcouLinha2())))
                {
                    fezDupla = true;
                    premioMelado[7] = false;
                    sndLinhaDupla.Play();
                    if (marcouLinha1())
                    {
                        StartCoroutine(ligaBloco(l1Patern, 7));
                        linha1.SetActive(true);
                    }
                    if (marcouLinha2())
                    {
                        StartCoroutine(ligaBloco(l2Patern, 7));
                        linha2.SetActive(true);
                    }
                    if (marcouLinha3())
                    {
                        StartCoroutine(ligaBloco(l3Patern, 7));
                        linha3.SetActive(true);
                    }
                }
                if (!fezM && marcouM())
                {
                    fezM = true;
                    m.SetActive(true);
                    sndM.Play();
                    StartCoroutine(ligaBloco(mPatern, 6));
                }
                if (!fezW && marcouW())
                {
                    fezW = true;
                    w.SetActive(true);
                    sndW.Play();
                    StartCoroutine(ligaBloco(wPatern, 6));
                }
                if (!fezQuadrado && marcouQuadrado())
                {
                    fezQuadrado = true;
                    quadrado.SetActive(true);
                    sndMedio.Play();
                    StartCoroutine(ligaBloco(quadPatern, 5));
                }
                // Requires both V patterns and completes both under id 4; fezV and fezV2 are then
                // still tested separately below, on id 1.
                if (!fezDuploV && marcouV() && marcouV2())
                {
                    fezDuploV = true;
                    vduplo.SetActive(true);
                    sndMedio.Play();
                    StartCoroutine(ligaBloco(vPatern, 4));
                    StartCoroutine(ligaBloco(v2Patern, 4));
                }
                if (!fezTriangulo && marcouTriangulo())
                {
                    triangulo.SetActive(true);
                    fezTriangulo = true;
                    sndMedio.Play();
                    StartCoroutine(ligaBloco(triPatern, 3));
                }
                if (!fezCruz && marcouCruz())
                {
                    fezCruz = true;
                    cruz.SetActive(true);
                    sndBaixo.Play();
                    StartCoroutine(ligaBloco(cruzPatern, 2));
                }
                if (!fezV && marcouV())
                {
                    v1.SetActive(true);
                    fezV = true;
                    sndBaixo.Play();
                    StartCoroutine(ligaBloco(vPatern, 1));
                }
                if (!fezV2 && marcouV2())
                {
                    fezV2 = true;
                    v2.SetActive(true);
                    sndBaixo.Play();
                    StartCoroutine(ligaBloco(v2Patern, 1));
                }
                if (!fez1 && marcouLinha1())
                {
                    fez1 = true;
                    linha1.SetActive(true);
                    sndBaixo.Play();
                    StartCoroutine(ligaBloco(l1Patern, 0));
                }
                if (!fez2 && marcouLinha2())
                {
                    fez2 = true;
                    linha2.SetActive(true);
                    sndBaixo.Play();
                    StartCoroutine(ligaBloco(l2Patern, 0));
                }
                if (!fez3 && marcouLinha3())
                {
                    fez3 = true;
                    linha3.SetActive(true);
                    sndBaixo.Play();
                    StartCoroutine(ligaBloco(l3Patern, 0));
                }
                // Set when V and row 0 are both complete. No ligaBloco is started for it, but
                // calculaPremio counts it as id 3 and uses it to suppress the row 0 and V payouts.
                if (!fezTriangulo2 && marcouV() && marcouLinha1())
                {
                    fezTriangulo2 = true;
                    triangulo2.SetActive(true);
                    sndMedio.Play();
                }
            }
            calculaPremio();
        }
        bestMelado();
    }
    /// <summary>
    /// For each blinking cell, it picks the pMelado with the highest creditos for that cell and
    /// shows it. Example: entries of 100 (id 7) and 3 (id 0) on cell 12 show 100. A blinking cell
    /// with no entries keeps its current text.
    /// </summary>
    public void bestMelado()
    {
        for (int v = 0; v < vm.Length; v++)
        {
            if (vm[v])
            {
                List<pMelado> lmel = new List<pMelado>();
                foreach (pMelado pm in lstMelados)
                {
                    if (pm.pedra == v)
                    {
                        lmel.Add(pm);
                    }
                }
                lmel = lmel.OrderByDescending(a => a.creditos).ToList();
                if (lmel.Count > 0)
                {
                    txtPosP[v].text = lmel[0].creditos.ToString();
                }
            }
        }
    }
    /// <summary>
    /// Completing id 10 or 9 replaces premio rather than adding to it, and lower patterns are then
    /// ignored. With aposta 2 and both done, premio = 750 × 2 + 500 × 2 = 2500. Otherwise the
    /// payouts add up, with overlapping patterns excluded. For example, M and the cross with aposta
    /// 1 give 100 + 8 = 108.
    /// </summary>
    void calculaPremio()
    {
        if (!fezCheia)
        {
            if (fezDuploTriangulo)
            {
                premio = premios[9] * aposta;
            }
            if (fezPerimetro)
            {
                premio = premios[10] * aposta;
            }
            if (fezPerimetro && fezDuploTriangulo)
            {
                premio = (premios[10] * aposta) + (premios[9] * aposta);
            }
            if (!fezPerimetro && !fezDuploTriangulo)
            {
                if (fezMW)
                {
                    premio += premios[8] * aposta;
                }
                if ((fezM && !fezMW) || (fezW && !fezMW))
                {
                    premio += premios[6] * aposta;
                }
                if (fezQuadrado)
                {
                    premio += premios[5] * aposta;
                }
                if (fezDuploV && !fezMW && !fezW && !fezM)
                {
                    premio += premios[4] * aposta;
                }
                if ((fezTriangulo && !fezMW) || (fezTriangulo2 && !fezMW))
                {
                    premio += premios[3] * aposta;
                }
                if (fezCruz)
                {
                    premio += premios[2] * aposta;
                }
                if (!fezDuploV && !fezMW)
                {
                    if ((fezV && !fezTriangulo2 && !fezM) || (fezV2 && !fezTriangulo && !fezW))
                    {
                        premio += premios[1] * aposta;
                    }
                }
                // A double pays id 7 once in place of the single-row payout; a single row pays id
                // 0 only when it is not already inside a counted triangle, second triangle or
                // cross.
                if (fezDupla)
                {
                    premio += premios[7] * aposta;
                }
                else if ((fez1 && !fezTriangulo2) || (fez2 && !fezCruz) || (fez3 && !fezTriangulo))
                {
                    premio += premios[0] * aposta;
                }
            }
            if (premio > 0)
            {
                txtPremio.text = premio.ToString();
            }
            else
            {
                txtPremio.text = string.Empty;
            }
        }
        calculaExtra();
    }
    /// <summary>
    /// Adds extras × aposta for each id from 2 to 11 that is one cell short; ids 0 and 1 never
    /// contribute. Example: ids 9 and 11 with aposta 2 give (16 + 50) × 2 = 132.
    /// </summary>
    void calculaExtra()
    {
        for (int i = 2; i < 12; i++)
        {
            if (premioMelado[i])
            {
                extraPrice += extras[i] * aposta;
            }
        }
    }
    /// <summary>
    /// Adds to the current extraPrice without resetting it, so every call between checkPremio runs
    /// adds again; each term is truncated separately.
    /// </summary>
    public void calculaAdicional()
    {
        for (int i = 2; i < 12; i++)
        {
            if (premioMelado[i])
            {
                extraPrice += (int)(adcional[i] * aposta);
            }
        }
    }
}
/// <summary>
/// One candidate credit for a cell one short of a pattern: id is the pattern id, creditos is
/// already multiplied by aposta, and pedra is the cell index 0 to 14.
/// </summary>
[DoNotObfuscate]
public class pMelado
{
    public int id;
    public int creditos;
    public int pedra;
}
