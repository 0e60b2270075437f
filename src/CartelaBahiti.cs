/*
 * Runs one 15-cell bingo card. Each number passed to check marks the matching cell, and
 * checkPremio then tests the card against twelve prize tiers, from a single line up to a full
 * card. A tier id indexes premios, extras, adcional, pbs, premioMelado, txtPremios, CorLinhas and
 * miniPremio alike. The marcou methods report whether a pattern is complete; when a pattern lacks
 * exactly one cell they also flag that cell as a near miss, record it in lstMelados, write what it
 * would pay into txtPosP and make it blink through vm and doPiscada. calculaPremio turns the won
 * flags into premio, and calculaExtra adds bonuses for open near misses into extraPrice. setNum
 * must fill every cell before the first draw, since pisca and verm parse those texts, and Reset
 * clears the per-round state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OPS.Obfuscator.Attribute;
using UnityEngine;
using UnityEngine.UI;

[DoNotObfuscateClass]
public class CartelaBahiti : MonoBehaviour
{
	/// <summary>
	/// Nine colours picked by miniColor from the ball number on a cell: under 11 uses index 0, each
	/// further ten moves up one, and 81 or more uses index 8.
	/// </summary>
	public Color[] minipColor;

	/// <summary>
	/// Hint colour for each tier id 0–11; the marcou methods draw near-miss overlays in it at half
	/// alpha.
	/// </summary>
	public Color[] CorLinhas;

	/// <summary>
	/// One label per tier; ligaBloco turns a tier's label red when the tier is won, and Reset and
	/// limpaCor turn them black again.
	/// </summary>
	public UnityEngine.UI.Text[] txtPremios;

	/// <summary>
	/// One label per cell, holding the credits a near miss on that cell would pay; posPremio sums
	/// them and bestMelado keeps the highest.
	/// </summary>
	public UnityEngine.UI.Text[] txtPosP;

	/// <summary>
	/// Indexed by tier id; each marcou method hands its near-miss cell to the entry for its tier.
	/// </summary>
	public MiniPremioBahiti[] miniPremio;

	/// <summary>
	/// Overlay sprites, one per pattern; near misses show them at half alpha, and checkPremio turns
	/// them red at sorting order 11 once won, above the order 10 that escondeLinhas restores.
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
	/// Sounds played by checkPremio as tiers are won; anySound reports whether any of the ten is
	/// still playing.
	/// </summary>
	public AudioSource sndBaixo;

	public AudioSource sndMedio;

	public AudioSource sndBingo;

	public AudioSource sndAcumulado;

	public AudioSource sndPerimetro;

	public AudioSource sndDuploTriangulo;

	public AudioSource sndMW;

	public AudioSource sndLinhaDupla;

	public AudioSource sndM;

	public AudioSource sndW;

	/// <summary>
	/// Sum of near-miss bonuses, zeroed at the start of each checkPremio and then filled by
	/// calculaExtra and calculaAdicional.
	/// </summary>
	public int extraPrice;

	/// <summary>
	/// Latched by temExtra and cleared only by Reset.
	/// </summary>
	public bool saiExtra;

	/// <summary>
	/// Set when a full card is paid from acumulado instead of the fixed full-card prize.
	/// </summary>
	public bool pagouAcumulado;

	public UnityEngine.UI.Text txtPremio;

	public UnityEngine.UI.Text txtAposta;

	/// <summary>
	/// Cell sprites, 15 of them; cell i lies on line i % 3 (l1Patern, l2Patern, l3Patern) at
	/// position i / 3 along it.
	/// </summary>
	public GameObject[] pedras;

	/// <summary>
	/// Ball number text of each cell, written by setNum; check matches drawn numbers against these
	/// strings, and pisca and verm parse them.
	/// </summary>
	public UnityEngine.UI.Text[] num;

    /// <summary>
    /// Cell animators: "preto" marks a cell, "normal" clears it, and the "piscap" states are the
    /// alternative blink.
    /// </summary>
    public UnityEngine.Animator[] numBG;

    /// <summary>
    /// Base prize per tier, always multiplied by aposta: 0 single line, 1 single V, 2 cross, 3
    /// triangle, 4 double V, 5 square, 6 M or W, 7 double line, 8 MW, 9 double triangle, 10
    /// perimeter, 11 full card.
    /// </summary>
    private int[] premios = new int[12]
    {
		3,
		3,
		8,
		10,
		40,
		40,
		100,
		100,
		200,
		500,
		750,
		1500
	};

	/// <summary>
	/// Bonus per tier added to extraPrice while that tier is one cell away; Reset reinstates these
	/// values each round.
	/// </summary>
	private int[] extras = new int[12]
    {
		0,
		0,
		1,
		1,
		2,
		2,
		3,
		3,
		8,
		16,
		25,
		50
	};

	/// <summary>
	/// Further per-tier fractions of the bet added by calculaAdicional; the int cast truncates, so
	/// tier 2 gives (int)(0.3 × 5) = 1 at bet 5 and 0 at bet 1.
	/// </summary>
	private float[] adcional = new float[12] { 0f, 0f, 0.3f, 0.3f, 0.4f, 0.4f, 0.5f, 0.5f, 0.5f, 1f, 1f, 3f };

	/// <summary>
	/// Per tier, the position inside that tier's pattern array of the cell last flagged as its near
	/// miss, or -1 for none; the shape checks use it to yield a cell to a higher tier.
	/// </summary>
	public int[] pbs = new int[12]
    {
		-1,
		-1,
		-1,
		-1,
		-1,
		-1,
		-1,
		-1,
		-1,
		-1,
		-1,
		-1
	};

	/// <summary>
	/// Jackpot paid instead of the full-card prize when isAcumulado is set and the card completes
	/// within 30 calls to check.
	/// </summary>
	private int acumulado;

	/// <summary>
	/// True while animaBloco runs; read through piscaG.
	/// </summary>
	private bool piscaGanho;

	/// <summary>
	/// Prize for the current card, rebuilt from zero on every checkPremio.
	/// </summary>
	private int premio;

	/// <summary>
	/// Cells that blink; pisca sets them and ligaBloco clears them once the cell's pattern is won.
	/// </summary>
	private bool[] vm = new bool[15];

	/// <summary>
	/// Bet multiplier for every prize and bonus; 1 until setAposta is called.
	/// </summary>
	private int aposta = 1;

	/// <summary>
	/// Calls to check since Reset, counting numbers not on the card; above 30, marking adds
	/// animaExtra and ligaBloco waits, and at 30 or fewer a full card can pay the jackpot.
	/// </summary>
	private int conta;

	private bool isAcumulado;

	/// <summary>
	/// Phase toggle so doPiscada alternates between its two blink states on successive calls.
	/// </summary>
	private bool cvm;

	/// <summary>
	/// Won flags, one per pattern; each gates its own test in checkPremio so a win plays its sound
	/// and animation once, and calculaPremio reads them to build premio.
	/// </summary>
	private bool fez1;

	private bool fez2;

	private bool fez3;

	private bool fezV;

	private bool fezV2;

	private bool fezCruz;

	private bool fezDuploV;

	private bool fezTriangulo;

	private bool fezTriangulo2;

	private bool fezQuadrado;

	private bool fezM;

	private bool fezW;

	private bool fezDupla;

	private bool fezMW;

	private bool fezDuploTriangulo;

	private bool fezPerimetro;

	private bool fezCheia;

	/// <summary>
	/// Set when the full card, perimeter or double triangle is one cell away; from then on check
	/// resets every mini-prize display except the last.
	/// </summary>
	private bool melada;

	/// <summary>
	/// Per tier, whether a near miss is open; cleared when the tier completes, and tiers 2–11 feed
	/// calculaExtra and calculaAdicional.
	/// </summary>
	private bool[] premioMelado = new bool[12];

	private bool[] curPatern = new bool[15];

	/// <summary>
	/// All 15 cells line by line; marcouCheia records the missing cell's position in this order,
	/// and simulacc draws in it.
	/// </summary>
	private int[] fullPatern = new int[15]
    {
		0, 3, 6, 9, 12, 1, 4, 7, 10, 13,
		2, 5, 8, 11, 14
	};

	private int[] perimetroPatern = new int[12]
    {
		0, 3, 6, 9, 12, 1, 13, 2, 5, 8,
		11, 14
	};

	private int[] dTrianguloPatern = new int[12]
    {
		0, 3, 6, 9, 12, 4, 10, 2, 5, 8,
		11, 14
	};

	private int[] mwPatern = new int[10] { 0, 6, 12, 1, 4, 10, 13, 2, 8, 14 };

	private int[] l1Patern = new int[5] { 0, 3, 6, 9, 12 };

	private int[] l2Patern = new int[5] { 1, 4, 7, 10, 13 };

	private int[] l3Patern = new int[5] { 2, 5, 8, 11, 14 };

	private int[] mPatern = new int[9] { 0, 1, 2, 4, 8, 10, 12, 13, 14 };

	private int[] wPatern = new int[9] { 0, 1, 2, 4, 6, 10, 14, 13, 12 };

	private int[] v2Patern = new int[5] { 6, 4, 10, 2, 14 };

	private int[] vPatern = new int[5] { 0, 12, 4, 10, 8 };

	private int[] cruzPatern = new int[7] { 6, 1, 4, 7, 10, 13, 8 };

	private int[] triPatern = new int[8] { 6, 4, 10, 2, 5, 8, 11, 14 };

	private int[] quadPatern = new int[8] { 3, 6, 9, 4, 10, 5, 8, 11 };

	/// <summary>
	/// Near-miss hints, each holding a cell, the credits it would pay and a tier id; check removes
	/// a cell's entries once that cell is marked.
	/// </summary>
	public List<pMelado> lstMelados = new List<pMelado>();

	/// <summary>
	/// Scale read from pedras[0] in Start; animaBloco restores every cell to it.
	/// </summary>
	private Vector3 normScale;

	/// <summary>
	/// Next position in fullPatern for simulacc; Reset does not clear it.
	/// </summary>
	private int sIndex;

	/// <summary>
	/// Chooses how doPiscada blinks; its initializer leaves it true and nothing in this class
	/// changes it, so the colour-tint branch runs.
	/// </summary>
	private bool tColor = true;

	/// <summary>
	/// Set together with melada when only one cell is missing from a full card; cleared by Reset.
	/// </summary>
	[NonSerialized]
	public bool MeladaBingo;

	private void Awake()
	{
	}

	/// <summary>
	/// Reports whether a full card, perimeter or double triangle has been one cell away this round.
	/// </summary>
	public bool filar()
	{
		return melada;
	}

	/// <summary>
	/// Returns the prize built by the last checkPremio, or 0 after Reset.
	/// </summary>
	public int Ganho()
	{
		return premio;
	}

	/// <summary>
	/// Latches saiExtra once bonuses exceed the bet: with aposta 2 and extraPrice 3 it becomes true
	/// and stays true until Reset, even if extraPrice falls later.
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
	/// Copies the argument into isAcumulado, so passing true enables the jackpot path in
	/// checkPremio.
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
	/// Returns an active cell to its unmarked animation and white tint; cells whose animator object
	/// is inactive in the hierarchy are skipped.
	/// </summary>
	private void setNormal(int a)
	{
		if (numBG[a].gameObject.activeInHierarchy)
		{
			numBG[a].Play("normal");
			pedras[a].GetComponent<SpriteRenderer>().color = Color.white;
		}
	}

	public bool anySound()
	{
		if (!(sndBaixo.isPlaying || sndMedio.isPlaying || sndBingo.isPlaying || sndAcumulado.isPlaying || sndPerimetro.isPlaying || sndDuploTriangulo.isPlaying || sndMW.isPlaying || sndLinhaDupla.isPlaying || sndM.isPlaying))
		{
			return sndW.isPlaying;
		}
		return true;
	}

	/// <summary>
	/// Starts a new round: clears hints, near-miss state, marks, labels and won flags, hides all
	/// overlays and restarts the blink timer.
	/// </summary>
	public void Reset()
	{
		lstMelados.Clear();
		CancelInvoke("doPiscada");
		pagouAcumulado = false;
		vm = new bool[15];
		extras = new int[12]
		{
			0, 0, 1, 1, 2, 2, 3, 3, 8, 16,
			25, 50
		};
		premioMelado = new bool[12];
		pbs = new int[12]
		{
			-1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
			-1, -1
		};
		curPatern = new bool[15];
		for (int i = 0; i < 15; i++)
		{
			setNormal(i);
			num[i].color = Color.black;
			txtPosP[i].text = string.Empty;
			if (i < 12)
			{
				miniPremio[i].reset();
				txtPremios[i].color = Color.black;
			}
		}
		conta = 0;
		premio = 0;
		saiExtra = false;
		// Clears every won flag by chained assignment; fezCheia must be false again or check
		// ignores all later numbers.
		fez1 = (fez2 = (fez3 = (fezV = (fezV2 = (fezTriangulo = (fezTriangulo2 = (fezQuadrado = (fezM = (fezW = (fezDupla = (fezMW = (fezDuploTriangulo = (fezPerimetro = (fezCheia = (melada = (fezDuploV = (fezCruz = false)))))))))))))))));
		escondeLinhas();
		extraPrice = 0;
		txtPremio.text = string.Empty;
		// Replaces the 0.3 s period set in Start with 0.5 s.
		InvokeRepeating("doPiscada", 0f, 0.5f);
		MeladaBingo = false;
	}

	/// <summary>
	/// Resets the same cell, label and mini-prize visuals as Reset, without touching marks, hints
	/// or won flags.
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
				txtPremios[i].color = Color.black;
			}
		}
	}

	/// <summary>
	/// Hides every overlay and returns each to sorting order 10, below the 11 that checkPremio
	/// gives won overlays.
	/// </summary>
	private void escondeLinhas()
	{
		linha1.SetActive(false);
		linha1.GetComponent<SpriteRenderer>().sortingOrder = 10;
		linha2.SetActive(false);
		linha2.GetComponent<SpriteRenderer>().sortingOrder = 10;
		linha3.SetActive(false);
		linha3.GetComponent<SpriteRenderer>().sortingOrder = 10;
		perimetro.SetActive(false);
		perimetro.GetComponent<SpriteRenderer>().sortingOrder = 10;
		duploTriangulo.SetActive(false);
		duploTriangulo.GetComponent<SpriteRenderer>().sortingOrder = 10;
		mw.SetActive(false);
		mw.GetComponent<SpriteRenderer>().sortingOrder = 10;
		m.SetActive(false);
		m.GetComponent<SpriteRenderer>().sortingOrder = 10;
		w.SetActive(false);
		w.GetComponent<SpriteRenderer>().sortingOrder = 10;
		quadrado.SetActive(false);
		quadrado.GetComponent<SpriteRenderer>().sortingOrder = 10;
		vduplo.SetActive(false);
		vduplo.GetComponent<SpriteRenderer>().sortingOrder = 10;
		triangulo.SetActive(false);
		triangulo.GetComponent<SpriteRenderer>().sortingOrder = 10;
		triangulo2.SetActive(false);
		triangulo2.GetComponent<SpriteRenderer>().sortingOrder = 10;
		cruz.SetActive(false);
		cruz.GetComponent<SpriteRenderer>().sortingOrder = 10;
		v1.SetActive(false);
		v1.GetComponent<SpriteRenderer>().sortingOrder = 10;
		v2.SetActive(false);
		v2.GetComponent<SpriteRenderer>().sortingOrder = 10;
	}

	/// <summary>
	/// Shows the three line overlays in one colour, for both the full-card hint and the won card,
	/// and resets every mini-prize display.
	/// </summary>
	private void showLinhasBingo(Color a)
	{
		linha1.SetActive(true);
		linha2.SetActive(true);
		linha3.SetActive(true);
		linha1.GetComponent<SpriteRenderer>().color = a;
		linha2.GetComponent<SpriteRenderer>().color = a;
		linha3.GetComponent<SpriteRenderer>().color = a;
		for (int i = 0; i < miniPremio.Length; i++)
		{
			miniPremio[i].reset();
		}
	}

	/// <summary>
	/// Counts the marked cells of the whole card. At 14 it flags the missing cell as a full-card
	/// near miss worth premios[11] × aposta, e.g. 1500 × 2 = 3000 at bet 2; it returns true only at
	/// 15.
	/// </summary>
	public bool marcouCheia()
	{
		int num = 0;
		for (int i = 0; i < fullPatern.Length; i++)
		{
			if (curPatern[fullPatern[i]])
			{
				num++;
			}
		}
		if (num == fullPatern.Length - 1)
		{
			for (int j = 0; j < fullPatern.Length; j++)
			{
				if (!curPatern[fullPatern[j]])
				{
					// j is the position within fullPatern; fullPatern[j] is the cell itself.
					pbs[11] = j;
					pisca(fullPatern[j], 11);
					int num2 = premios[11] * aposta;
					txtPosP[fullPatern[j]].text = num2.ToString();
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = fullPatern[j],
						id = 11
					};
					Color color = CorLinhas[11];
					color.a = 0.5f;
					showLinhasBingo(color);
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
			// premioMelado[11] is cleared only by a full count below or by Reset; melada and
			// MeladaBingo only by Reset.
			premioMelado[11] = true;
			melada = true;
			MeladaBingo = true;
		}
		if (fullPatern.Length == num)
		{
			premioMelado[11] = false;
		}
		return fullPatern.Length == num;
	}

	/// <summary>
	/// Same scheme as marcouCheia for the 12 perimeter cells and tier 10; unlike the lower shapes
	/// it does not consult pbs before flagging.
	/// </summary>
	public bool marcouPerimetro()
	{
		int num = 0;
		for (int i = 0; i < perimetroPatern.Length; i++)
		{
			if (curPatern[perimetroPatern[i]])
			{
				num++;
			}
		}
		if (num == perimetroPatern.Length - 1)
		{
			premioMelado[10] = true;
			for (int j = 0; j < perimetroPatern.Length; j++)
			{
				if (!curPatern[perimetroPatern[j]])
				{
					pbs[10] = j;
					int num2 = premios[10] * aposta;
					txtPosP[perimetroPatern[j]].text = num2.ToString();
					pisca(perimetroPatern[j], 10);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = perimetroPatern[j],
						id = 10
					};
					melada = true;
					Color color = CorLinhas[10];
					color.a = 0.5f;
					perimetro.SetActive(true);
					perimetro.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (perimetroPatern.Length == num)
		{
			premioMelado[10] = false;
		}
		return perimetroPatern.Length == num;
	}

	/// <summary>
	/// Double-triangle test for tier 9, 12 cells, with a near miss worth premios[9] × aposta.
	/// </summary>
	public bool marcoudTriangulo()
	{
		int num = 0;
		for (int i = 0; i < dTrianguloPatern.Length; i++)
		{
			if (curPatern[dTrianguloPatern[i]])
			{
				num++;
			}
		}
		if (num == dTrianguloPatern.Length - 1)
		{
			premioMelado[9] = true;
			for (int j = 0; j < dTrianguloPatern.Length; j++)
			{
				if (!curPatern[dTrianguloPatern[j]])
				{
					// Array.IndexOf returns the first tier slot holding j, or -1; only when that
					// slot lies above this tier does the method withdraw the cell from its own
					// mini prize and return false without flagging it, leaving premioMelado[9]
					// set.
					if (Array.IndexOf(pbs, j) > 9)
					{
						removepisca(dTrianguloPatern[j], 9);
						return false;
					}
					pbs[9] = j;
					int num2 = premios[9] * aposta;
					txtPosP[dTrianguloPatern[j]].text = num2.ToString();
					pisca(dTrianguloPatern[j], 9);
					melada = true;
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = dTrianguloPatern[j],
						id = 9
					};
					Color color = CorLinhas[9];
					color.a = 0.5f;
					duploTriangulo.SetActive(true);
					duploTriangulo.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (dTrianguloPatern.Length == num)
		{
			premioMelado[9] = false;
		}
		return dTrianguloPatern.Length == num;
	}

	/// <summary>
	/// MW test for tier 8, ten cells; unlike the perimeter and double triangle it does not set
	/// melada.
	/// </summary>
	public bool marcouMW()
	{
		int num = 0;
		for (int i = 0; i < mwPatern.Length; i++)
		{
			if (curPatern[mwPatern[i]])
			{
				num++;
			}
		}
		if (num == mwPatern.Length - 1)
		{
			premioMelado[8] = true;
			for (int j = 0; j < mwPatern.Length; j++)
			{
				if (!curPatern[mwPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 8)
					{
						removepisca(mwPatern[j], 8);
						return false;
					}
					pbs[8] = j;
					int num2 = premios[8] * aposta;
					txtPosP[mwPatern[j]].text = num2.ToString();
					pisca(mwPatern[j], 8);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = mwPatern[j],
						id = 8
					};
					Color color = CorLinhas[8];
					color.a = 0.5f;
					mw.SetActive(true);
					mw.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (mwPatern.Length == num)
		{
			premioMelado[8] = false;
		}
		return mwPatern.Length == num;
	}

	/// <summary>
	/// W test; it shares tier 6 with marcouM, so when both are one away in the same pass, marcouW,
	/// called after marcouM in checkPremio, leaves its own position in pbs[6].
	/// </summary>
	public bool marcouW()
	{
		int num = 0;
		for (int i = 0; i < wPatern.Length; i++)
		{
			if (curPatern[wPatern[i]])
			{
				num++;
			}
		}
		if (num == wPatern.Length - 1)
		{
			premioMelado[6] = true;
			for (int j = 0; j < wPatern.Length; j++)
			{
				if (!curPatern[wPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 6)
					{
						removepisca(wPatern[j], 6);
						return false;
					}
					pbs[6] = j;
					int num2 = premios[6] * aposta;
					txtPosP[wPatern[j]].text = num2.ToString();
					pisca(wPatern[j], 6);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = wPatern[j],
						id = 6
					};
					Color color = CorLinhas[6];
					color.a = 0.5f;
					w.SetActive(true);
					w.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (wPatern.Length == num)
		{
			premioMelado[6] = false;
		}
		return wPatern.Length == num;
	}

	/// <summary>
	/// M test, tier 6, nine cells; see marcouW for the shared slots.
	/// </summary>
	public bool marcouM()
	{
		int num = 0;
		for (int i = 0; i < mPatern.Length; i++)
		{
			if (curPatern[mPatern[i]])
			{
				num++;
			}
		}
		if (num == mPatern.Length - 1)
		{
			premioMelado[6] = true;
			for (int j = 0; j < mPatern.Length; j++)
			{
				if (!curPatern[mPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 6)
					{
						removepisca(mPatern[j], 6);
						return false;
					}
					pbs[6] = j;
					int num2 = premios[6] * aposta;
					txtPosP[mPatern[j]].text = num2.ToString();
					pisca(mPatern[j], 6);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = mPatern[j],
						id = 6
					};
					Color color = CorLinhas[6];
					color.a = 0.5f;
					m.SetActive(true);
					m.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (mPatern.Length == num)
		{
			premioMelado[6] = false;
		}
		return mPatern.Length == num;
	}

	/// <summary>
	/// Square test, tier 5: the eight cells around centre cell 7.
	/// </summary>
	public bool marcouQuadrado()
	{
		int num = 0;
		for (int i = 0; i < quadPatern.Length; i++)
		{
			if (curPatern[quadPatern[i]])
			{
				num++;
			}
		}
		if (num == quadPatern.Length - 1)
		{
			premioMelado[5] = true;
			for (int j = 0; j < quadPatern.Length; j++)
			{
				if (!curPatern[quadPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 5)
					{
						removepisca(quadPatern[j], 5);
						return false;
					}
					pbs[5] = j;
					int num2 = premios[5] * aposta;
					txtPosP[quadPatern[j]].text = num2.ToString();
					pisca(quadPatern[j], 5);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = quadPatern[j],
						id = 5
					};
					Color color = CorLinhas[5];
					color.a = 0.5f;
					quadrado.SetActive(true);
					quadrado.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (quadPatern.Length == num)
		{
			premioMelado[5] = false;
		}
		return quadPatern.Length == num;
	}

	public bool marcouTriangulo()
	{
		int num = 0;
		for (int i = 0; i < triPatern.Length; i++)
		{
			if (curPatern[triPatern[i]])
			{
				num++;
			}
		}
		if (num == triPatern.Length - 1)
		{
			premioMelado[3] = true;
			for (int j = 0; j < triPatern.Length; j++)
			{
				if (!curPatern[triPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 3)
					{
						removepisca(triPatern[j], 3);
						return false;
					}
					pbs[3] = j;
					int num2 = premios[3] * aposta;
					txtPosP[triPatern[j]].text = num2.ToString();
					pisca(triPatern[j], 3);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = triPatern[j],
						id = 3
					};
					Color color = CorLinhas[3];
					color.a = 0.5f;
					triangulo.SetActive(true);
					triangulo.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (triPatern.Length == num)
		{
			premioMelado[3] = false;
		}
		return triPatern.Length == num;
	}

	public bool marcouCruz()
	{
		int num = 0;
		for (int i = 0; i < cruzPatern.Length; i++)
		{
			if (curPatern[cruzPatern[i]])
			{
				num++;
			}
		}
		if (num == cruzPatern.Length - 1)
		{
			premioMelado[2] = true;
			for (int j = 0; j < cruzPatern.Length; j++)
			{
				if (!curPatern[cruzPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 2)
					{
						removepisca(cruzPatern[j], 2);
						return false;
					}
					pbs[2] = j;
					int num2 = premios[2] * aposta;
					txtPosP[cruzPatern[j]].text = num2.ToString();
					pisca(cruzPatern[j], 2);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = cruzPatern[j],
						id = 2
					};
					Color color = CorLinhas[2];
					color.a = 0.5f;
					cruz.SetActive(true);
					cruz.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		if (cruzPatern.Length == num)
		{
			premioMelado[2] = false;
		}
		return cruzPatern.Length == num;
	}

	/// <summary>
	/// V2 test on tier 1, shared with marcouV; it never sets premioMelado, so its near misses add
	/// nothing to extraPrice.
	/// </summary>
	public bool marcouV2()
	{
		int num = 0;
		for (int i = 0; i < v2Patern.Length; i++)
		{
			if (curPatern[v2Patern[i]])
			{
				num++;
			}
		}
		if (num == v2Patern.Length - 1)
		{
			for (int j = 0; j < v2Patern.Length; j++)
			{
				if (!curPatern[v2Patern[j]])
				{
					if (Array.IndexOf(pbs, j) > 1)
					{
						removepisca(v2Patern[j], 1);
						return false;
					}
					pbs[1] = j;
					int num2 = premios[1] * aposta;
					txtPosP[v2Patern[j]].text = num2.ToString();
					pisca(v2Patern[j], 1);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = v2Patern[j],
						id = 1
					};
					Color color = CorLinhas[1];
					color.a = 0.5f;
					v2.SetActive(true);
					v2.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		return v2Patern.Length == num;
	}

	/// <summary>
	/// V test, tier 1, with the same slots and rules as marcouV2.
	/// </summary>
	public bool marcouV()
	{
		int num = 0;
		for (int i = 0; i < vPatern.Length; i++)
		{
			if (curPatern[vPatern[i]])
			{
				num++;
			}
		}
		if (num == vPatern.Length - 1)
		{
			for (int j = 0; j < vPatern.Length; j++)
			{
				if (!curPatern[vPatern[j]])
				{
					if (Array.IndexOf(pbs, j) > 1)
					{
						removepisca(vPatern[j], 1);
						return false;
					}
					pbs[1] = j;
					int num2 = premios[1] * aposta;
					txtPosP[vPatern[j]].text = num2.ToString();
					pisca(vPatern[j], 1);
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = vPatern[j],
						id = 1
					};
					Color color = CorLinhas[1];
					color.a = 0.5f;
					v1.SetActive(true);
					v1.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
					break;
				}
			}
		}
		return vPatern.Length == num;
	}

	/// <summary>
	/// Adds up every hint label on the card; int.Parse throws if a label holds anything other than
	/// an integer or empty text.
	/// </summary>
	public int posPremio()
	{
		int num = 0;
		for (int i = 0; i < 15; i++)
		{
			if (!string.IsNullOrEmpty(txtPosP[i].text))
			{
				num += int.Parse(txtPosP[i].text);
			}
		}
		return num;
	}

	public bool marcouLinha1()
	{
		int num = 0;
		for (int i = 0; i < l1Patern.Length; i++)
		{
			if (curPatern[l1Patern[i]])
			{
				num++;
			}
		}
		if (num == l1Patern.Length - 1)
		{
			for (int j = 0; j < l1Patern.Length; j++)
			{
				if (curPatern[l1Patern[j]])
				{
					continue;
				}
				if (!fezDupla && fez2 || !fezDupla && fez3)
				{
					pbs[7] = j;
					pisca(l1Patern[j], 7);
					premioMelado[7] = true;
					int num2 = premios[7] * aposta;
					txtPosP[l1Patern[j]].text = num2.ToString();
					Color color = CorLinhas[7];
					color.a = 0.5f;
					linha1.SetActive(true);
					linha1.GetComponent<SpriteRenderer>().color = color;
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = l1Patern[j],
						id = 7
					};
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
				}
				else if (fezDupla)
				{
					// Two lines won and this one a cell short leaves the card one from full, so
					// the hint uses tier 11's prize and colour without touching pbs or melada.
					premioMelado[11] = true;
					pisca(l1Patern[j], 11);
					int num3 = premios[11] * aposta;
					txtPosP[l1Patern[j]].text = num3.ToString();
					pMelado item2 = new pMelado
					{
						creditos = num3,
						pedra = l1Patern[j],
						id = 11
					};
					Color color2 = CorLinhas[11];
					color2.a = 0.5f;
					linha1.SetActive(true);
					linha1.GetComponent<SpriteRenderer>().color = color2;
					if (!lstMelados.Contains(item2))
					{
						lstMelados.Add(item2);
					}
				}
				else if (Array.IndexOf(pbs, j) <= 0)
				{
					// Reached when j sits in no pbs slot above 0; this class only ever puts -1 in
					// pbs[0], so the single-line hint shows only when no tier holds position j.
					pisca(l1Patern[j], 0);
					int num4 = premios[0] * aposta;
					txtPosP[l1Patern[j]].text = num4.ToString();
					pMelado item3 = new pMelado
					{
						creditos = num4,
						pedra = l1Patern[j],
						id = 0
					};
					Color color3 = CorLinhas[0];
					color3.a = 0.5f;
					linha1.SetActive(true);
					linha1.GetComponent<SpriteRenderer>().color = color3;
					if (!lstMelados.Contains(item3))
					{
						lstMelados.Add(item3);
					}
				}
				else
				{
					// Otherwise the cell is withdrawn from the single-line mini prize.
					removepisca(l1Patern[j], 0);
				}
				break;
			}
		}
		return l1Patern.Length == num;
	}

	public bool marcouLinha2()
	{
		int num = 0;
		for (int i = 0; i < l2Patern.Length; i++)
		{
			if (curPatern[l2Patern[i]])
			{
				num++;
			}
		}
		if (num == l2Patern.Length - 1)
		{
			for (int j = 0; j < l2Patern.Length; j++)
			{
				if (curPatern[l2Patern[j]])
				{
					continue;
				}
				if (!fezDupla && fez1 || !fezDupla && fez3)
				{
					pbs[7] = j;
					premioMelado[7] = true;
					pisca(l2Patern[j], 7);
					int num2 = premios[7] * aposta;
					txtPosP[l2Patern[j]].text = num2.ToString();
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = l2Patern[j],
						id = 0
					};
					Color color = CorLinhas[7];
					color.a = 0.5f;
					linha2.SetActive(true);
					linha2.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
				}
				else if (fezDupla)
				{
					premioMelado[11] = true;
					pisca(l2Patern[j], 11);
					int num3 = premios[11] * aposta;
					txtPosP[l2Patern[j]].text = num3.ToString();
					pMelado item2 = new pMelado
					{
						creditos = num3,
						pedra = l2Patern[j],
						id = 0
					};
					Color color2 = CorLinhas[11];
					color2.a = 0.5f;
					linha2.SetActive(true);
					linha2.GetComponent<SpriteRenderer>().color = color2;
					if (!lstMelados.Contains(item2))
					{
						lstMelados.Add(item2);
					}
				}
				else if (Array.IndexOf(pbs, j) <= 0)
				{
					pisca(l2Patern[j], 0);
					int num4 = premios[0] * aposta;
					txtPosP[l2Patern[j]].text = num4.ToString();
					pMelado item3 = new pMelado
					{
						creditos = num4,
						pedra = l2Patern[j],
						id = 0
					};
					Color color3 = CorLinhas[0];
					color3.a = 0.5f;
					linha2.SetActive(true);
					linha2.GetComponent<SpriteRenderer>().color = color3;
					if (!lstMelados.Contains(item3))
					{
						lstMelados.Add(item3);
					}
				}
				else
				{
					removepisca(l2Patern[j], 0);
				}
				break;
			}
		}
		return l2Patern.Length == num;
	}

	public bool marcouLinha3()
	{
		int num = 0;
		for (int i = 0; i < l3Patern.Length; i++)
		{
			if (curPatern[l3Patern[i]])
			{
				num++;
			}
		}
		if (num == l3Patern.Length - 1)
		{
			for (int j = 0; j < l3Patern.Length; j++)
			{
				if (curPatern[l3Patern[j]])
				{
					continue;
				}
				if (!fezDupla && fez1 || !fezDupla && fez2)
				{
					pbs[7] = j;
					premioMelado[7] = true;
					pisca(l3Patern[j], 7);
					int num2 = premios[7] * aposta;
					txtPosP[l3Patern[j]].text = num2.ToString();
					pMelado item = new pMelado
					{
						creditos = num2,
						pedra = l3Patern[j],
						id = 0
					};
					Color color = CorLinhas[7];
					color.a = 0.5f;
					linha3.SetActive(true);
					linha3.GetComponent<SpriteRenderer>().color = color;
					if (!lstMelados.Contains(item))
					{
						lstMelados.Add(item);
					}
				}
				else if (fezDupla)
				{
					premioMelado[11] = true;
					pisca(l3Patern[j], 11);
					int num3 = premios[11] * aposta;
					txtPosP[l3Patern[j]].text = num3.ToString();
					pMelado item2 = new pMelado
					{
						creditos = num3,
						pedra = l3Patern[j],
						id = 0
					};
					Color color2 = CorLinhas[11];
					color2.a = 0.5f;
					linha3.SetActive(true);
					linha3.GetComponent<SpriteRenderer>().color = color2;
					if (!lstMelados.Contains(item2))
					{
						lstMelados.Add(item2);
					}
				}
				else if (Array.IndexOf(pbs, j) <= 0)
				{
					pisca(l3Patern[j], 0);
					int num4 = premios[0] * aposta;
					txtPosP[l3Patern[j]].text = num4.ToString();
					pMelado item3 = new pMelado
					{
						creditos = num4,
						pedra = l3Patern[j],
						id = 0
					};
					Color color3 = CorLinhas[0];
					color3.a = 0.5f;
					linha3.SetActive(true);
					linha3.GetComponent<SpriteRenderer>().color = color3;
					if (!lstMelados.Contains(item3))
					{
						lstMelados.Add(item3);
					}
				}
				else
				{
					removepisca(l3Patern[j], 0);
				}
				break;
			}
		}
		return l3Patern.Length == num;
	}

	/// <summary>
	/// Prizes and hint labels already computed keep the old bet until the next checkPremio.
	/// </summary>
	public void setAposta(int a)
	{
		txtAposta.text = a.ToString();
		aposta = a;
	}

	/// <summary>
	/// Maps a ball number to a colour by tens: 1–10 give index 0, 11–20 give 1, up to 71–80 giving
	/// 7; e.g. 37 gives 3. Anything 81 or above gives 8, and anything under 11, zero or negative
	/// included, gives 0.
	/// </summary>
	private Color miniColor(int a)
	{
		if (a < 11)
		{
			return minipColor[0];
		}
		if (a < 21)
		{
			return minipColor[1];
		}
		if (a < 31)
		{
			return minipColor[2];
		}
		if (a < 41)
		{
			return minipColor[3];
		}
		if (a < 51)
		{
			return minipColor[4];
		}
		if (a < 61)
		{
			return minipColor[5];
		}
		if (a < 71)
		{
			return minipColor[6];
		}
		if (a < 81)
		{
			return minipColor[7];
		}
		return minipColor[8];
	}

	/// <summary>
	/// Marks cell a for blinking and passes it to tier b's mini prize in the colour of its ball
	/// number.
	/// </summary>
	private void pisca(int a, int b)
	{
		vm[a] = true;
		miniPremio[b].pisca(a, miniColor(int.Parse(num[a].text)));
	}

	/// <summary>
	/// Withdraws cell a from tier b's mini prize; vm stays set, so the cell keeps blinking.
	/// </summary>
	private void removepisca(int a, int b)
	{
		miniPremio[b].remove(a);
	}

	/// <summary>
	/// Plays the marked state, and after 30 draws also starts the extra flash of animaExtra.
	/// </summary>
	private void marca(int a)
	{
		numBG[a].Play("preto");
		if (conta > 30)
		{
			StartCoroutine(animaExtra(a));
		}
	}

	public bool piscaG()
	{
		return piscaGanho;
	}

	/// <summary>
	/// Pulses a won pattern five times, 0.3 s shrunk to 0.9 and 0.3 s at normScale, about 3 s in
	/// all; overlapping runs share piscaGanho, so the first to finish clears it.
	/// </summary>
	private IEnumerator animaBloco(int[] a)
	{
		piscaGanho = true;
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < a.Length; j++)
			{
				pedras[a[j]].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			yield return new WaitForSeconds(0.3f);
			for (int k = 0; k < a.Length; k++)
			{
				pedras[a[k]].transform.localScale = normScale;
			}
			yield return new WaitForSeconds(0.3f);
		}
		piscaGanho = false;
	}

	/// <summary>
	/// Locks in a won pattern: each cell stays marked, stops blinking and loses its hint label, the
	/// tier's mini prize and label are updated, and tiers above 5 then pulse.
	/// </summary>
	private IEnumerator ligaBloco(int[] a, int p)
	{
		for (int i = 0; i < a.Length; i++)
		{
			numBG[a[i]].Play("preto");
			vm[a[i]] = false;
			num[a[i]].color = Color.white;
			txtPosP[a[i]].text = string.Empty;
		}
		miniPremio[p].desligaBloco(a);
		txtPremios[p].color = Color.red;
		// After 30 draws marca starts animaExtra, whose four 0.2 s cycles last 0.8 s; this 0.9 s
		// wait outlasts them before any pulse begins.
		if (conta > 30)
		{
			yield return new WaitForSeconds(0.9f);
		}
		if (p > 5)
		{
			StartCoroutine(animaBloco(a));
		}
	}

	/// <summary>
	/// Flashes cell n between normal and marked four times at 0.1 s per state, ending marked with
	/// white text.
	/// </summary>
	private IEnumerator animaExtra(int n)
	{
		for (int i = 0; i < 4; i++)
		{
			numBG[n].Play("normal");
			num[n].color = Color.black;
			yield return new WaitForSeconds(0.1f);
			numBG[n].Play("preto");
			num[n].color = Color.white;
			yield return new WaitForSeconds(0.1f);
		}
		numBG[n].Play("preto");
		num[n].color = Color.white;
	}

	/// <summary>
	/// Tints the cell sprite with the colour of its ball number.
	/// </summary>
	private void verm(int a)
	{
		pedras[a].GetComponent<SpriteRenderer>().color = miniColor(int.Parse(num[a].text));
	}

	private void piscap1(int a)
	{
		numBG[a].Play("piscap1");
	}

	private void piscap2(int a)
	{
		numBG[a].Play("piscap2");
	}

	private void piscavm(int a)
	{
		vm[a] = true;
	}

	/// <summary>
	/// Called on a timer by InvokeRepeating; each call handles one half of the blink for every cell
	/// in vm, tinting on one call and restoring on the next, with cvm recording which half is due.
	/// </summary>
	private void doPiscada()
	{
		if (!cvm)
		{
			for (int i = 0; i < 15; i++)
			{
				if (!vm[i])
				{
					continue;
				}
				// With tColor true this test fails, so blinking is a tint through verm followed by
				// a reset through setNormal.
				if (conta < 30 && !tColor)
				{
					piscap1(i);
				}
				else
				{
					num[i].color = Color.black;
					verm(i);
				}
			}
			cvm = true;
			return;
		}
		for (int j = 0; j < 15; j++)
		{
			if (!vm[j])
			{
				continue;
			}
			if (conta < 30 && !tColor)
			{
				piscap2(j);
			}
			else
			{
				num[j].color = Color.black;
				setNormal(j);
			}
		}
		cvm = false;
	}

	private void Start()
	{
		InvokeRepeating("doPiscada", 0f, 0.3f);
		// Assumes every cell shares the first cell's scale, since animaBloco restores all of them
		// to it.
		normScale = pedras[0].transform.localScale;
	}

	public void setNum(int a, int b)
	{
		num[a].text = b.ToString();
	}

	/// <summary>
	/// Feeds the card's own numbers to check line by line, one per call; after 15 calls sIndex
	/// passes the end of fullPatern and the next call throws.
	/// </summary>
	public void simulacc()
	{
		string text = num[fullPatern[sIndex]].text;
		check(int.Parse(text));
		sIndex++;
	}

	/// <summary>
	/// Deletes every hint for cell a; the index steps back after each RemoveAt so the entry shifted
	/// into slot i is tested too.
	/// </summary>
	private void removeMelado(int a)
	{
		for (int i = 0; i < lstMelados.Count; i++)
		{
			if (lstMelados[i].pedra == a)
			{
				lstMelados.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Handles one drawn number: after a full card it is ignored; otherwise conta grows even for
	/// numbers not on the card, and only the first cell whose text matches is marked.
	/// </summary>
	public void check(int a)
	{
		if (fezCheia)
		{
			return;
		}
		// An empty format gives the plain integer text, the same form setNum writes.
		string text = a.ToString(string.Empty);
		conta++;
		for (int i = 0; i < 15; i++)
		{
			if (num[i].text == text)
			{
				marca(i);
				curPatern[i] = true;
				num[i].color = Color.white;
				removeMelado(i);
				// Prizes are evaluated at once and again 0.3 s later unless the card is full; the
				// delayed pass sees whatever has been marked by then.
				checkPremio();
				if (!fezCheia)
				{
					Invoke("checkPremio", 0.3f);
				}
				break;
			}
		}
		// Once any line is won, desligaBloco runs on the single-line mini prize for all three
		// lines; once a double line exists, it also runs on the double-line one for each won line.
		if (fezDupla)
		{
			if (fez1)
			{
				miniPremio[7].desligaBloco(l1Patern);
			}

			if (fez2)
			{
				miniPremio[7].desligaBloco(l2Patern);
			}

			if (fez3)
			{
				miniPremio[7].desligaBloco(l3Patern);
			}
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
		// With a big prize one cell away, every mini-prize display except the last is reset.
		if (melada)
		{
			for (int j = 0; j < miniPremio.Length - 1; j++)
			{
				miniPremio[j].reset();
			}
		}
	}

	/// <summary>
	/// Rebuilds premio and extraPrice from zero. A new full card skips everything else; otherwise
	/// the perimeter and double triangle are tested first and, if either is won, every smaller
	/// pattern is skipped, both for new wins and for payment in calculaPremio.
	/// </summary>
	private void checkPremio()
	{
		extraPrice = 0;
		premio = 0;
		if (!fezCheia && marcouCheia())
		{
			fezCheia = true;
			escondeLinhas();
			showLinhasBingo(Color.red);
			// Example: a full card on draw 28 with isAcumulado set pays acumulado; on draw 31, or
			// with the jackpot off, it pays premios[11] × aposta.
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
				perimetro.GetComponent<SpriteRenderer>().color = Color.red;
				perimetro.GetComponent<SpriteRenderer>().sortingOrder = 11;
				sndPerimetro.Play();
				StartCoroutine(ligaBloco(perimetroPatern, 10));
			}
			if (!fezDuploTriangulo && marcoudTriangulo())
			{
				fezDuploTriangulo = true;
				duploTriangulo.SetActive(true);
				duploTriangulo.GetComponent<SpriteRenderer>().color = Color.red;
				duploTriangulo.GetComponent<SpriteRenderer>().sortingOrder = 11;
				sndDuploTriangulo.Play();
				StartCoroutine(ligaBloco(dTrianguloPatern, 9));
			}
			if (!fezPerimetro && !fezDuploTriangulo)
			{
				if (!fezMW && marcouMW())
				{
					fezMW = true;
					mw.SetActive(true);
					mw.GetComponent<SpriteRenderer>().color = Color.red;
					mw.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndMW.Play();
					StartCoroutine(ligaBloco(mwPatern, 8));
				}
				// A double line counts when any two lines are complete; each marcouLinha call can
				// flag near misses again, and the Contains test on lstMelados skips entries
				// already present.
				if ((!fezDupla && marcouLinha1() && marcouLinha2()) || (!fezDupla && marcouLinha1() && marcouLinha3()) || (!fezDupla && marcouLinha3() && marcouLinha2()))
				{
					fezDupla = true;
					premioMelado[7] = false;
					sndLinhaDupla.Play();
					// Every complete line is locked into tier 7, which can be all three.
					if (marcouLinha1())
					{
						StartCoroutine(ligaBloco(l1Patern, 7));
						linha1.SetActive(true);
						linha1.GetComponent<SpriteRenderer>().color = Color.red;
						linha1.GetComponent<SpriteRenderer>().sortingOrder = 11;
					}
					if (marcouLinha2())
					{
						StartCoroutine(ligaBloco(l2Patern, 7));
						linha2.SetActive(true);
						linha2.GetComponent<SpriteRenderer>().color = Color.red;
						linha2.GetComponent<SpriteRenderer>().sortingOrder = 11;
					}
					if (marcouLinha3())
					{
						StartCoroutine(ligaBloco(l3Patern, 7));
						linha3.SetActive(true);
						linha3.GetComponent<SpriteRenderer>().color = Color.red;
						linha3.GetComponent<SpriteRenderer>().sortingOrder = 11;
					}
				}
				if (!fezM && marcouM())
				{
					fezM = true;
					m.SetActive(true);
					m.GetComponent<SpriteRenderer>().color = Color.red;
					m.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndM.Play();
					StartCoroutine(ligaBloco(mPatern, 6));
				}
				if (!fezW && marcouW())
				{
					fezW = true;
					w.SetActive(true);
					w.GetComponent<SpriteRenderer>().color = Color.red;
					w.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndW.Play();
					StartCoroutine(ligaBloco(wPatern, 6));
				}
				if (!fezQuadrado && marcouQuadrado())
				{
					fezQuadrado = true;
					quadrado.SetActive(true);
					quadrado.GetComponent<SpriteRenderer>().color = Color.red;
					quadrado.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndMedio.Play();
					StartCoroutine(ligaBloco(quadPatern, 5));
				}
				// Short-circuit: marcouV2 runs here only when marcouV reports a complete V.
				if (!fezDuploV && marcouV() && marcouV2())
				{
					fezDuploV = true;
					vduplo.SetActive(true);
					vduplo.GetComponent<SpriteRenderer>().color = Color.red;
					vduplo.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndMedio.Play();
					StartCoroutine(ligaBloco(vPatern, 4));
					StartCoroutine(ligaBloco(v2Patern, 4));
				}
				if (!fezTriangulo && marcouTriangulo())
				{
					triangulo.SetActive(true);
					triangulo.GetComponent<SpriteRenderer>().color = Color.red;
					triangulo.GetComponent<SpriteRenderer>().sortingOrder = 11;
					fezTriangulo = true;
					sndMedio.Play();
					StartCoroutine(ligaBloco(triPatern, 3));
				}
				if (!fezCruz && marcouCruz())
				{
					fezCruz = true;
					cruz.SetActive(true);
					cruz.GetComponent<SpriteRenderer>().color = Color.red;
					cruz.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndBaixo.Play();
					StartCoroutine(ligaBloco(cruzPatern, 2));
				}
				if (!fezV && marcouV())
				{
					v1.SetActive(true);
					v1.GetComponent<SpriteRenderer>().color = Color.red;
					v1.GetComponent<SpriteRenderer>().sortingOrder = 11;
					fezV = true;
					sndBaixo.Play();
					StartCoroutine(ligaBloco(vPatern, 1));
				}
				if (!fezV2 && marcouV2())
				{
					fezV2 = true;
					v2.SetActive(true);
					v2.GetComponent<SpriteRenderer>().color = Color.red;
					v2.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndBaixo.Play();
					StartCoroutine(ligaBloco(v2Patern, 1));
				}
				if (!fez1 && marcouLinha1())
				{
					fez1 = true;
					linha1.SetActive(true);
					linha1.GetComponent<SpriteRenderer>().color = Color.red;
					linha1.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndBaixo.Play();
					StartCoroutine(ligaBloco(l1Patern, 0));
				}
				if (!fez2 && marcouLinha2())
				{
					fez2 = true;
					linha2.SetActive(true);
					linha2.GetComponent<SpriteRenderer>().color = Color.red;
					linha2.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndBaixo.Play();
					StartCoroutine(ligaBloco(l2Patern, 0));
				}
				if (!fez3 && marcouLinha3())
				{
					fez3 = true;
					linha3.SetActive(true);
					linha3.GetComponent<SpriteRenderer>().color = Color.red;
					linha3.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndBaixo.Play();
					StartCoroutine(ligaBloco(l3Patern, 0));
				}
				if (!fezTriangulo2 && marcouV() && marcouLinha1())
				{
					fezTriangulo2 = true;
					triangulo2.SetActive(true);
					triangulo2.GetComponent<SpriteRenderer>().color = Color.red;
					triangulo2.GetComponent<SpriteRenderer>().sortingOrder = 11;
					sndMedio.Play();
				}
			}
			// Runs only when this pass found no new full card, while bestMelado below runs on
			// every pass.
			calculaPremio();
		}
		bestMelado();
	}

	/// <summary>
	/// For each blinking cell, replaces its hint label with the highest credits among that cell's
	/// hints; e.g. a cell hinted by the triangle (10) and a line (3) at bet 1 shows 10.
	/// </summary>
	public void bestMelado()
	{
		for (int i = 0; i < vm.Length; i++)
		{
			if (!vm[i])
			{
				continue;
			}
			List<pMelado> list = new List<pMelado>();
			foreach (pMelado lstMelado in lstMelados)
			{
				if (lstMelado.pedra == i)
				{
					list.Add(lstMelado);
				}
			}
			list = list.OrderByDescending((pMelado a) => a.creditos).ToList();
			if (list.Count > 0)
			{
				txtPosP[i].text = list[0].creditos.ToString();
			}
		}
	}

	/// <summary>
	/// Adds each won tier's prize times aposta, with exclusions between overlapping shapes.
	/// </summary>
	private void calculaPremio()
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
			// Both big shapes together pay their sum, e.g. (750 + 500) × 1 = 1250 at bet 1.
			if (fezPerimetro && fezDuploTriangulo)
			{
				premio = premios[10] * aposta + premios[9] * aposta;
			}
			if (!fezPerimetro && !fezDuploTriangulo)
			{
				if (fezMW)
				{
					premio += premios[8] * aposta;
				}
				// M and W pay tier 6 once between them, and not at all once MW is won.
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
				// A single V pays 3 × aposta only without double V or MW, and only when it is not
				// inside a won triangle2 or M (for V2, a won triangle or W).
				if (!fezDuploV && !fezMW && ((fezV && !fezTriangulo2 && !fezM) || (fezV2 && !fezTriangulo && !fezW)))
				{
					premio += premios[1] * aposta;
				}
				if (fezDupla)
				{
					premio += premios[7] * aposta;
				}
				else if ((!fezTriangulo2 && fez1) || (!fezCruz && fez2) || (!fezTriangulo && fez3))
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
	/// Adds extras[i] × aposta for each open near miss in tiers 2–11; e.g. at bet 3 with tiers 2
	/// and 9 open, 1 × 3 + 16 × 3 = 51.
	/// </summary>
	private void calculaExtra()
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
	/// Adds the adcional fractions for the same open near misses on top of whatever extraPrice
	/// already holds.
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
