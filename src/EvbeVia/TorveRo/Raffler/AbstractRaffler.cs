/*
 * Base Unity component for raffler subclasses. Wiring code assigns the controller and database
 * properties, and subclasses then call the protected helpers. The helpers shuffle arrays, compute
 * payout ratios and a balance from stored counters, and read or change three per-bet accumulators:
 * LuckyWheel, FreeGame and Jackpot. Each accumulator lives in GameDatabase as 40 numbered slots.
 * The slot is picked on every call from the controller's current PrizeLinesBet and Bet, and no
 * slot number is cached. Every helper except Randomize dereferences at least one of the assigned
 * properties, so they must be set before anything else runs.
 */
using System;
using System.Linq;
using EvbeVia.TorveRo.Gameplay;
using UnityEngine;


namespace EvbeVia.TorveRo.Raffler
{
    /// <summary>
    /// Derives from MonoBehaviour so a subclass can sit on a Unity GameObject. Being abstract, it
    /// is used only through such subclasses, which reach every helper below as protected members.
    /// </summary>
    public abstract class AbstractRaffler : MonoBehaviour
    {
		/// <summary>
		/// The setter is public so outside wiring code can inject the controller, but only this
		/// class and its subclasses can read it. Its PrizeLinesBet and Bet values pick the
		/// accumulator slot in every Get, Set, Increase and Decrease helper. An unassigned
		/// controller makes those helpers throw NullReferenceException on their first comparison.
		/// </summary>
		public GameController Controller{protected get;set;}
		/// <summary>
		/// Follows the same public-set, protected-get pattern as Controller. None of the helpers in
		/// this class read it, so how it is used is left to subclasses.
		/// </summary>
		public FreeGameController FreeGameController{protected get;set;}
		/// <summary>
		/// Holds the "EvbeVia-Entrada", "EvbeVia-Credits" and "EvbeVia-PerceConf" counters.
		/// "EvbeVia-Saida" is read through Databases.Player rather than this property, so
		/// assigning a different PlayerDatabase does not change where Saida comes from.
		/// </summary>
		public PlayerDatabase PlayerDatabase{ protected get;set;}
		/// <summary>
		/// Holds the Apostado and Premiado counters that getRejogo reads, and the 40-slot
		/// LuckyWheel, FreeGame and Jackpot accumulators. Every slot read or write in this class
		/// goes through it, so replacing the instance moves all of them at once.
		/// </summary>
		public Database GameDatabase{ protected get;set;}

        /// <summary>
        /// Shuffles by giving each element a random sort key and sorting on it. The sorted result
        /// is a new array assigned back through ref, so the caller's variable sees the new order
        /// while any other reference to the old array keeps the old order. An empty array comes
        /// back empty, and a null one makes OrderBy throw ArgumentNullException.
        /// </summary>
        protected void Randomize<T>(ref T[] items)
        {
            // OrderBy computes each key once per element, so the ordering stays consistent during
            // the sort. Because the sort is stable, equal keys keep their original relative order.
            // Example: three items drawing 0.7, 0.2 and 0.5 come out as the second, the third,
            // then the first item.
            items = items.OrderBy(item => UnityEngine.Random.value).ToArray<T>();
        }
        /// <summary>
        /// Returns one of two fixed values, 0 or 9999, and the Rtp class decides which. A positive
        /// amount is put to Rtp.PodePagar; any other amount goes to Rtp.PrecisaPagar. A true answer
        /// yields 0 and false yields 9999, so unlike the parameterless overload the result is not a
        /// computed ratio.
        /// </summary>
        protected float getPerce(float amount)
        {
            float Entrada = PlayerDatabase.GetInt("EvbeVia-Entrada");
            float Saida = Databases.Player.GetInt("EvbeVia-Saida");
            float Credits = PlayerDatabase.GetInt("EvbeVia-Credits");
            // These reads run before the branch, so PlayerDatabase, Controller and GameDatabase
            // must all be assigned even on the Rtp path. A null reference among them throws before
            // Rtp is consulted. Inc here is the three slot values for the current lines and bet,
            // plus amount.
            float Inc = GetIncJackpot() + GetIncFreeGame() + GetIncLuckyWheel() + amount;
            // Zero and negative amounts both take the PrecisaPagar branch; only a value strictly
            // above zero reaches PodePagar.
            if (amount > 0)
            {
                // The int cast truncates toward zero, so 12.9 arrives as 12. An amount of 0.5
                // passes the positive check above yet reaches PodePagar as 0.
                return Rtp.PodePagar((int)amount) ? 0f : 9999f;
            }
            else
            {
                // With no amount to weigh, the outcome depends only on what Rtp.PrecisaPagar
                // reports when it is called.
                return Rtp.PrecisaPagar() ? 0f : 9999f;
            }
        }
        /// <summary>
        /// Computes a percentage: Saida plus Credits plus Inc, divided by Entrada, times 100. Inc
        /// is the sum of the Jackpot, FreeGame and LuckyWheel slots for the current lines and bet.
        /// The int counters are stored into floats first, so the division keeps fractions. Values
        /// above 16,777,216 can lose precision in that conversion.
        /// </summary>
        protected float getPerce()
        {
            float Entrada = PlayerDatabase.GetInt("EvbeVia-Entrada");
            float Saida = Databases.Player.GetInt("EvbeVia-Saida");
            float Credits = PlayerDatabase.GetInt("EvbeVia-Credits");
            float Inc = GetIncJackpot() + GetIncFreeGame() + GetIncLuckyWheel();
            // When getSaldo is below 50000, the accumulator sum is dropped and the ratio counts
            // only Saida and Credits. getSaldo reads the same three counters again on its own.
            // Example: Entrada 1000, Saida 600 and Credits 200 give a saldo of 200, so Inc becomes
            // 0 whatever the slots hold.
            if (getSaldo()<50000)
            {
                Inc = 0;
            }
            // Worked example: Entrada 100000, Saida 30000, Credits 10000 and Inc 500 give a saldo
            // of 60000, so Inc is kept. The result is (30000 + 10000 + 500) / 100000 * 100 = 40.5.
            // If Entrada is 0, float division does not throw: a positive numerator gives positive
            // infinity and a zero numerator gives NaN.
            return ((Saida + Credits + Inc) / Entrada) * 100;
        }
        /// <summary>
        /// Returns the stored EvbeVia-PerceConf value from PlayerDatabase unchanged. It is an int,
        /// so unlike getPerce it never carries a fraction.
        /// </summary>
        protected int getPerceConf()
        {
            return PlayerDatabase.GetInt("EvbeVia-PerceConf");
        }
        /// <summary>
        /// Balance of incoming against outgoing counters: Entrada minus the sum of Saida and
        /// Credits, all in int arithmetic. getPerce compares this result against 50000 to decide
        /// whether the accumulators count.
        /// </summary>
        protected int getSaldo()
        {
            int Entrada;
            int Saida;
            Entrada = PlayerDatabase.GetInt("EvbeVia-Entrada");
            // Credits is counted on the outgoing side together with Saida. Example: Saida 600 and
            // Credits 200 make 800, and against an Entrada of 1000 the balance is 200.
            Saida = Databases.Player.GetInt("EvbeVia-Saida") + PlayerDatabase.GetInt("EvbeVia-Credits");
            // The result goes negative when Saida plus Credits exceeds Entrada. Entrada 500
            // against 800 gives -300, which is below 50000 and so also zeroes Inc in getPerce.
            return Entrada - Saida;
        }
        /// <summary>
        /// Ratio of Premiado to Apostado, both read from GameDatabase rather than the player
        /// counters. The result is a plain fraction with no scaling to percent: Apostado 2000 and
        /// Premiado 1500 give 0.75.
        /// </summary>
        protected float getRejogo()
        {
            float Apostado = GameDatabase.GetInt("Apostado");
            float Premiado = GameDatabase.GetInt("Premiado");
            // An Apostado of 0 does not throw, because both operands are floats. Premiado above 0
            // then gives positive infinity, and Premiado 0 gives NaN.
            return Premiado / Apostado;
        }
        /// <summary>
        /// Reads the LuckyWheel slot for the current bet from a grid of five line counts (3, 5, 10,
        /// 15, 25) by eight bets (5 to 40 in steps of 5). The slot is 8 times the line count's
        /// position in that list, counting from 0, plus Bet / 5. Example: 10 lines is position 2,
        /// so with bet 25 the slot is 16 + 5 = 21. All twelve slot helpers share this grid, so for
        /// a given bet they address the same slot number.
        /// </summary>
        protected float GetIncLuckyWheel()
        {
            // Three lines covers slots 1 to 8, where the slot is just Bet / 5, so bet 20 reads
            // slot 4. If the line count matches but the bet does not, such as 45, control leaves
            // this block, fails the later line checks and reaches the final return.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncLW(1);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncLW(2);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncLW(3);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncLW(4);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncLW(5);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncLW(6);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncLW(7);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncLW(8);
                }
            }
            // Five lines covers slots 9 to 16, that is 8 + Bet / 5, so bet 35 reads slot 15. The
            // blocks are separate ifs rather than else-ifs, but each matching branch returns at
            // once, so at most one slot is read.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncLW(9);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncLW(10);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncLW(11);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncLW(12);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncLW(13);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncLW(14);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncLW(15);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncLW(16);
                }
            }
            // Ten lines covers slots 17 to 24, that is 16 + Bet / 5. Bet 5 reads slot 17 and bet
            // 40 reads slot 24.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncLW(17);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncLW(18);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncLW(19);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncLW(20);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncLW(21);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncLW(22);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncLW(23);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncLW(24);
                }
            }
            // Fifteen lines covers slots 25 to 32, that is 24 + Bet / 5, so bet 30 reads slot 30.
            // Note the jump from 10 lines to 15, not to 11.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncLW(25);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncLW(26);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncLW(27);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncLW(28);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncLW(29);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncLW(30);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncLW(31);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncLW(32);
                }
            }
            // Twenty-five lines covers the last eight slots, 33 to 40, that is 32 + Bet / 5, so
            // bet 10 reads slot 34. A line count between the listed ones, such as 20, matches no
            // block.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncLW(33);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncLW(34);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncLW(35);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncLW(36);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncLW(37);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncLW(38);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncLW(39);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncLW(40);
                }
            }
            // A lines and bet pair outside the grid yields 0, which cannot be told apart from a
            // slot that holds 0. In getPerce this simply adds nothing for the LuckyWheel term.
            return 0;
        }
        /// <summary>
        /// Reads the FreeGame slot for the current bet through GameDatabase.GetIncFG, using the
        /// same grid as GetIncLuckyWheel. For any one lines and bet pair, all three getters pass
        /// the same slot number, each to its own GameDatabase method, and getPerce adds the three
        /// results.
        /// </summary>
        protected float GetIncFreeGame()
        {
            // Three lines: bet 15 reads FreeGame slot 3 and bet 40 reads slot 8. A bet of 0 or a
            // negative bet matches none of the eight tests.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncFG(1);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncFG(2);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncFG(3);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncFG(4);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncFG(5);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncFG(6);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncFG(7);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncFG(8);
                }
            }
            // Five lines: bet 10 reads slot 10, since this block starts right after the eight
            // three-line slots.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncFG(9);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncFG(10);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncFG(11);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncFG(12);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncFG(13);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncFG(14);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncFG(15);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncFG(16);
                }
            }
            // Ten lines: bet 30 reads slot 22, since 16 + 30 / 5 = 22.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncFG(17);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncFG(18);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncFG(19);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncFG(20);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncFG(21);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncFG(22);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncFG(23);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncFG(24);
                }
            }
            // Fifteen lines: bet 20 reads slot 28, since 24 + 4 = 28.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncFG(25);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncFG(26);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncFG(27);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncFG(28);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncFG(29);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncFG(30);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncFG(31);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncFG(32);
                }
            }
            // Twenty-five lines: bet 25 reads slot 37, since 32 + 5 = 37. A bet of 45 here falls
            // through to the return below.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncFG(33);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncFG(34);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncFG(35);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncFG(36);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncFG(37);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncFG(38);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncFG(39);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncFG(40);
                }
            }
            // An unmatched pair, such as a bet of 12 or 50 lines, returns 0 without calling
            // GameDatabase at all.
            return 0;
        }
        /// <summary>
        /// Reads the Jackpot slot for the current lines and bet through GameDatabase.GetIncJP. It
        /// is the first term summed into Inc in both getPerce overloads. Inside the grid the result
        /// is whatever GetIncJP returns; outside it the result is 0.
        /// </summary>
        protected float GetIncJackpot()
        {
            // Three lines: bet 5 reads Jackpot slot 1, the lowest slot in the grid.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncJP(1);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncJP(2);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncJP(3);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncJP(4);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncJP(5);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncJP(6);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncJP(7);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncJP(8);
                }
            }
            // Five lines: bet 40 reads slot 16, the last slot before the ten-line block.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncJP(9);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncJP(10);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncJP(11);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncJP(12);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncJP(13);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncJP(14);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncJP(15);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncJP(16);
                }
            }
            // Ten lines: bet 15 reads slot 19, since 16 + 3 = 19.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncJP(17);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncJP(18);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncJP(19);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncJP(20);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncJP(21);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncJP(22);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncJP(23);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncJP(24);
                }
            }
            // Fifteen lines: bet 35 reads slot 31, since 24 + 7 = 31.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncJP(25);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncJP(26);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncJP(27);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncJP(28);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncJP(29);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncJP(30);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncJP(31);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncJP(32);
                }
            }
            // Twenty-five lines: bet 40 reads slot 40, the highest slot in the grid.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    return GameDatabase.GetIncJP(33);
                }
                if (Controller.Bet == 10)
                {
                    return GameDatabase.GetIncJP(34);
                }
                if (Controller.Bet == 15)
                {
                    return GameDatabase.GetIncJP(35);
                }
                if (Controller.Bet == 20)
                {
                    return GameDatabase.GetIncJP(36);
                }
                if (Controller.Bet == 25)
                {
                    return GameDatabase.GetIncJP(37);
                }
                if (Controller.Bet == 30)
                {
                    return GameDatabase.GetIncJP(38);
                }
                if (Controller.Bet == 35)
                {
                    return GameDatabase.GetIncJP(39);
                }
                if (Controller.Bet == 40)
                {
                    return GameDatabase.GetIncJP(40);
                }
            }
            // Returns 0 when the controller's lines or bet lie outside the grid. Controller must
            // still be non-null, because the comparisons above dereference it.
            return 0;
        }
        /// <summary>
        /// Stores value in the LuckyWheel slot for the current lines and bet through
        /// GameDatabase.SetIncLW. Calling GetIncLuckyWheel right afterwards, with the controller
        /// unchanged, addresses the slot just written. Each branch returns straight after its
        /// single write. For a pair outside the grid the method ends without writing and gives no
        /// signal.
        /// </summary>
        protected void SetIncLuckyWheel(float value)
        {
            // Three lines: bet 25 writes LuckyWheel slot 5.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncLW(1, value);
                    // Returning here stops the method after exactly one write. The later checks
                    // could not match a PrizeLinesBet of 3 anyway, so the return only skips
                    // needless comparisons.
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncLW(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncLW(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncLW(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncLW(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncLW(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncLW(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncLW(8, value);
                    return;
                }
            }
            // Five lines: bet 15 writes slot 11, since 8 + 3 = 11.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncLW(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncLW(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncLW(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncLW(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncLW(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncLW(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncLW(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncLW(16, value);
                    return;
                }
            }
            // Ten lines: bet 35 writes slot 23, since 16 + 7 = 23.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncLW(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncLW(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncLW(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncLW(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncLW(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncLW(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncLW(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncLW(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 5 writes slot 25, the first slot of this block.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncLW(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncLW(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncLW(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncLW(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncLW(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncLW(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncLW(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncLW(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 20 writes slot 36, since 32 + 4 = 36. An off-grid bet in this
            // block falls out the bottom of the method with no write.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncLW(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncLW(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncLW(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncLW(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncLW(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncLW(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncLW(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncLW(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Stores value in the FreeGame slot for the current lines and bet through
        /// GameDatabase.SetIncFG. The slot is worked out at call time. If Controller.Bet or
        /// PrizeLinesBet changes between a read and this write, the value goes to a different slot
        /// from the one that was read.
        /// </summary>
        protected void SetIncFreeGame(float value)
        {
            // Three lines: bet 10 writes FreeGame slot 2.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncFG(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncFG(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncFG(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncFG(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncFG(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncFG(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncFG(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncFG(8, value);
                    return;
                }
            }
            // Five lines: bet 25 writes slot 13, since 8 + 5 = 13.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncFG(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncFG(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncFG(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncFG(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncFG(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncFG(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncFG(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncFG(16, value);
                    return;
                }
            }
            // Ten lines: bet 20 writes slot 20, since 16 + 4 = 20.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncFG(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncFG(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncFG(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncFG(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncFG(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncFG(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncFG(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncFG(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 40 writes slot 32, the last slot of this block.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncFG(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncFG(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncFG(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncFG(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncFG(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncFG(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncFG(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncFG(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 30 writes slot 38, since 32 + 6 = 38. An off-grid bet leaves
            // every FreeGame slot as it was.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncFG(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncFG(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncFG(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncFG(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncFG(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncFG(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncFG(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncFG(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Stores value in the Jackpot slot for the current lines and bet through
        /// GameDatabase.SetIncJP. The value is passed on as given, so any float, including a
        /// negative one, reaches GameDatabase with no bound applied here.
        /// </summary>
        protected void SetIncJackpot(float value)
        {
            // Three lines: bet 35 writes Jackpot slot 7.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncJP(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncJP(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncJP(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncJP(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncJP(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncJP(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncJP(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncJP(8, value);
                    return;
                }
            }
            // Five lines: bet 5 writes slot 9, the first slot after the three-line block.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncJP(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncJP(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncJP(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncJP(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncJP(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncJP(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncJP(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncJP(16, value);
                    return;
                }
            }
            // Ten lines: bet 10 writes slot 18, since 16 + 2 = 18.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncJP(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncJP(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncJP(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncJP(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncJP(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncJP(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncJP(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncJP(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 25 writes slot 29, since 24 + 5 = 29.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncJP(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncJP(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncJP(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncJP(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncJP(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncJP(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncJP(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncJP(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 15 writes slot 35, since 32 + 3 = 35. A bet that matches no
            // branch here ends the method without a write.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.SetIncJP(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.SetIncJP(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.SetIncJP(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.SetIncJP(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.SetIncJP(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.SetIncJP(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.SetIncJP(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.SetIncJP(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Hands value to GameDatabase.IncreaseIncLW for the LuckyWheel slot of the current lines
        /// and bet. How the stored value changes is decided in that method, not here. Unlike
        /// SetIncLuckyWheel, this does not pass the value as the slot's new content. For a pair
        /// outside the grid it does nothing.
        /// </summary>
        protected void IncreaseIncLuckyWheel(float value)
        {
            // Three lines: bet 30 targets LuckyWheel slot 6.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncLW(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncLW(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncLW(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncLW(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncLW(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncLW(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncLW(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncLW(8, value);
                    return;
                }
            }
            // Five lines: bet 20 targets slot 12, since 8 + 4 = 12.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncLW(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncLW(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncLW(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncLW(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncLW(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncLW(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncLW(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncLW(16, value);
                    return;
                }
            }
            // Ten lines: bet 10 targets slot 18, since 16 + 2 = 18.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncLW(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncLW(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncLW(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncLW(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncLW(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncLW(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncLW(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncLW(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 15 targets slot 27, since 24 + 3 = 27.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncLW(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncLW(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncLW(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncLW(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncLW(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncLW(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncLW(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncLW(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 35 targets slot 39, since 32 + 7 = 39.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncLW(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncLW(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncLW(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncLW(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncLW(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncLW(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncLW(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncLW(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Hands value to GameDatabase.IncreaseIncFG for the FreeGame slot of the current lines and
        /// bet. The slot is chosen again on each call, so increases made at different bets land in
        /// different slots. getPerce only ever sees the slot for the bet active when it runs.
        /// </summary>
        protected void IncreaseIncFreeGame(float value)
        {
            // Three lines: bet 20 targets FreeGame slot 4.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncFG(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncFG(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncFG(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncFG(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncFG(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncFG(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncFG(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncFG(8, value);
                    return;
                }
            }
            // Five lines: bet 30 targets slot 14, since 8 + 6 = 14.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncFG(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncFG(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncFG(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncFG(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncFG(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncFG(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncFG(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncFG(16, value);
                    return;
                }
            }
            // Ten lines: bet 25 targets slot 21, since 16 + 5 = 21.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncFG(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncFG(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncFG(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncFG(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncFG(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncFG(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncFG(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncFG(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 10 targets slot 26, since 24 + 2 = 26.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncFG(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncFG(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncFG(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncFG(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncFG(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncFG(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncFG(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncFG(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 5 targets slot 33, the first slot of the last block.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncFG(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncFG(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncFG(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncFG(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncFG(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncFG(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncFG(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncFG(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Hands value to GameDatabase.IncreaseIncJP for the Jackpot slot of the current lines and
        /// bet. Controller and GameDatabase must both be assigned. Controller is read on the first
        /// comparison even when no slot ends up matching.
        /// </summary>
        protected void IncreaseIncJackpot(float value)
        {
            // Three lines: bet 40 targets Jackpot slot 8, the last three-line slot.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncJP(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncJP(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncJP(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncJP(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncJP(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncJP(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncJP(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncJP(8, value);
                    return;
                }
            }
            // Five lines: bet 10 targets slot 10, since 8 + 2 = 10.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncJP(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncJP(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncJP(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncJP(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncJP(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncJP(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncJP(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncJP(16, value);
                    return;
                }
            }
            // Ten lines: bet 35 targets slot 23, since 16 + 7 = 23.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncJP(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncJP(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncJP(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncJP(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncJP(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncJP(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncJP(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncJP(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 20 targets slot 28, since 24 + 4 = 28.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncJP(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncJP(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncJP(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncJP(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncJP(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncJP(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncJP(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncJP(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 25 targets slot 37, since 32 + 5 = 37.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.IncreaseIncJP(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.IncreaseIncJP(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.IncreaseIncJP(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.IncreaseIncJP(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.IncreaseIncJP(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.IncreaseIncJP(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.IncreaseIncJP(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.IncreaseIncJP(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Hands value to GameDatabase.DecreaseIncLW for the LuckyWheel slot of the current lines
        /// and bet. Any limit on the result, such as stopping at zero, is not applied here. A
        /// matching IncreaseIncLuckyWheel call reaches the same slot only if the controller's lines
        /// and bet are unchanged between the two calls.
        /// </summary>
        protected void DecreaseIncLuckyWheel(float value)
        {
            // Three lines: bet 10 targets LuckyWheel slot 2.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncLW(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncLW(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncLW(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncLW(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncLW(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncLW(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncLW(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncLW(8, value);
                    return;
                }
            }
            // Five lines: bet 40 targets slot 16, since 8 + 8 = 16.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncLW(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncLW(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncLW(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncLW(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncLW(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncLW(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncLW(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncLW(16, value);
                    return;
                }
            }
            // Ten lines: bet 15 targets slot 19, since 16 + 3 = 19.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncLW(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncLW(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncLW(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncLW(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncLW(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncLW(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncLW(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncLW(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 30 targets slot 30, since 24 + 6 = 30.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncLW(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncLW(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncLW(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncLW(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncLW(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncLW(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncLW(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncLW(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 40 targets slot 40, the last slot of the grid.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncLW(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncLW(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncLW(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncLW(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncLW(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncLW(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncLW(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncLW(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Hands value to GameDatabase.DecreaseIncFG for the FreeGame slot of the current lines and
        /// bet. It follows the same grid and single-write rule as the other FreeGame helpers, so a
        /// decrease at one bet leaves the other 39 FreeGame slots untouched.
        /// </summary>
        protected void DecreaseIncFreeGame(float value)
        {
            // Three lines: bet 5 targets FreeGame slot 1.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncFG(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncFG(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncFG(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncFG(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncFG(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncFG(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncFG(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncFG(8, value);
                    return;
                }
            }
            // Five lines: bet 35 targets slot 15, since 8 + 7 = 15.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncFG(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncFG(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncFG(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncFG(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncFG(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncFG(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncFG(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncFG(16, value);
                    return;
                }
            }
            // Ten lines: bet 40 targets slot 24, the last ten-line slot.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncFG(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncFG(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncFG(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncFG(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncFG(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncFG(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncFG(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncFG(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 25 targets slot 29, since 24 + 5 = 29.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncFG(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncFG(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncFG(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncFG(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncFG(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncFG(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncFG(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncFG(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 20 targets slot 36, since 32 + 4 = 36.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncFG(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncFG(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncFG(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncFG(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncFG(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncFG(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncFG(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncFG(40, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Hands value to GameDatabase.DecreaseIncJP for the Jackpot slot of the current lines and
        /// bet. The twelve slot helpers differ only in accumulator (LuckyWheel, FreeGame, Jackpot)
        /// and operation (get, set, increase, decrease). Any change to the grid, such as a new line
        /// count or bet, must be made in all twelve so they keep addressing the same slots.
        /// </summary>
        protected void DecreaseIncJackpot(float value)
        {
            // Three lines: bet 15 targets Jackpot slot 3.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncJP(1, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncJP(2, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncJP(3, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncJP(4, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncJP(5, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncJP(6, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncJP(7, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncJP(8, value);
                    return;
                }
            }
            // Five lines: bet 25 targets slot 13, since 8 + 5 = 13.
            if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncJP(9, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncJP(10, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncJP(11, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncJP(12, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncJP(13, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncJP(14, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncJP(15, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncJP(16, value);
                    return;
                }
            }
            // Ten lines: bet 5 targets slot 17, the first ten-line slot.
            if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncJP(17, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncJP(18, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncJP(19, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncJP(20, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncJP(21, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncJP(22, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncJP(23, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncJP(24, value);
                    return;
                }
            }
            // Fifteen lines: bet 40 targets slot 32, since 24 + 8 = 32.
            if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncJP(25, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncJP(26, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncJP(27, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncJP(28, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncJP(29, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncJP(30, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncJP(31, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncJP(32, value);
                    return;
                }
            }
            // Twenty-five lines: bet 30 targets slot 38, since 32 + 6 = 38. An off-grid bet falls
            // through, and the method returns with no write.
            if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                {
                    GameDatabase.DecreaseIncJP(33, value);
                    return;
                }
                if (Controller.Bet == 10)
                {
                    GameDatabase.DecreaseIncJP(34, value);
                    return;
                }
                if (Controller.Bet == 15)
                {
                    GameDatabase.DecreaseIncJP(35, value);
                    return;
                }
                if (Controller.Bet == 20)
                {
                    GameDatabase.DecreaseIncJP(36, value);
                    return;
                }
                if (Controller.Bet == 25)
                {
                    GameDatabase.DecreaseIncJP(37, value);
                    return;
                }
                if (Controller.Bet == 30)
                {
                    GameDatabase.DecreaseIncJP(38, value);
                    return;
                }
                if (Controller.Bet == 35)
                {
                    GameDatabase.DecreaseIncJP(39, value);
                    return;
                }
                if (Controller.Bet == 40)
                {
                    GameDatabase.DecreaseIncJP(40, value);
                    return;
                }
            }
        }

    }
}
