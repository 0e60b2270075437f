/*
 * Tracks one 15-cell bingo card. It marks drawn numbers, finds completed and nearly completed
 * prize patterns, and works out the payout. `check` takes a drawn number, marks the matching cell
 * and runs `checkPremio`. `checkPremio` calls each `marcou*` test against the index arrays held in
 * the fields. A test returns true when every cell of its pattern is marked. When exactly one cell
 * is missing, the test flags that cell as a near-win showing the credits it would pay and records
 * it in `lstMelados`. Completed patterns set a `fez*` flag, play a sound, show an overlay and
 * start `ligaBloco`; `calculaPremio` and `calculaExtra` then turn the flags into `premio` and
 * `extraPrice`. `Reset` must run between rounds, since every flag, slot table and list persists
 * across draws until then.
 */
using OPS.Obfuscator.Attribute;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x020001AD RID: 429
[DoNotObfuscateClass]
public class CartelaBigBingoBS : MonoBehaviour
{
	// Token: 0x060008F3 RID: 2291 RVA: 0x00023358 File Offset: 0x00021558
	private void Awake()
	{
	}

	public bool filar()
	{
		// `melada` is set only by `marcouCheia` when exactly one cell of the full card is still
		// unmarked, and only `Reset` clears it. So this stays true for the rest of the round even
		// after the card completes.
		return this.melada;
	}

	public int Ganho()
	{
		// `premio` is rebuilt from zero on every `checkPremio` pass, so this reports the total for
		// the latest draw, not a running sum.
		return this.premio;
	}

	public bool temExtra()
	{
		// The flag latches: once `extraPrice` has exceeded `aposta` on any call, later calls
		// return true until `Reset`, even if `extraPrice` drops. Example: `aposta` 2 and
		// `extraPrice` 4 gives true.
		if (this.extraPrice > this.aposta)
		{
			this.saiExtra = true;
		}
		return this.saiExtra;
	}

	public void desativaAcumulado(bool a)
	{
		// When true, a full card reached within 30 counted draws pays `acumulado` instead of
		// `premios[11] * aposta`.
		this.isAcumulado = a;
	}

	public void setAcumulado(int a)
	{
		// Amount paid as `premio` on the accumulated path in `checkPremio`; it is not multiplied
		// by `aposta`.
		this.acumulado = a;
	}

	private void setNormal(int a)
	{
		// Index `a` must be 0..14, the card's cell range.
		this.pedras[a].normaliza();
	}

	public bool anySound()
	{
		// True while any of these ten sources is still playing, for callers that wait for prize
		// sounds to end.
		return this.sndBaixo.isPlaying || this.sndMedio.isPlaying || this.sndBingo.isPlaying || this.sndAcumulado.isPlaying || this.sndPerimetro.isPlaying || this.sndDuploTriangulo.isPlaying || this.sndMW.isPlaying || this.sndLinhaDupla.isPlaying || this.sndM.isPlaying || this.sndW.isPlaying;
	}

	// Token: 0x060008F2 RID: 2290 RVA: 0x0002332C File Offset: 0x0002152C
	public void Reset()
	{
        // Clears every per-round flag and table; `check` and `checkPremio` assume this ran before
        // the first draw of a round.
        isFilar = false;
		this.lstMelados.Clear();
		this.pagouAcumulado = false;
		// `vm` marks cells currently showing a near-win value; `pisca` sets entries, `ligaBloco`
		// clears them, and `bestMelado` reads them.
		this.vm = new bool[15];
        this.extras = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 8, 16, 25, 50 };
		// One near-win flag per prize slot 0..11; `calculaExtra` reads slots 2..11 to build
		// `extraPrice`.
		this.premioMelado = new bool[12];
		// One entry per prize slot holding the position j, within that pattern's array, of its
		// missing cell, or -1 when there is none. The value is a position in the pattern array,
		// not a cell index.
		this.pbs = new int[]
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
		this.curPatern = new bool[15];
		// The loop covers all 15 cells, but only 12 prize displays and labels exist, one per prize
		// slot, hence the i < 12 guard.
		for (int i = 0; i < 15; i++)
		{
			this.setNormal(i);
			if (i < 12)
			{
				this.miniPremio[i].reset();
				this.txtPremios[i].color = Color.white;
			}
		}
		// `conta` counts draws for this card; `checkPremio` compares it with 30 to choose the
		// accumulated prize.
		this.conta = 0;
		this.premio = 0;
		this.saiExtra = false;
		this.fez1 = false;
		this.fez2 = false;
		this.fez3 = false;
		this.fezV = false;
		this.fezV2 = false;
		this.fezCruz = false;
		this.fezDuploV = false;
		this.fezTriangulo = false;
		this.fezQuadrado = false;
		this.fezTriangulo2 = false;
		this.fezM = false;
		this.fezW = false;
		this.fezDupla = false;
		this.fezMW = false;
		this.fezDuploTriangulo = false;
		this.fezPerimetro = false;
		this.fezCheia = false;
		this.melada = false;
		// Hides both the completed-pattern overlays and the near-win overlays.
		this.escondeLinhas();
		this.extraPrice = 0;
		// Clears the shown prize so a stale amount from the previous round is not displayed.
		this.txtPremio.text = string.Empty;
	}

	// Token: 0x060008F4 RID: 2292 RVA: 0x00023514 File Offset: 0x00021714
	public void limpaCor()
	{
		// Resets cell and display visuals only; the pattern flags, `premio`, `pbs` and
		// `lstMelados` are left as they are.
		for (int i = 0; i < 15; i++)
		{
			this.setNormal(i);
			if (i < 12)
			{
				this.miniPremio[i].reset();
				this.txtPremios[i].color = Color.white;
			}
		}
	}

	// Token: 0x060008F5 RID: 2293 RVA: 0x0002356C File Offset: 0x0002176C
	private void escondeLinhas()
	{
		// Turns off every overlay, both the completed ones and the near-win variants; `Reset` and
		// the full-card branch of `checkPremio` rely on this.
		this.linha1.SetActive(false);
		this.linha2.SetActive(false);
		this.linha3.SetActive(false);
		this.perimetro.SetActive(false);
		this.duploTriangulo.SetActive(false);
		this.mw.SetActive(false);
		this.m.SetActive(false);
		this.w.SetActive(false);
		this.quadrado.SetActive(false);
		this.vduplo.SetActive(false);
		this.triangulo.SetActive(false);
		this.triangulo2.SetActive(false);
		this.cruz.SetActive(false);
		this.v1.SetActive(false);
		this.v2.SetActive(false);
		this.linha1M.SetActive(false);
		this.linha2M.SetActive(false);
		this.linha3M.SetActive(false);
		this.linhaVM.SetActive(false);
		this.linhaV2M.SetActive(false);
		this.linhaCruzM.SetActive(false);
		this.linhaTrianguloM.SetActive(false);
		this.linhaPiramideM.SetActive(false);
		this.linhaXXM.SetActive(false);
		this.linhaQuadradoM.SetActive(false);
		this.linhaMM.SetActive(false);
		this.linhaWM.SetActive(false);
		this.linhaMWM.SetActive(false);
		this.linhaDuploTrianguloM.SetActive(false);
		this.linhaPerimetroM.SetActive(false);
		this.linhaBingoM.SetActive(false);
	}

	// Token: 0x060008F6 RID: 2294 RVA: 0x00023728 File Offset: 0x00021928
	private void showLinhasBingo()
	{
		// Shows all three row overlays and resets every prize display, used when the whole card
		// completes.
		this.linha1.SetActive(true);
		this.linha2.SetActive(true);
		this.linha3.SetActive(true);
		for (int i = 0; i < this.miniPremio.Length; i++)
		{
			this.miniPremio[i].reset();
		}
	}

	// Token: 0x060008F7 RID: 2295 RVA: 0x00023780 File Offset: 0x00021980
	public bool marcouCheia()
	{
		// Counts how many cells of the full card are marked; `fullPatern` lists all 15 cells row
		// by row, with row k holding the cells whose index mod 3 equals k.
		int num = 0;
		for (int i = 0; i < this.fullPatern.Length; i++)
		{
			if (this.curPatern[this.fullPatern[i]])
			{
				num++;
			}
		}
		// Exactly one cell left (14 of 15): find it, record it in slot 11, flash it and show the
		// full-card credits. Example: `aposta` 2 gives 1500 * 2 = 3000 on that cell.
		if (num == this.fullPatern.Length - 1)
		{
			for (int j = 0; j < this.fullPatern.Length; j++)
			{
				if (!this.curPatern[this.fullPatern[j]])
				{
					// Stores j, the position inside `fullPatern`, not the cell index
					// `fullPatern[j]`.
					this.pbs[11] = j;
					this.pisca(this.fullPatern[j], 11);
					int creditos = this.premios[11] * this.aposta;
					this.pedras[this.fullPatern[j]].setMelado2(creditos.ToString());
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.fullPatern[j];
					pmelado.id = 11;
					this.linhaBingoM.SetActive(true);
					// `Contains` relies on `pMelado`'s equality, so an equal entry from an earlier
					// pass is not added twice.
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			// Sets the near-win flag for `calculaExtra`, and `melada`, which makes `check` reset
			// the prize displays.
			this.premioMelado[11] = true;
			this.melada = true;
		}
		// A completed card clears its near-win flag so `calculaExtra` no longer counts it.
		if (this.fullPatern.Length == num)
		{
			this.premioMelado[11] = false;
		}
		// True only when all 15 cells are marked.
		return this.fullPatern.Length == num;
	}

	// Token: 0x060008F8 RID: 2296 RVA: 0x000238CC File Offset: 0x00021ACC
	public bool marcouPerimetro()
	{
		// Same counting scheme as `marcouCheia`, over the 12 cells of `perimetroPatern`.
		int num = 0;
		for (int i = 0; i < this.perimetroPatern.Length; i++)
		{
			if (this.curPatern[this.perimetroPatern[i]])
			{
				num++;
			}
		}
		// `premioMelado[10]` is set before the missing cell is examined and stays set even on the
		// early return below.
		if (num == this.perimetroPatern.Length - 1)
		{
			this.premioMelado[10] = true;
			for (int j = 0; j < this.perimetroPatern.Length; j++)
			{
				if (!this.curPatern[this.perimetroPatern[j]])
				{
					// `Array.IndexOf` returns the first slot in `pbs` holding the same position j.
					// A result above 10 means only slot 11 holds it, and then this near-win is
					// withdrawn and false returned. A match in a lower slot is found first and
					// hides one in slot 11.
					if (System.Array.IndexOf<int>(this.pbs, j) > 10)
					{
						this.removepisca(this.perimetroPatern[j], 10);
						return false;
					}
					this.pbs[10] = j;
					int creditos = this.premios[10] * this.aposta;
					this.pedras[this.perimetroPatern[j]].setMelado2(creditos.ToString());
					// `pisca` shows the same credits again through `setMelado2` (slot 10 is at
					// least 2) and marks the cell in `vm` for `bestMelado`.
					this.pisca(this.perimetroPatern[j], 10);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.perimetroPatern[j];
					pmelado.id = 10;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			// The near-win overlay stays on until `checkPremio` hides it when the pattern
			// completes.
			this.linhaPerimetroM.SetActive(true);
		}
		if (this.perimetroPatern.Length == num)
		{
			// Completion clears the near-win flag, so `calculaExtra` stops adding its extra.
			this.premioMelado[10] = false;
		}
		return this.perimetroPatern.Length == num;
	}

	// Token: 0x060008F9 RID: 2297 RVA: 0x00023A48 File Offset: 0x00021C48
	public bool marcoudTriangulo()
	{
		// Counts marked cells of the 12-cell `dTrianguloPatern`; the near-win handling below uses
		// slot 9 with the same rules as the perimeter.
		int num = 0;
		for (int i = 0; i < this.dTrianguloPatern.Length; i++)
		{
			if (this.curPatern[this.dTrianguloPatern[i]])
			{
				num++;
			}
		}
		if (num == this.dTrianguloPatern.Length - 1)
		{
			this.premioMelado[9] = true;
			for (int j = 0; j < this.dTrianguloPatern.Length; j++)
			{
				if (!this.curPatern[this.dTrianguloPatern[j]])
				{
					// Withdraws the near-win when position j is first found in a slot above 9,
					// that is slot 10 or 11 of `pbs`.
					if (System.Array.IndexOf<int>(this.pbs, j) > 9)
					{
						this.removepisca(this.dTrianguloPatern[j], 9);
						return false;
					}
					this.pbs[9] = j;
					int creditos = this.premios[9] * this.aposta;
					this.pedras[this.dTrianguloPatern[j]].setMelado2(creditos.ToString());
					this.pisca(this.dTrianguloPatern[j], 9);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.dTrianguloPatern[j];
					pmelado.id = 9;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaDuploTrianguloM.SetActive(true);
		}
		// Once all 12 cells are marked the slot-9 near-win no longer counts toward `extraPrice`.
		if (this.dTrianguloPatern.Length == num)
		{
			this.premioMelado[9] = false;
		}
		return this.dTrianguloPatern.Length == num;
	}

	// Token: 0x060008FA RID: 2298 RVA: 0x00023BC8 File Offset: 0x00021DC8
	public bool marcouMW()
	{
		// Counts marked cells of the 10-cell `mwPatern`; when one is missing it becomes a slot-8
		// near-win.
		int num = 0;
		for (int i = 0; i < this.mwPatern.Length; i++)
		{
			if (this.curPatern[this.mwPatern[i]])
			{
				num++;
			}
		}
		if (num == this.mwPatern.Length - 1)
		{
			this.premioMelado[8] = true;
			for (int j = 0; j < this.mwPatern.Length; j++)
			{
				if (!this.curPatern[this.mwPatern[j]])
				{
					// Withdrawn when position j first appears in slot 9, 10 or 11 of `pbs`.
					if (System.Array.IndexOf<int>(this.pbs, j) > 8)
					{
						this.removepisca(this.mwPatern[j], 8);
						return false;
					}
					this.pbs[8] = j;
					int creditos = this.premios[8] * this.aposta;
					this.pedras[this.mwPatern[j]].setMelado2(creditos.ToString());
					// Slot 8 is above 7, so `pisca` also sets `isFilar`.
					this.pisca(this.mwPatern[j], 8);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.mwPatern[j];
					pmelado.id = 8;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaMWM.SetActive(true);
		}
		if (this.mwPatern.Length == num)
		{
			this.premioMelado[8] = false;
		}
		return this.mwPatern.Length == num;
	}

	// Token: 0x060008FB RID: 2299 RVA: 0x00023D44 File Offset: 0x00021F44
	public bool marcouW()
	{
		// Counts marked cells of the 9-cell `wPatern`; its near-win uses slot 6, the same slot
		// `marcouM` writes.
		int num = 0;
		for (int i = 0; i < this.wPatern.Length; i++)
		{
			if (this.curPatern[this.wPatern[i]])
			{
				num++;
			}
		}
		if (num == this.wPatern.Length - 1)
		{
			this.premioMelado[6] = true;
			for (int j = 0; j < this.wPatern.Length; j++)
			{
				if (!this.curPatern[this.wPatern[j]])
				{
					// Withdrawn when position j first appears in a `pbs` slot above 6.
					if (System.Array.IndexOf<int>(this.pbs, j) > 6)
					{
						this.removepisca(this.wPatern[j], 6);
						return false;
					}
					// Shares `pbs[6]` with `marcouM`, so whichever of the two runs later in a pass
					// leaves its position there.
					this.pbs[6] = j;
					int creditos = this.premios[6] * this.aposta;
					this.pedras[this.wPatern[j]].setMelado2(creditos.ToString());
					this.pisca(this.wPatern[j], 6);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.wPatern[j];
					pmelado.id = 6;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaWM.SetActive(true);
		}
		if (this.wPatern.Length == num)
		{
			this.premioMelado[6] = false;
		}
		return this.wPatern.Length == num;
	}

	// Token: 0x060008FC RID: 2300 RVA: 0x00023EC0 File Offset: 0x000220C0
	public bool marcouM()
	{
		// Counts marked cells of the 9-cell `mPatern`; its near-win uses slot 6 like `marcouW`.
		int num = 0;
		for (int i = 0; i < this.mPatern.Length; i++)
		{
			if (this.curPatern[this.mPatern[i]])
			{
				num++;
			}
		}
		if (num == this.mPatern.Length - 1)
		{
			this.premioMelado[6] = true;
			for (int j = 0; j < this.mPatern.Length; j++)
			{
				if (!this.curPatern[this.mPatern[j]])
				{
					// Withdrawn when position j first appears in a `pbs` slot above 6.
					if (System.Array.IndexOf<int>(this.pbs, j) > 6)
					{
						this.removepisca(this.mPatern[j], 6);
						return false;
					}
					this.pbs[6] = j;
					int creditos = this.premios[6] * this.aposta;
					this.pedras[this.mPatern[j]].setMelado2(creditos.ToString());
					this.pisca(this.mPatern[j], 6);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.mPatern[j];
					pmelado.id = 6;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaMM.SetActive(true);
		}
		if (this.mPatern.Length == num)
		{
			this.premioMelado[6] = false;
		}
		return this.mPatern.Length == num;
	}

	// Token: 0x060008FD RID: 2301 RVA: 0x0002403C File Offset: 0x0002223C
	public bool marcouQuadrado()
	{
		// Counts marked cells of the 8-cell `quadPatern`; its near-win uses slot 5.
		int num = 0;
		for (int i = 0; i < this.quadPatern.Length; i++)
		{
			if (this.curPatern[this.quadPatern[i]])
			{
				num++;
			}
		}
		if (num == this.quadPatern.Length - 1)
		{
			this.premioMelado[5] = true;
			for (int j = 0; j < this.quadPatern.Length; j++)
			{
				if (!this.curPatern[this.quadPatern[j]])
				{
					// Withdrawn when position j first appears in a `pbs` slot above 5.
					if (System.Array.IndexOf<int>(this.pbs, j) > 5)
					{
						this.removepisca(this.quadPatern[j], 5);
						return false;
					}
					this.pbs[5] = j;
					int creditos = this.premios[5] * this.aposta;
					// Shows the credits through `setMelado`; `pisca` on the next line rewrites
					// them through `setMelado2`, since slot 5 is at least 2.
					this.pedras[this.quadPatern[j]].setMelado(creditos.ToString());
					this.pisca(this.quadPatern[j], 5);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.quadPatern[j];
					pmelado.id = 5;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaQuadradoM.SetActive(true);
		}
		if (this.quadPatern.Length == num)
		{
			this.premioMelado[5] = false;
		}
		return this.quadPatern.Length == num;
	}

	// Token: 0x060008FE RID: 2302 RVA: 0x000241B8 File Offset: 0x000223B8
	public bool marcouTriangulo()
	{
		// Counts marked cells of the 8-cell `triPatern`; its near-win uses slot 3.
		int num = 0;
		for (int i = 0; i < this.triPatern.Length; i++)
		{
			if (this.curPatern[this.triPatern[i]])
			{
				num++;
			}
		}
		if (num == this.triPatern.Length - 1)
		{
			this.premioMelado[3] = true;
			for (int j = 0; j < this.triPatern.Length; j++)
			{
				if (!this.curPatern[this.triPatern[j]])
				{
					// Withdrawn when position j first appears in a `pbs` slot above 3.
					if (System.Array.IndexOf<int>(this.pbs, j) > 3)
					{
						this.removepisca(this.triPatern[j], 3);
						return false;
					}
					this.pbs[3] = j;
					int creditos = this.premios[3] * this.aposta;
					this.pedras[this.triPatern[j]].setMelado(creditos.ToString());
					this.pisca(this.triPatern[j], 3);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.triPatern[j];
					pmelado.id = 3;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaTrianguloM.SetActive(true);
		}
		if (this.triPatern.Length == num)
		{
			this.premioMelado[3] = false;
		}
		return this.triPatern.Length == num;
	}

	// Token: 0x060008FF RID: 2303 RVA: 0x00024334 File Offset: 0x00022534
	public bool marcouCruz()
	{
		// Counts marked cells of the 7-cell `cruzPatern`; its near-win uses slot 2, the lowest
		// slot `calculaExtra` reads.
		int num = 0;
		for (int i = 0; i < this.cruzPatern.Length; i++)
		{
			if (this.curPatern[this.cruzPatern[i]])
			{
				num++;
			}
		}
		if (num == this.cruzPatern.Length - 1)
		{
			this.premioMelado[2] = true;
			for (int j = 0; j < this.cruzPatern.Length; j++)
			{
				if (!this.curPatern[this.cruzPatern[j]])
				{
					// Withdrawn when position j first appears in a `pbs` slot above 2.
					if (System.Array.IndexOf<int>(this.pbs, j) > 2)
					{
						this.removepisca(this.cruzPatern[j], 2);
						return false;
					}
					this.pbs[2] = j;
					int creditos = this.premios[2] * this.aposta;
					this.pedras[this.cruzPatern[j]].setMelado(creditos.ToString());
					this.pisca(this.cruzPatern[j], 2);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.cruzPatern[j];
					pmelado.id = 2;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaCruzM.SetActive(true);
		}
		if (this.cruzPatern.Length == num)
		{
			this.premioMelado[2] = false;
		}
		return this.cruzPatern.Length == num;
	}

	// Token: 0x06000900 RID: 2304 RVA: 0x000244B0 File Offset: 0x000226B0
	public bool marcouV2()
	{
		// Counts marked cells of the 5-cell `v2Patern`; its near-win uses slot 1, shared with
		// `marcouV`.
		int num = 0;
		for (int i = 0; i < this.v2Patern.Length; i++)
		{
			if (this.curPatern[this.v2Patern[i]])
			{
				num++;
			}
		}
		// No `premioMelado` flag is set here; `calculaExtra` starts at slot 2, so a slot-1
		// near-win never adds to `extraPrice`.
		if (num == this.v2Patern.Length - 1)
		{
			for (int j = 0; j < this.v2Patern.Length; j++)
			{
				if (!this.curPatern[this.v2Patern[j]])
				{
					// Withdrawn when position j first appears in any `pbs` slot above 1.
					if (System.Array.IndexOf<int>(this.pbs, j) > 1)
					{
						this.removepisca(this.v2Patern[j], 1);
						return false;
					}
					// Shares `pbs[1]` with `marcouV`, so the later of the two calls in a pass
					// leaves its position there.
					this.pbs[1] = j;
					int creditos = this.premios[1] * this.aposta;
					this.pedras[this.v2Patern[j]].setMelado(creditos.ToString());
					this.pisca(this.v2Patern[j], 1);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.v2Patern[j];
					pmelado.id = 1;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaV2M.SetActive(true);
		}
		return this.v2Patern.Length == num;
	}

	// Token: 0x06000901 RID: 2305 RVA: 0x0002463C File Offset: 0x0002283C
	public bool marcouV()
	{
		// Counts marked cells of the 5-cell `vPatern`; its near-win uses slot 1 exactly as
		// `marcouV2` does.
		int num = 0;
		for (int i = 0; i < this.vPatern.Length; i++)
		{
			if (this.curPatern[this.vPatern[i]])
			{
				num++;
			}
		}
		if (num == this.vPatern.Length - 1)
		{
			for (int j = 0; j < this.vPatern.Length; j++)
			{
				if (!this.curPatern[this.vPatern[j]])
				{
					// Withdrawn when position j first appears in any `pbs` slot above 1.
					if (System.Array.IndexOf<int>(this.pbs, j) > 1)
					{
						this.removepisca(this.vPatern[j], 1);
						return false;
					}
					this.pbs[1] = j;
					int creditos = this.premios[1] * this.aposta;
					this.pedras[this.vPatern[j]].setMelado(creditos.ToString());
					this.pisca(this.vPatern[j], 1);
					pMelado pmelado = new pMelado();
					pmelado.creditos = creditos;
					pmelado.pedra = this.vPatern[j];
					pmelado.id = 1;
					if (!this.lstMelados.Contains(pmelado))
					{
						this.lstMelados.Add(pmelado);
					}
					break;
				}
			}
			this.linhaVM.SetActive(true);
		}
		return this.vPatern.Length == num;
	}

	// Token: 0x06000902 RID: 2306 RVA: 0x000247A0 File Offset: 0x000229A0
	public int posPremio()
	{
		// Adds up the credit texts shown on all 15 cells, skipping cells with empty text. Each
		// non-empty text must parse as an int or `int.Parse` throws.
		int num = 0;
		for (int i = 0; i < 15; i++)
		{
			if (!string.IsNullOrEmpty(this.pedras[i].txtMelado.text))
			{
				num += int.Parse(this.pedras[i].txtMelado.text);
			}
		}
		return num;
	}

	// Token: 0x06000903 RID: 2307 RVA: 0x00024800 File Offset: 0x00022A00
	public bool marcouLinha1()
	{
		// Counts marked cells of row 1 (cells 0, 3, 6, 9, 12); with one missing, which prize the
		// near-win offers depends on the rows already completed.
		int num = 0;
		for (int i = 0; i < this.l1Patern.Length; i++)
		{
			if (this.curPatern[this.l1Patern[i]])
			{
				num++;
			}
		}
		if (num == this.l1Patern.Length - 1)
		{
			for (int j = 0; j < this.l1Patern.Length; j++)
			{
				if (!this.curPatern[this.l1Patern[j]])
				{
					// Another row is complete but no double row has been paid yet, so finishing
					// this row would make a double row: offer slot 7.
					if ((!this.fezDupla && this.fez2) || (!this.fezDupla && this.fez3))
					{
						this.pbs[7] = j;
						this.pisca(this.l1Patern[j], 7);
						this.linha1M.SetActive(true);
						this.premioMelado[7] = true;
						int creditos = this.premios[7] * this.aposta;
						this.pedras[this.l1Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l1Patern[j];
						pmelado.id = 7;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else if (this.fezDupla)
					{
						this.premioMelado[11] = true;
						this.pisca(this.l1Patern[j], 11);
						this.linha1M.SetActive(true);
						int creditos = this.premios[11] * this.aposta;
						this.pedras[this.l1Patern[j]].setMelado(creditos.ToString());
						pMelado item = new pMelado
						{
							creditos = creditos,
							pedra = this.l1Patern[j],
							id = 11
						};
						if (!this.lstMelados.Contains(item))
						{
							this.lstMelados.Add(item);
						}
					}
					else if (System.Array.IndexOf<int>(this.pbs, j) <= 0)
					{
						this.pisca(this.l1Patern[j], 0);
						this.linha1M.SetActive(true);
						int creditos = this.premios[0] * this.aposta;
						this.pedras[this.l1Patern[j]].setMelado(creditos.ToString());
						pMelado item = new pMelado
						{
							creditos = creditos,
							pedra = this.l1Patern[j],
							id = 0
						};
						if (!this.lstMelados.Contains(item))
						{
							this.lstMelados.Add(item);
						}
					}
					else
					{
						// Position j is first held by a higher slot, so the slot-0 flash is
						// removed instead.
						this.removepisca(this.l1Patern[j], 0);
					}
					// Only one cell can be missing, so the search stops after handling it.
					break;
				}
			}
		}
		// True only when all five cells of row 1 are marked.
		return this.l1Patern.Length == num;
	}

	// Token: 0x06000904 RID: 2308 RVA: 0x00024BFC File Offset: 0x00022DFC
	public bool marcouLinha2()
	{
		// Same branching as `marcouLinha1` for row 2 (cells 1, 4, 7, 10, 13), keyed on whether row
		// 1 or row 3 is done.
		int num = 0;
		for (int i = 0; i < this.l2Patern.Length; i++)
		{
			if (this.curPatern[this.l2Patern[i]])
			{
				num++;
			}
		}
		if (num == this.l2Patern.Length - 1)
		{
			for (int j = 0; j < this.l2Patern.Length; j++)
			{
				if (!this.curPatern[this.l2Patern[j]])
				{
					// Here every branch records its `lstMelados` entry with id 0, whatever slot it
					// flashes.
					if ((!this.fezDupla && this.fez1) || (!this.fezDupla && this.fez3))
					{
						this.pbs[7] = j;
						this.premioMelado[7] = true;
						this.pisca(this.l2Patern[j], 7);
						this.linha2M.SetActive(true);
						int creditos = this.premios[7] * this.aposta;
						this.pedras[this.l2Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l2Patern[j];
						pmelado.id = 0;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else if (this.fezDupla)
					{
						this.premioMelado[11] = true;
						this.pisca(this.l2Patern[j], 11);
						this.linha2M.SetActive(true);
						int creditos = this.premios[11] * this.aposta;
						this.pedras[this.l2Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l2Patern[j];
						pmelado.id = 0;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else if (System.Array.IndexOf<int>(this.pbs, j) <= 0)
					{
						this.pisca(this.l2Patern[j], 0);
						this.linha2M.SetActive(true);
						int creditos = this.premios[0] * this.aposta;
						this.pedras[this.l2Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l2Patern[j];
						pmelado.id = 0;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else
					{
						this.removepisca(this.l2Patern[j], 0);
					}
					break;
				}
			}
		}
		return this.l2Patern.Length == num;
	}

	// Token: 0x06000905 RID: 2309 RVA: 0x00024FEC File Offset: 0x000231EC
	public bool marcouLinha3()
	{
		// Same branching as `marcouLinha1` for row 3 (cells 2, 5, 8, 11, 14), keyed on whether row
		// 1 or row 2 is done.
		int num = 0;
		for (int i = 0; i < this.l3Patern.Length; i++)
		{
			if (this.curPatern[this.l3Patern[i]])
			{
				num++;
			}
		}
		if (num == this.l3Patern.Length - 1)
		{
			for (int j = 0; j < this.l3Patern.Length; j++)
			{
				if (!this.curPatern[this.l3Patern[j]])
				{
					// Row 1 or row 2 already done without a double row: offer slot 7 for this row.
					if ((!this.fezDupla && this.fez1) || (!this.fezDupla && this.fez2))
					{
						this.pbs[7] = j;
						this.premioMelado[7] = true;
						this.pisca(this.l3Patern[j], 7);
						this.linha3M.SetActive(true);
						int creditos = this.premios[7] * this.aposta;
						this.pedras[this.l3Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l3Patern[j];
						pmelado.id = 0;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else if (this.fezDupla)
					{
						this.premioMelado[11] = true;
						this.pisca(this.l3Patern[j], 11);
						this.linha3M.SetActive(true);
						int creditos = this.premios[11] * this.aposta;
						this.pedras[this.l3Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l3Patern[j];
						pmelado.id = 0;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else if (System.Array.IndexOf<int>(this.pbs, j) <= 0)
					{
						this.pisca(this.l3Patern[j], 0);
						this.linha3M.SetActive(true);
						int creditos = this.premios[0] * this.aposta;
						this.pedras[this.l3Patern[j]].setMelado(creditos.ToString());
						pMelado pmelado = new pMelado();
						pmelado.creditos = creditos;
						pmelado.pedra = this.l3Patern[j];
						pmelado.id = 0;
						if (!this.lstMelados.Contains(pmelado))
						{
							this.lstMelados.Add(pmelado);
						}
					}
					else
					{
						this.removepisca(this.l3Patern[j], 0);
					}
					break;
				}
			}
		}
		return this.l3Patern.Length == num;
	}

	// Token: 0x06000906 RID: 2310 RVA: 0x000253DC File Offset: 0x000235DC
	public void setAposta(int a)
	{
		// Multiplier for every `premios`, `extras` and `adcional` lookup; it starts at 1 and
		// `Reset` does not change it.
		this.aposta = a;
	}

	// Token: 0x06000907 RID: 2311 RVA: 0x000253E8 File Offset: 0x000235E8
	public void setToExtra()
	{
		// Applies `setMeladoExtra` to every cell.
		for (int i = 0; i < this.pedras.Length; i++)
		{
			this.pedras[i].setMeladoExtra();
		}
	}

	// Token: 0x06000908 RID: 2312 RVA: 0x00025418 File Offset: 0x00023618
	private void pisca(int a, int b)
	{
		// Flags cell `a` as showing a near-win and shows `premios[b] * aposta` on it. Example: b =
		// 6 and `aposta` 2 gives 200, displayed as "200".
		this.vm[a] = true;
		float f = (float)(this.premios[b] * this.aposta);
		this.ValorMelado[a] = this.premios[b] * this.aposta;
		// Slots 2 and up use `setMelado2`; slots 0 and 1 use `setMelado`.
		if (b >= 2)
		{
			this.pedras[a].setMelado2(f.ToString());
		}
		else
		{
			this.pedras[a].setMelado(f.ToString());
		}
		this.miniPremio[b].pisca(a);
		// Slots 8..11 set `isFilar`, which only `Reset` clears.
		if (b > 7)
		{
			this.isFilar = true;
		}
	}

	// Token: 0x06000909 RID: 2313 RVA: 0x000254B8 File Offset: 0x000236B8
	private void removepisca(int a, int b)
	{
		// Only the prize display's flash is removed; `vm`, `lstMelados` and the cell text are left
		// as they are.
		this.miniPremio[b].remove(a);
	}

	// Token: 0x0600090A RID: 2314 RVA: 0x000254CC File Offset: 0x000236CC
	private void marca(int a)
	{
		// Forwards to the cell at index `a`, range 0..14.
		this.pedras[a].marca();
	}

	// Token: 0x0600090B RID: 2315 RVA: 0x000254DC File Offset: 0x000236DC
	public bool piscaG()
	{
		// True while an `animaBloco` run is in progress.
		return this.piscaGanho;
	}

	// Token: 0x0600090C RID: 2316 RVA: 0x000254E4 File Offset: 0x000236E4
	private IEnumerator animaBloco(int[] a)
	{
		// Runs five shrink-and-restore cycles of 0.3 s each, about 3 s in total. The flag is
		// shared, so if two runs overlap, the first to finish clears it while the other is still
		// animating.
		this.piscaGanho = true;
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < a.Length; j++)
			{
				this.pedras[a[j]].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			yield return new WaitForSeconds(0.3f);
			for (int k = 0; k < a.Length; k++)
			{
				this.pedras[a[k]].transform.localScale = new Vector3(1f, 1f, 1f);
			}
			yield return new WaitForSeconds(0.3f);
		}
		this.piscaGanho = false;
	}

	// Token: 0x0600090D RID: 2317 RVA: 0x00025500 File Offset: 0x00023700
	private IEnumerator ligaBloco(int[] a, int b)
	{
		// Marks the pattern's cells done and clears their `vm` flags, so `bestMelado` no longer
		// rewrites their credit text.
		for (int i = 0; i < a.Length; i++)
		{
			this.pedras[a[i]].setFeito();
			this.vm[a[i]] = false;
		}
		this.miniPremio[b].desligaBloco(a);
		// The label of prize slot `b` turns red; `Reset` and `limpaCor` set it back to white.
		this.txtPremios[b].color = Color.red;
		// After 30 counted draws the animation waits 0.9 s first; earlier, it starts at once.
		if (this.conta > 30)
		{
			yield return new WaitForSeconds(0.9f);
		}
		// Only slots 6 and up get the pulse animation.
		if (b > 5)
		{
			base.StartCoroutine(this.animaBloco(a));
		}
	}

	// Token: 0x0600090E RID: 2318 RVA: 0x0002551D File Offset: 0x0002371D
	private void piscavm(int a)
	{
		// Flags cell `a` in `vm` so `bestMelado` will rewrite its credit text.
		this.vm[a] = true;
	}

	// Token: 0x0600090F RID: 2319 RVA: 0x00025529 File Offset: 0x00023729
	private void Start()
	{
	}

	// Token: 0x06000910 RID: 2320 RVA: 0x00025530 File Offset: 0x00023730
	public void setNum(int a, int b)
	{
		// Forwards to the cell at index `a` to show number `b`.
		this.pedras[a].setNum(b);
	}

	// Token: 0x06000911 RID: 2321 RVA: 0x00025540 File Offset: 0x00023740
	public void simulacc()
	{
		// Draws the card's own numbers in `fullPatern` order. `sIndex` is not reset by `Reset`, so
		// a 16th call indexes past the 15-entry array and throws.
		string s = this.pedras[this.fullPatern[this.sIndex]].txtNumero.text;
		this.check(int.Parse(s));
		this.sIndex++;
	}

	// Token: 0x06000912 RID: 2322 RVA: 0x00025578 File Offset: 0x00023778
	private void removeMelado(int a)
	{
		// Walks backwards so `RemoveAt` does not shift unvisited entries; this removes every
		// near-win recorded for cell `a`, since that cell is now marked.
		for (int i = this.lstMelados.Count - 1; i >= 0; i--)
		{
			if (this.lstMelados[i].pedra == a)
			{
				this.lstMelados.RemoveAt(i);
			}
		}
	}

	// Token: 0x06000913 RID: 2323 RVA: 0x000255C4 File Offset: 0x000237C4
	public void check(int a)
	{
		// A completed card accepts no further numbers.
		if (this.fezCheia)
		{
			return;
		}
		// Numbers are compared as text against each cell's `txtNumero`.
		string b = a.ToString(string.Empty);
		// Counted on every call, even when no cell matches, so `conta` tracks draws rather than
		// hits.
		this.conta++;
		for (int i = 0; i < 15; i++)
		{
			if (this.pedras[i].txtNumero.text == b)
			{
				this.marca(i);
				this.curPatern[i] = true;
				this.pedras[i].setFeito();
				this.removeMelado(i);
				// Evaluates prizes at once, then again 0.3 s later via `Invoke`. `Invoke` looks
				// the method up by its name string, so renaming `checkPremio` would silently drop
				// the second pass.
				this.checkPremio();
				if (!this.fezCheia)
				{
					base.Invoke("checkPremio", 0.3f);
				}
				// Only the first cell with a matching number is marked.
				break;
			}
		}
		// After a double row, prize displays 7 and 0 are switched off for every completed row;
		// before that, display 0 alone is switched off for all three rows once any row is done.
		if (this.fezDupla)
		{
			if (this.fez1)
			{
				this.miniPremio[7].desligaBloco(this.l1Patern);
			}
			if (this.fez2)
			{
				this.miniPremio[7].desligaBloco(this.l2Patern);
			}
			if (this.fez3)
			{
				this.miniPremio[7].desligaBloco(this.l3Patern);
			}
			this.miniPremio[0].desligaBloco(this.l1Patern);
			this.miniPremio[0].desligaBloco(this.l2Patern);
			this.miniPremio[0].desligaBloco(this.l3Patern);
		}
		else if (this.fez1 || this.fez2 || this.fez3)
		{
			this.miniPremio[0].desligaBloco(this.l1Patern);
			this.miniPremio[0].desligaBloco(this.l2Patern);
			this.miniPremio[0].desligaBloco(this.l3Patern);
		}
		// While the full card is one cell away, every prize display except the last is reset.
		if (this.melada)
		{
			for (int j = 0; j < this.miniPremio.Length - 1; j++)
			{
				this.miniPremio[j].reset();
			}
		}
	}

	// Token: 0x06000914 RID: 2324 RVA: 0x00025790 File Offset: 0x00023990
	private void checkPremio()
	{
		// Both totals start from zero on each pass; `calculaPremio` and `calculaExtra` rebuild
		// them from the flags.
		this.extraPrice = 0;
		this.premio = 0;
		// The full card is tested first. When it completes, the other patterns are skipped and the
		// method returns before `calculaPremio`, so `extraPrice` stays 0.
		if (!this.fezCheia && this.marcouCheia())
		{
			this.fezCheia = true;
			this.escondeLinhas();
			this.linhaBingoM.SetActive(false);
			this.showLinhasBingo();
			// Accumulated prize within 30 draws, otherwise `premios[11] * aposta`. Example:
			// `aposta` 5 gives 1500 * 5 = 7500.
			if (this.conta <= 30 && this.isAcumulado)
			{
				this.sndAcumulado.Play();
				this.premio = this.acumulado;
				this.pagouAcumulado = true;
			}
			else
			{
				this.sndBingo.Play();
				this.premio = this.premios[11] * this.aposta;
			}
			base.StartCoroutine(this.ligaBloco(this.fullPatern, 11));
			if (this.premio > 0)
			{
				this.txtPremio.text = this.premio.ToString();
			}
			else
			{
				this.txtPremio.text = string.Empty;
			}
			this.bestMelado();
			return;
		}
		// Perimeter and double triangle are tested independently, and either one blocks every
		// lower pattern below.
		if (!this.fezPerimetro && this.marcouPerimetro())
		{
			this.fezPerimetro = true;
			this.perimetro.SetActive(true);
			this.sndPerimetro.Play();
			base.StartCoroutine(this.ligaBloco(this.perimetroPatern, 10));
			this.linhaPerimetroM.SetActive(false);
		}
		if (!this.fezDuploTriangulo && this.marcoudTriangulo())
		{
			this.fezDuploTriangulo = true;
			this.duploTriangulo.SetActive(true);
			this.sndDuploTriangulo.Play();
			base.StartCoroutine(this.ligaBloco(this.dTrianguloPatern, 9));
			this.linhaDuploTrianguloM.SetActive(false);
		}
		// The lower patterns are evaluated only while neither big pattern has completed.
		if (!this.fezPerimetro && !this.fezDuploTriangulo)
		{
			if (!this.fezMW && this.marcouMW())
			{
				this.fezMW = true;
				this.mw.SetActive(true);
				this.sndMW.Play();
				base.StartCoroutine(this.ligaBloco(this.mwPatern, 8));
				this.linhaMWM.SetActive(false);
			}
			// A double row means any two of the three rows are complete. Each `marcouLinha` call
			// has side effects, such as flashing and list entries, and `&&`/`||` short-circuiting
			// decides how many times each runs.
			if ((!this.fezDupla && this.marcouLinha1() && this.marcouLinha2()) || (!this.fezDupla && this.marcouLinha1() && this.marcouLinha3()) || (!this.fezDupla && this.marcouLinha3() && this.marcouLinha2()))
			{
				this.fezDupla = true;
				// The double row is paid, so its near-win flag no longer counts toward extras.
				this.premioMelado[7] = false;
				this.sndLinhaDupla.Play();
				// Every complete row is lit at slot 7, which can include a third row already
				// complete.
				if (this.marcouLinha1())
				{
					base.StartCoroutine(this.ligaBloco(this.l1Patern, 7));
					this.linha1.SetActive(true);
					this.linha1M.SetActive(false);
				}
				if (this.marcouLinha2())
				{
					base.StartCoroutine(this.ligaBloco(this.l2Patern, 7));
					this.linha2.SetActive(true);
					this.linha2M.SetActive(false);
				}
				if (this.marcouLinha3())
				{
					base.StartCoroutine(this.ligaBloco(this.l3Patern, 7));
					this.linha3.SetActive(true);
					this.linha3M.SetActive(false);
				}
			}
			if (!this.fezM && this.marcouM())
			{
				this.fezM = true;
				this.m.SetActive(true);
				this.sndM.Play();
				base.StartCoroutine(this.ligaBloco(this.mPatern, 6));
				this.linhaMM.SetActive(false);
			}
			if (!this.fezW && this.marcouW())
			{
				this.fezW = true;
				this.w.SetActive(true);
				this.sndW.Play();
				base.StartCoroutine(this.ligaBloco(this.wPatern, 6));
				this.linhaWM.SetActive(false);
			}
			if (!this.fezQuadrado && this.marcouQuadrado())
			{
				this.fezQuadrado = true;
				this.quadrado.SetActive(true);
				this.sndMedio.Play();
				base.StartCoroutine(this.ligaBloco(this.quadPatern, 5));
				this.linhaQuadradoM.SetActive(false);
			}
			// Needs both V patterns complete; if `marcouV` is false, `marcouV2` is not called
			// here.
			if (!this.fezDuploV && this.marcouV() && this.marcouV2())
			{
				this.fezDuploV = true;
				this.vduplo.SetActive(true);
				this.sndMedio.Play();
				base.StartCoroutine(this.ligaBloco(this.vPatern, 4));
				base.StartCoroutine(this.ligaBloco(this.v2Patern, 4));
				this.linhaXXM.SetActive(false);
			}
			if (!this.fezTriangulo && this.marcouTriangulo())
			{
				this.triangulo.SetActive(true);
				this.fezTriangulo = true;
				this.sndMedio.Play();
				base.StartCoroutine(this.ligaBloco(this.triPatern, 3));
				this.linhaTrianguloM.SetActive(false);
			}
			if (!this.fezCruz && this.marcouCruz())
			{
				this.fezCruz = true;
				this.cruz.SetActive(true);
				this.sndBaixo.Play();
				base.StartCoroutine(this.ligaBloco(this.cruzPatern, 2));
				this.linhaCruzM.SetActive(false);
			}
			// A single V is still flagged and lit at slot 1 even when the double V already fired;
			// `calculaPremio` sorts out which one pays.
			if (!this.fezV && this.marcouV())
			{
				this.v1.SetActive(true);
				this.fezV = true;
				this.sndBaixo.Play();
				base.StartCoroutine(this.ligaBloco(this.vPatern, 1));
				this.linhaVM.SetActive(false);
			}
			if (!this.fezV2 && this.marcouV2())
			{
				this.fezV2 = true;
				this.v2.SetActive(true);
				this.sndBaixo.Play();
				base.StartCoroutine(this.ligaBloco(this.v2Patern, 1));
				this.linhaV2M.SetActive(false);
			}
			if (!this.fez1 && this.marcouLinha1())
			{
				this.fez1 = true;
				this.linha1.SetActive(true);
				this.sndBaixo.Play();
				base.StartCoroutine(this.ligaBloco(this.l1Patern, 0));
				this.linha1M.SetActive(false);
			}
			if (!this.fez2 && this.marcouLinha2())
			{
				this.fez2 = true;
				this.linha2.SetActive(true);
				this.sndBaixo.Play();
				base.StartCoroutine(this.ligaBloco(this.l2Patern, 0));
				this.linha2M.SetActive(false);
			}
			if (!this.fez3 && this.marcouLinha3())
			{
				this.fez3 = true;
				this.linha3.SetActive(true);
				this.sndBaixo.Play();
				base.StartCoroutine(this.ligaBloco(this.l3Patern, 0));
				this.linha3M.SetActive(false);
			}
			// V plus row 1 sets `fezTriangulo2` and shows its overlay; no `ligaBloco` or sound
			// beyond `sndMedio` is started for it.
			if (!this.fezTriangulo2 && this.marcouV() && this.marcouLinha1())
			{
				this.fezTriangulo2 = true;
				this.triangulo2.SetActive(true);
				this.sndMedio.Play();
				this.linhaPiramideM.SetActive(false);
			}
		}
		// Totals are recomputed after all flags for this pass are set, then each near-win cell
		// shows its best offer.
		this.calculaPremio();
		this.bestMelado();
	}

	// Token: 0x06000915 RID: 2325 RVA: 0x00025E04 File Offset: 0x00024004
	public void bestMelado()
	{
		// For each cell flagged in `vm`, shows the highest credits among its `lstMelados` entries.
		// Example: entries of 30 and 200 for cell 4 display "200". Cells with no entries keep
		// their text.
		for (int i = 0; i < this.vm.Length; i++)
		{
			if (this.vm[i])
			{
				List<pMelado> list = new List<pMelado>();
				foreach (pMelado pmelado in this.lstMelados)
				{
					if (pmelado.pedra == i)
					{
						list.Add(pmelado);
					}
				}
				list = list.OrderByDescending((pMelado a) => a.creditos).ToList<pMelado>();
				if (list.Count > 0)
				{
					this.pedras[i].setMelado(list[0].creditos.ToString());
				}
			}
		}
	}

	// Token: 0x06000916 RID: 2326 RVA: 0x00025EFC File Offset: 0x000240FC
	private void calculaPremio()
	{
		// Payout rules: perimeter (`premios[10]`) and double triangle (`premios[9]`) replace the
		// total; with `aposta` 1 both together give 750 + 500 = 1250.
		if (!this.fezCheia)
		{
			if (this.fezDuploTriangulo)
			{
				this.premio = this.premios[9] * this.aposta;
			}
			if (this.fezPerimetro)
			{
				this.premio = this.premios[10] * this.aposta;
			}
			if (this.fezPerimetro && this.fezDuploTriangulo)
			{
				this.premio = this.premios[10] * this.aposta + this.premios[9] * this.aposta;
			}
			// Lower patterns add up only when neither big pattern is done.
			if (!this.fezPerimetro && !this.fezDuploTriangulo)
			{
				if (this.fezMW)
				{
					this.premio += this.premios[8] * this.aposta;
				}
				// M and W pay slot 6 once between them, and only without MW.
				if ((this.fezM && !this.fezMW) || (this.fezW && !this.fezMW))
				{
					this.premio += this.premios[6] * this.aposta;
				}
				if (this.fezQuadrado)
				{
					this.premio += this.premios[5] * this.aposta;
				}
				// Double V pays only when no M, W or MW is done.
				if (this.fezDuploV && !this.fezMW && !this.fezW && !this.fezM)
				{
					this.premio += this.premios[4] * this.aposta;
				}
				// Triangle and triangle2 share one slot-3 payment, blocked by MW.
				if ((this.fezTriangulo && !this.fezMW) || (this.fezTriangulo2 && !this.fezMW))
				{
					this.premio += this.premios[3] * this.aposta;
				}
				if (this.fezCruz)
				{
					this.premio += this.premios[2] * this.aposta;
				}
				// A single V pays slot 1 only without double V or MW and without the overlapping
				// larger shape: triangle2 or M for V, triangle or W for V2.
				if (!this.fezDuploV && !this.fezMW && ((this.fezV && !this.fezTriangulo2 && !this.fezM) || (this.fezV2 && !this.fezTriangulo && !this.fezW)))
				{
					this.premio += this.premios[1] * this.aposta;
				}
				// A double row pays slot 7. Otherwise a single row pays slot 0, unless its only
				// complete rows are covered by a larger shape. Example: `aposta` 1 with cross and
				// row 2 done pays 8 for the cross and nothing for row 2.
				if (this.fezDupla)
				{
					this.premio += this.premios[7] * this.aposta;
				}
				else if ((!this.fezTriangulo2 && this.fez1) || (!this.fezCruz && this.fez2) || (!this.fezTriangulo && this.fez3))
				{
					this.premio += this.premios[0] * this.aposta;
				}
			}
			if (this.premio > 0)
			{
				this.txtPremio.text = this.premio.ToString();
			}
			else
			{
				this.txtPremio.text = string.Empty;
			}
		}
		// Always recomputes the near-win extras after the main total.
		this.calculaExtra();
	}

	// Token: 0x06000917 RID: 2327 RVA: 0x000261D0 File Offset: 0x000243D0
	private void calculaExtra()
	{
		// Adds `extras[i] * aposta` for each near-win flagged in slots 2..11. Example: `aposta` 2
		// with slots 10 and 5 flagged gives 25 * 2 + 2 * 2 = 54.
		for (int i = 2; i < 12; i++)
		{
			if (this.premioMelado[i])
			{
				this.extraPrice += this.extras[i] * this.aposta;
			}
		}
	}

	// Token: 0x06000918 RID: 2328 RVA: 0x00026214 File Offset: 0x00024414
	public void calculaAdicional()
	{
		// Same walk as `calculaExtra`, but with fractional `adcional` weights truncated to int and
		// added on top of the current `extraPrice`. Example: `aposta` 1 at slot 2 adds (int)0.3 =
		// 0, while `aposta` 10 at slot 9 adds 10.
		for (int i = 2; i < 12; i++)
		{
			if (this.premioMelado[i])
			{
				this.extraPrice += (int)(this.adcional[i] * this.aposta);
			}
		}
	}

	// Token: 0x04000AA5 RID: 2725
	public GameObject linha1M;

	// Token: 0x04000AA6 RID: 2726
	public GameObject linha2M;

	// Token: 0x04000AA7 RID: 2727
	public GameObject linha3M;

	// Token: 0x04000AA8 RID: 2728
	public GameObject linhaVM;

	// Token: 0x04000AA9 RID: 2729
	public GameObject linhaV2M;

	// Token: 0x04000AAA RID: 2730
	public GameObject linhaCruzM;

	// Token: 0x04000AAB RID: 2731
	public GameObject linhaTrianguloM;

	// Token: 0x04000AAC RID: 2732
	public GameObject linhaPiramideM;

	// Token: 0x04000AAD RID: 2733
	public GameObject linhaXXM;

	// Token: 0x04000AAE RID: 2734
	public GameObject linhaQuadradoM;

	// Token: 0x04000AAF RID: 2735
	public GameObject linhaMM;

	// Token: 0x04000AB0 RID: 2736
	public GameObject linhaWM;

	// Token: 0x04000AB1 RID: 2737
	public GameObject linhaMWM;

	// Token: 0x04000AB2 RID: 2738
	public GameObject linhaDuploTrianguloM;

	// Token: 0x04000AB3 RID: 2739
	public GameObject linhaPerimetroM;

	// Token: 0x04000AB4 RID: 2740
	public GameObject linhaBingoM;

	// Token: 0x04000AB7 RID: 2743
	public Text[] txtPremios;

	// Token: 0x04000AB8 RID: 2744
	public miniPShow[] miniPremio;

	// Token: 0x04000AB9 RID: 2745
	public GameObject linha1;

	// Token: 0x04000ABA RID: 2746
	public GameObject linha2;

	// Token: 0x04000ABB RID: 2747
	public GameObject linha3;

	// Token: 0x04000ABC RID: 2748
	public GameObject perimetro;

	// Token: 0x04000ABD RID: 2749
	public GameObject duploTriangulo;

	// Token: 0x04000ABE RID: 2750
	public GameObject mw;

	// Token: 0x04000ABF RID: 2751
	public GameObject m;

	// Token: 0x04000AC0 RID: 2752
	public GameObject w;

	// Token: 0x04000AC1 RID: 2753
	public GameObject quadrado;

	// Token: 0x04000AC2 RID: 2754
	public GameObject vduplo;

	// Token: 0x04000AC3 RID: 2755
	public GameObject triangulo;

	// Token: 0x04000AC4 RID: 2756
	public GameObject triangulo2;

	// Token: 0x04000AC5 RID: 2757
	public GameObject cruz;

	// Token: 0x04000AC6 RID: 2758
	public GameObject v1;

	// Token: 0x04000AC7 RID: 2759
	public GameObject v2;

	// Token: 0x04000AC8 RID: 2760
	public AudioSource sndBaixo;

	// Token: 0x04000AC9 RID: 2761
	public AudioSource sndMedio;

	// Token: 0x04000ACA RID: 2762
	public AudioSource sndBingo;

	// Token: 0x04000ACB RID: 2763
	public AudioSource sndAcumulado;

	// Token: 0x04000ACC RID: 2764
	public AudioSource sndPerimetro;

	// Token: 0x04000ACD RID: 2765
	public AudioSource sndDW;

	// Token: 0x04000ACE RID: 2766
	public AudioSource sndDuploTriangulo;

	// Token: 0x04000ACF RID: 2767
	public AudioSource sndMW;

	// Token: 0x04000AD0 RID: 2768
	public AudioSource sndLinhaDupla;

	// Token: 0x04000AD1 RID: 2769
	public AudioSource sndM;

	// Token: 0x04000AD2 RID: 2770
	public AudioSource sndW;

	// Token: 0x04000AD3 RID: 2771
	public int extraPrice;

	// Token: 0x04000AD4 RID: 2772
	public bool saiExtra;

    // Token: 0x04000ACE RID: 2766
	public bool pagouAcumulado;

	// Token: 0x04000AD8 RID: 2776
	public Text txtPremio;

	// Token: 0x04000AD9 RID: 2777
	public PedraBigBingo[] pedras;

	// Token: 0x04000ADA RID: 2778
	private int acumulado;

	// Token: 0x04000ADB RID: 2779
	private bool piscaGanho;

	// Token: 0x04000ADC RID: 2780
	private int aposta = 1;

	// Token: 0x04000ADD RID: 2781
	private int premio;

	// Token: 0x04000ADE RID: 2782
	private int conta;

	// Token: 0x04000ADF RID: 2783
	private int[] premios = new int[]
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

	// Token: 0x04000AE0 RID: 2784
	private int[] extras = new int[]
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

	// Token: 0x04000AE1 RID: 2785
	private float[] adcional = new float[]
	{
		0f,
		0f,
		0.3f,
		0.3f,
		0.4f,
		0.4f,
		0.5f,
		0.5f,
		0.5f,
		1f,
		1f,
		3f
	};

	// Token: 0x04000AE2 RID: 2786
	public int[] pbs = new int[]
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

	// Token: 0x04000AE3 RID: 2787
	private bool isAcumulado;

	// Token: 0x04000AE4 RID: 2788
	private bool[] vm = new bool[15];

	// Token: 0x04000AE5 RID: 2789
	private bool cvm;

	// Token: 0x04000AE6 RID: 2790
	private bool fez1;

	// Token: 0x04000AE7 RID: 2791
	private bool fez2;

	// Token: 0x04000AE8 RID: 2792
	private bool fez3;

	// Token: 0x04000AE9 RID: 2793
	private bool fezV;

	// Token: 0x04000AEA RID: 2794
	private bool fezV2;

	// Token: 0x04000AEB RID: 2795
	private bool fezCruz;

	// Token: 0x04000AEC RID: 2796
	private bool fezDuploV;

	// Token: 0x04000AED RID: 2797
	private bool fezTriangulo;

	// Token: 0x04000AEE RID: 2798
	private bool fezTriangulo2;

	// Token: 0x04000AEF RID: 2799
	private bool fezQuadrado;

	// Token: 0x04000AF0 RID: 2800
	private bool fezM;

	// Token: 0x04000AF1 RID: 2801
	private bool fezW;

	// Token: 0x04000AF2 RID: 2802
	private bool fezDupla;

	// Token: 0x04000AF3 RID: 2803
	private bool fezMW;

	// Token: 0x04000AF4 RID: 2804
	private bool fezDuploTriangulo;

	// Token: 0x04000AF5 RID: 2805
	private bool fezPerimetro;

	// Token: 0x04000AF6 RID: 2806
	private bool fezCheia;

	// Token: 0x04000AF7 RID: 2807
	private bool melada;

	// Token: 0x04000AF8 RID: 2808
	private int[] ValorMelado = new int[15];

	// Token: 0x04000AF9 RID: 2809
	public List<pMelado> lstMelados = new List<pMelado>();

	// Token: 0x04000AFA RID: 2810
	[System.NonSerialized]
	public bool isFilar;

	// Token: 0x04000AFB RID: 2811
	private bool[] premioMelado = new bool[12];

	// Token: 0x04000AFC RID: 2812
	private bool[] curPatern = new bool[15];

	// Token: 0x04000AFE RID: 2814
	private int sIndex;

	// Token: 0x04000AFF RID: 2815
	private int[] fullPatern = new int[]
	{
		0,
		3,
		6,
		9,
		12,
		1,
		4,
		7,
		10,
		13,
		2,
		5,
		8,
		11,
		14
	};

	// Token: 0x04000B00 RID: 2816
	private int[] perimetroPatern = new int[]
	{
		0,
		3,
		6,
		9,
		12,
		1,
		13,
		2,
		5,
		8,
		11,
		14
	};

	// Token: 0x04000B01 RID: 2817
	private int[] dTrianguloPatern = new int[]
	{
		0,
		3,
		6,
		9,
		12,
		4,
		10,
		2,
		5,
		8,
		11,
		14
	};

	// Token: 0x04000B02 RID: 2818
	private int[] mwPatern = new int[]
	{
		0,
		6,
		12,
		1,
		4,
		10,
		13,
		2,
		8,
		14
	};

	// Token: 0x04000B03 RID: 2819
	private int[] l1Patern = new int[]
	{
		0,
		3,
		6,
		9,
		12
	};

	// Token: 0x04000B04 RID: 2820
	private int[] l2Patern = new int[]
	{
		1,
		4,
		7,
		10,
		13
	};

	// Token: 0x04000B05 RID: 2821
	private int[] l3Patern = new int[]
	{
		2,
		5,
		8,
		11,
		14
	};

	// Token: 0x04000B06 RID: 2822
	private int[] mPatern = new int[]
	{
		0,
		1,
		2,
		4,
		8,
		10,
		12,
		13,
		14
	};

	// Token: 0x04000B07 RID: 2823
	private int[] wPatern = new int[]
	{
		0,
		1,
		2,
		4,
		6,
		10,
		14,
		13,
		12
	};

	// Token: 0x04000B08 RID: 2824
	private int[] v2Patern = new int[]
	{
		6,
		4,
		10,
		2,
		14
	};

	// Token: 0x04000B09 RID: 2825
	private int[] vPatern = new int[]
	{
		0,
		12,
		4,
		10,
		8
	};

	// Token: 0x04000B0A RID: 2826
	private int[] cruzPatern = new int[]
	{
		6,
		1,
		4,
		7,
		10,
		13,
		8
	};

	// Token: 0x04000B0B RID: 2827
	private int[] triPatern = new int[]
	{
		6,
		4,
		10,
		2,
		5,
		8,
		11,
		14
	};

	// Token: 0x04000B0C RID: 2828
	private int[] quadPatern = new int[]
	{
		3,
		6,
		9,
		4,
		10,
		5,
		8,
		11
	};
}
