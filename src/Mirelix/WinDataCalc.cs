/*
 * Holds a computed win summary of a symbol value, free spins, pay and pay multiplier, exposed
 * through read-only getters and ToString.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Mirelix{
public class WinDataCalc {

		int symbolsValue = 0;
		int freeSpins = 0;
		int pay = 0;
		int payMult = 1;

		public WinDataCalc(int symbolsValue, int freeSpins, int pay, int payMult, bool debug){
			// The debug flag is only written to the error log and is not stored.
			Debug.LogError (debug);
			this.symbolsValue = symbolsValue;
			this.freeSpins = freeSpins;
			this.pay = pay;
			this.payMult = payMult;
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

		public int Symbols{ 
			get{ 
				return symbolsValue;
			}
		}

		public override string ToString ()
		{
			return "Pay: "+ pay +
				" ; FreeSpin: "+freeSpins +
				" ; PayMult: "+payMult;
		}
}
}
