/*
 * Holds the result of one win. WinData carries a match's symbols, pay, free spins, multipliers,
 * event and line bonus. WinDataCalc keeps a symbol count with pay, free spins and a pay
 * multiplier. Both are filled once by their constructors and then read through getters, apart from
 * the settable IsVertical and the public lineBonus field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SelnoTro
{
	public class WinData
	{
		List<SlotSymbol> symbols;

		int freeSpins;

		int pay;

		int payMult = 1;
		int freeSpinsMult = 1;
		public int lineBonus = -1;

		UnityEvent winEvent;

		public WinData(List<SlotSymbol> Symbols, int freeSpins, int pay, int payMult, int freeSpinsMult, UnityEvent winEvent, int payVertical, bool IsVeritcal, int lineBonus)
		{
			this.symbols = Symbols;
			this.freeSpins = freeSpins;
			// The vertical flag picks which of the two pay values is kept and the other is
			// dropped, so setting IsVertical later does not change Pay.
			if (!IsVeritcal)
			{
				this.pay = pay;
			}
			else
			{
				this.pay = payVertical;
			}
			this.payMult = payMult;
			this.freeSpinsMult = freeSpinsMult;
			this.winEvent = winEvent;
			this.IsVertical = IsVeritcal;
			// Values below -1 are ignored: -5 leaves -1, while 3 is stored.
			if (lineBonus > this.lineBonus)
			{
				this.lineBonus = lineBonus;
			}
		}

		public int LineBonus
		{
			get { return lineBonus; }
		}

		public int Pay
		{
			get { return pay; }
		}

		public int FreeSpins
		{
			get { return freeSpins; }
		}

		public int PayMult
		{
			get { return payMult; }
		}

		public int FreeSpinsMult
		{
			get { return freeSpinsMult; }
		}

		public UnityEvent WinEvent
		{
			get { return winEvent; }
		}

		public List<SlotSymbol> Symbols
		{
			get { return symbols; }
		}

		public bool IsVertical { get; set; }

		public override string ToString()
		{
			return "Pay: " + pay.ToString() + " ; " +
				"FreeSpin: " + freeSpins.ToString() + " ; " +
				"PayMult: " + payMult.ToString() + " ; " +
				"FreeSpinsMult: " + freeSpinsMult.ToString() + " ; " +
				"vertical: " + IsVertical.ToString();
		}
	}

	public class WinDataCalc
	{
		int freeSpins;

		int pay;

		int payMult = 1;
		/// <summary>
		/// A count here, unlike the symbol list in WinData.
		/// </summary>
		int symbols;


		public WinDataCalc(int Symbols, int freeSpins, int pay, int payMult, bool skidchik)
		{
			// The bool is only logged and never stored.
			Debug.LogError(skidchik);
			this.symbols = Symbols;
			this.freeSpins = freeSpins;
			this.pay = pay;
			this.payMult = payMult;
		}

		public int Pay
		{
			get { return pay; }
		}

		public int FreeSpins
		{
			get { return freeSpins; }
		}

		public int PayMult
		{
			get { return payMult; }
		}

		public override string ToString()
		{
			return "Pay: " + pay.ToString() + " ; " +
				"FreeSpin: " + freeSpins.ToString() + " ; " +
				"PayMult: " + payMult.ToString();
		}

		public int Symbols
		{
			get { return symbols; }
		}
	}
}
