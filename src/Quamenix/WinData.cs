/*
 * Holds the result of one win: the symbols involved, pay, free spins, their multipliers, an event
 * and a line bonus. All of these are set once in the constructor and read back through getters.
 * Only IsVertical and the public lineBonus field can be changed afterwards.
 */
using System.ComponentModel.Design;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Quamenix
{
    public class WinData
    {
        /// <summary>
        /// The caller's list is kept by reference, not copied, so later changes to it show through
        /// Symbols.
        /// </summary>
        private List<SlotSymbol> symbols;
        private int freeSpins;
        private int pay;
        private int payMult = 1;
        private int freeSpinsMult = 1;
        private bool isVertical;
        private UnityEvent winEvent;
        /// <summary>
        /// Starts at -1, and the constructor only raises it.
        /// </summary>
        public int lineBonus = -1;
        public WinData(List<SlotSymbol> symbols, int freeSpins,int pay,int payMult,int freeSpinsMult , UnityEvent winEvent , int i , bool isVertical , int lineBonus)
        {
            this.symbols = symbols;
            this.freeSpins = freeSpins;
            
            // For a vertical win the pay argument is ignored and i is stored instead. For example,
            // pay 50, i 3 and vertical true give Pay 3.
            if(!isVertical)
                this.pay = pay;
            
            else
                this.pay = i;

            this.payMult = payMult;
            this.freeSpinsMult = freeSpinsMult;
            this.winEvent = winEvent;
            this.IsVertical = isVertical;
            // Only a value of 0 or more replaces the -1 start, so a negative argument leaves
            // LineBonus at -1.
            if (lineBonus > this.lineBonus)
                this.lineBonus = lineBonus;
        }

        public int LineBonus
        {
            get
            {
                return lineBonus;
            }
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

        public int FreeSpinsMult
        {
            get
            {
                return freeSpinsMult;
            }
        }

        public UnityEvent WinEvent
        {
            get
            {
                return winEvent;
            }
        }

        public List<SlotSymbol> Symbols
        {
            get
            {
                return symbols;
            }
        }

        public bool IsVertical
        {
            get
            {
                return isVertical;
            }
            set
            {
                isVertical = value;
            }
        }

        /// <summary>
        /// Symbols, the event and the line bonus are left out of this text.
        /// </summary>
        public override string ToString()
        {
            return "Pay: " + pay + " ; FreeSpin: " + freeSpins + " ; PayMult: " + payMult + " ; FreeSpinsMult: " + freeSpinsMult + " ; vertical: " + IsVertical;
        }

    }
}
