/*
 * Holds a simpler win summary than WinData: a symbol count with pay, free spins and a pay
 * multiplier. All are set in the constructor and exposed read-only.
 */
using System.ComponentModel.Design;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Quamenix
{
    public class WinDataCalc{
        /// <summary>
        /// A count here, where WinData keeps the symbols themselves as a list.
        /// </summary>
        private int symbols;
        private int freeSpins;
        private int pay;
        /// <summary>
        /// The initial 1 is always overwritten by the constructor argument.
        /// </summary>
        private int payMult = 1;

        public WinDataCalc(int symbols, int freeSpins, int pay, int payMult , bool isVertical)
        {
            // isVertical is only written to the log and is not kept, so it has no effect on the
            // stored values.
            Debug.LogError(isVertical);
            this.symbols = symbols;
            this.freeSpins = freeSpins;
            this.pay = pay;
            this.payMult = payMult;
        }

        public int Pay
        {
            get
            {
                return pay;
            }
        }

        public int FreeSpins
        {
            get
            {
                return freeSpins;
            }
        }

        public int PayMult
        {
            get
            {
                return payMult;
            }
        }

        public int Symbols
        {
            get
            {
                return symbols;
            }
        }

        public override string ToString()
        {
            return "Pay: " + pay + " ; FreeSpin: " + freeSpins + " ; PayMult: " + payMult;
        }
    }
}
