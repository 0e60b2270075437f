/*
 * Holds one winning result: the matched symbols, free spins, a single pay, multipliers, an event
 * and a line bonus. The pay is picked from a horizontal or a vertical amount by a flag, and
 * everything except that flag is fixed after construction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Mirelix{
public class WinData {

		List<SlotSymbol> symbols = new List<SlotSymbol>();
		int freeSpins = 0;
		int pay = 0;
		int payMult = 1;
		int freeSpinsMult = 1;
        public int lineBonus = -1;
		UnityEvent winEvent;
        bool vertical = false;
		/// <summary>
		/// Only one of hPay and vPay is kept, chosen by vertical. Setting IsVertical later changes
		/// the flag but not the stored pay.
		/// </summary>
		public WinData(List<SlotSymbol> symbols, int freeSpins, int hPay, int payMult, int freeSpinsMult, UnityEvent winEvent, int vPay, bool vertical, int lineBonus){
			// A five-symbol win writes both candidate pays to the error log before anything is
			// stored.
			if (symbols.Count == 5) {
				 Debug.LogError ("Devia pagar: h: " + hPay + " v: " + vPay);
			}
			this.symbols = symbols;
			this.freeSpins = freeSpins;
            if (!vertical)
            {
                this.pay = hPay;
            }
            else {
                this.pay = vPay;
            }
            
			this.payMult = payMult;
			this.freeSpinsMult = freeSpinsMult;
			this.winEvent = winEvent;
			this.vertical = vertical;
            // lineBonus starts at -1 and is only raised. Passing 3 stores 3, while passing -5
            // leaves -1.
            if(lineBonus>this.lineBonus) this.lineBonus = lineBonus;

        }
        public int LineBonus
        {
            get
            {
                return this.lineBonus;
            }
        }
		public int Pay{ 
			get{ 
				return pay;
			}
		}
			
		public int FreeSpins{ 
			get{ 
				return freeSpins;
			}
		}
			
		public int PayMult{ 
			get{ 
				return payMult;
			}
		}

		public int FreeSpinsMult{ 
			get{ 
				return freeSpinsMult;
			}
		}
			
		public UnityEvent WinEvent{ 
			get{ 
				return winEvent;
			}
		}
		public	List<SlotSymbol> Symbols{ 
			get{ 
				return symbols;
			}
		}

        public bool IsVertical { get => vertical; set => vertical = value; }

        public override string ToString ()
		{
			return "Pay: "+ pay +
				" ; FreeSpin: "+freeSpins +
				" ; PayMult: "+payMult+
				" ; FreeSpinsMult: "+freeSpinsMult+
                " ; vertical: "+this.vertical;
		}
}
}
