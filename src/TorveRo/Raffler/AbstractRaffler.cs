/*
 * Base Unity component for prize raffle logic. It maps the controller's current line count and bet
 * to one of forty slots, then reads, overwrites, adds to or subtracts from the lucky wheel, free
 * game and jackpot increment stored for that slot in GameDatabase. Every slot method reads
 * Controller.PrizeLinesBet and Controller.Bet at call time, so the slot it touches belongs to
 * whichever configuration is active at that moment. Controller and GameDatabase must be assigned
 * before any of these methods run. Alongside the slots it offers payout gates that defer to Rtp
 * and return 0 or 9999, a balance built from the EvbeVia counters in the player database, a
 * paid-to-wagered percentage from the game totals, and an array shuffle. Outside code injects the
 * collaborators through public setters, and only this class and its subclasses read them, through
 * protected getters.
 */
using System;
using System.Linq;
using TorveRo.Gameplay;
using UnityEngine;

namespace TorveRo.Raffler
{
    /// <summary>
    /// Abstract, so it is used through concrete raffler subclasses attached to GameObjects. Its
    /// only state is the injected references; every value that persists between spins is read from
    /// or written to GameDatabase or the player database.
    /// </summary>
    public abstract class AbstractRaffler : MonoBehaviour
    {
        /// <summary>
        /// Supplies PrizeLinesBet and Bet, which pick the slot in every increment method. The
        /// public setter with a protected getter lets scene or setup code wire it, while only this
        /// class and its subclasses read it. If it is null, each slot method throws on its first
        /// line, before any database access.
        /// </summary>
        public GameController Controller { protected get; set; }
        public FreeGameController FreeGameController { protected get; set; }
        /// <summary>
        /// Assigned from outside like the other references. getPerce, getPerceConf and getSaldo
        /// read their EvbeVia entry, credit and configuration values from it with GetInt.
        /// </summary>
        public PlayerDatabase PlayerDatabase { protected get; set; }
        /// <summary>
        /// GameDatabase holds the increment slots and the Apostado and Premiado totals.
        /// PlayerDatabase holds the EvbeVia entry, exit and credit counters.
        /// </summary>
        public Database GameDatabase { protected get; set; }

        /// <summary>
        /// Shuffles by giving each element a UnityEngine.Random.value key and sorting on those
        /// keys. OrderBy computes each key once per element and is stable, so elements with equal
        /// keys keep their original relative order. The result is a new array assigned back through
        /// ref: the caller's variable points to the shuffled copy, while any other reference to the
        /// old array still sees the old order. An empty array comes back empty; a null array makes
        /// the LINQ call throw ArgumentNullException.
        /// </summary>
        protected void Randomize<T>(ref T[] array)
        {
            array = array.OrderBy(_ => UnityEngine.Random.value).ToArray();
        }

        /// <summary>
        /// Float overload of the payout gate. A call with an int argument binds to the int overload
        /// below, so this one runs for float arguments such as getPerce(12.5f). It returns 0f when
        /// Rtp approves and 9999f when it does not; there are no other return values.
        /// </summary>
        protected float getPerce(float val) 
        {

            var i = this.PlayerDatabase.GetInt("EvbeVia-Entrada");
            var o = Databases.Player.GetInt("EvbeVia-Saida");
            var c = this.PlayerDatabase.GetInt("EvbeVia-Credits");
            var prem = GetIncJackpot() + GetIncFreeGame() + GetIncLuckyWheel() + val;

            // The cast truncates toward zero, so 12.9 is checked as 12, and 0.5 passes the
            // positive test but is checked as PodePagar(0). A val of 0, a negative val or NaN
            // fails the comparison and falls through to the PrecisaPagar check instead.
            if (val > 0)
                return Rtp.PodePagar((int)val) ? 0f : 9999f;
            // With no positive amount to check, the result depends only on Rtp.PrecisaPagar():
            // true gives 0f, false gives 9999f.
            return Rtp.PrecisaPagar() ? 0f : 9999f;
        }

        /// <summary>
        /// Int overload, also chosen by a call with no arguments, since the float overload has no
        /// default. Rtp.PodePagar(a) decides for a &gt; 0 and Rtp.PrecisaPagar() decides otherwise,
        /// with true mapped to 0f and false to 9999f. Example: getPerce(200) returns 0f when
        /// Rtp.PodePagar(200) is true, and getPerce() returns 9999f when Rtp.PrecisaPagar() is
        /// false.
        /// </summary>
        protected float getPerce(int a = 0)
        {
            var i = this.PlayerDatabase.GetInt("EvbeVia-Entrada");
            var o = Databases.Player.GetInt("EvbeVia-Saida");
            var c = this.PlayerDatabase.GetInt("EvbeVia-Credits");
            var prem = GetIncJackpot() + GetIncFreeGame() + GetIncLuckyWheel() + a;

            if (getSaldo() < 50000)
                prem = 0;
            
            // The default of 0 and any negative amount skip the per-amount check, so callers pass
            // a prize value only when they want that specific amount approved.
            if (a > 0)
                return Rtp.PodePagar(a) ? 0f : 9999f;
            return Rtp.PrecisaPagar() ? 0f : 9999f;
        }

        /// <summary>
        /// Returns the stored EvbeVia-PerceConf integer as is, with no range check or fallback of
        /// its own. What an absent key yields is decided by PlayerDatabase.GetInt.
        /// </summary>
        protected int getPerceConf()
        {
            return this.PlayerDatabase.GetInt("EvbeVia-PerceConf");
        }


		/// <summary>
		/// Balance is entries minus the sum of exits and credits. With Entrada 10000, Saida 6000
		/// and Credits 1500 it returns 10000 - 7500 = 2500. It goes negative whenever exits plus
		/// credits exceed entries. getPerce(int) compares this value with 50000.
		/// </summary>
		protected int getSaldo()
        {
            var i = this.PlayerDatabase.GetInt("EvbeVia-Entrada");
            // Credits are added to the exit counter before the subtraction, so a larger credit
            // count lowers the balance exactly as a larger exit count does.
            var o = Databases.Player.GetInt("EvbeVia-Saida") + this.PlayerDatabase.GetInt("EvbeVia-Credits");
            return i - o;
        }

        /// <summary>
        /// Percentage of the wagered total that has been paid, counting a prospective amount val:
        /// ((Premiado + val) / Apostado) * 100. With Apostado 2000, Premiado 1500 and val 100 it
        /// returns 1600 / 2000 * 100 = 80. Because the division is in float, an Apostado of 0 does
        /// not throw; it gives an infinity signed by the numerator, or NaN when the numerator is
        /// also 0. Callers comparing against a threshold must allow for those values.
        /// </summary>
        protected float getRejogo(int val = 0)
        {
            // The integer total is widened to float. Floats hold whole numbers exactly only up to
            // 16777216, so totals beyond that are rounded before the division.
            float value = GameDatabase.GetInt("Apostado");
            float taken = (float)GameDatabase.GetInt("Premiado") + (float)val;
                
            
            // Nothing clamps the result. It exceeds 100 once more has been paid, including val,
            // than has been wagered; for example 2200 paid on 2000 wagered gives 110.
            float percent = (taken / value) * 100;
            return percent;
        }

        /// <summary>
        /// Reads the lucky wheel increment for the active configuration. Slots run 1 to 40. Each
        /// accepted line count (3, 5, 10, 15, 25) owns a block of eight, and within a block the
        /// bet, 5 to 40 in steps of 5, picks the position, so slot = block * 8 + Bet / 5 with block
        /// 0 to 4. Example: 10 lines at bet 20 is block 2, giving 2 * 8 + 4 = 20. Any other line
        /// count or bet returns 0 without reading the database.
        /// </summary>
        protected float GetIncLuckyWheel()
        {
            // Only exact matches count; line counts between the listed values, such as 4 or 20,
            // fall through every branch to the final return 0.
            if (Controller.PrizeLinesBet == 3)
            {
                // Block 0, slots 1 to 8: bet 25 on 3 lines reads slot 5.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(1);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(2);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(3);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(4);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(5);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(6);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(7);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(8);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Block 1, slots 9 to 16: bet 30 on 5 lines reads slot 8 + 6 = 14.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(9);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(10);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(11);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(12);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(13);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(14);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(15);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(16);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Block 2, slots 17 to 24: bet 35 on 10 lines reads slot 16 + 7 = 23.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(17);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(18);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(19);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(20);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(21);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(22);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(23);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(24);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                
                // Block 3, slots 25 to 32: bet 10 on 15 lines reads slot 24 + 2 = 26.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(25);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(26);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(27);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(28);
                else if (Controller.Bet == 25) 
                    return GameDatabase.GetIncLW(29);
                else if (Controller.Bet == 30) 
                    return GameDatabase.GetIncLW(30);
                else if (Controller.Bet == 35) 
                    return GameDatabase.GetIncLW(31);
                else if (Controller.Bet == 40) 
                    return GameDatabase.GetIncLW(32);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Block 4, slots 33 to 40: bet 5 on 25 lines reads slot 33, the first slot of the
                // last block.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(33);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(34);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(35);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(36);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(37);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(38);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(39);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(40);
            }

            // Reached for any line count outside the five handled, or any bet that is not a
            // multiple of 5 from 5 to 40, such as 45 or 12. The returned 0 cannot be told apart
            // from a slot that really holds 0.
            return 0;
        }

        /// <summary>
        /// Free game counterpart of GetIncLuckyWheel. It uses the identical line and bet to slot
        /// mapping but reads through GameDatabase.GetIncFG, so index n names the same line/bet pair
        /// in the free game, lucky wheel and jackpot families. Example: 25 lines at bet 40 is block
        /// 4, giving slot 4 * 8 + 8 = 40, the last one.
        /// </summary>
        protected float GetIncFreeGame()
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Three lines uses slots 1 to 8; bet 10 here reads free game slot 2.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(1);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(2);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(3);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(4);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(5);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(6);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(7);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(8);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Five lines uses slots 9 to 16; bet 5 reads slot 9, and each further step of 5 in
                // the bet moves one slot up.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(9);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(10);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(11);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(12);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(13);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(14);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(15);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(16);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Ten lines uses slots 17 to 24; bet 15 reads slot 16 + 3 = 19.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(17);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(18);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(19);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(20);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(21);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(22);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(23);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(24);
            }
            else if (Controller.PrizeLinesBet == 15)
            { 
                // Fifteen lines uses slots 25 to 32; bet 40 reads slot 24 + 8 = 32.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(25);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(26);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(27);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(28);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(29);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(30);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(31);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(32);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Twenty-five lines uses slots 33 to 40; bet 20 reads slot 32 + 4 = 36.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(33);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(34);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(35);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(36);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(37);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(38);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(39);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(40);
            }

            // Unmatched configuration: returns 0, the same value an empty slot gives.
            return 0;
        }

        /// <summary>
        /// Public wrapper that lets code outside the raffler hierarchy read the jackpot increment
        /// GetIncJackpot keeps protected. It uses the live line count and bet, so the caller gets
        /// the slot of whatever configuration is active at the moment of the call.
        /// </summary>
        public float GetIncJackpot2()
        {
            
			return GetIncJackpot();
        }

        /// <summary>
        /// Public counterpart for subtracting from the current jackpot slot. As with
        /// DecreaseIncJackpot, an unmatched line count or bet makes it a no-op with no error.
        /// </summary>
        public void decJpt(float val)
        {
			DecreaseIncJackpot(val);
        }

        /// <summary>
        /// Jackpot family of the same 40-slot mapping, read through GameDatabase.GetIncJP. Example:
        /// 5 lines at bet 15 is block 1, giving 8 + 3 = 11. Unmatched configurations return 0.
        /// </summary>
        protected float GetIncJackpot()
        {
            if (Controller.PrizeLinesBet == 3)
            {
                
                // Slots 1 to 8; 3 lines at bet 40 reads jackpot slot 8, the end of this block.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(1);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(2);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(3);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(4);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(5);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(6);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(7);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(8);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                
                // Slots 9 to 16; 5 lines at bet 20 reads slot 12.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(9);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(10);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(11);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(12);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(13);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(14);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(15);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(16);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Slots 17 to 24; 10 lines at bet 5 reads slot 17.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(17);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(18);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(19);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(20);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(21);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(22);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(23);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(24);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Slots 25 to 32; 15 lines at bet 30 reads slot 30.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(25);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(26);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(27);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(28);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(29);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(30);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(31);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(32);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Slots 33 to 40; 25 lines at bet 25 reads slot 37.
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(33);
                else if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(34);
                else if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(35);
                else if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(36);
                else if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(37);
                else if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(38);
                else if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(39);
                else if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(40);
            }

            // No branch matched, so 0 is returned. GetIncJackpot2 passes this on unchanged.
            return 0;
        }

        /// <summary>
        /// Overwrites, rather than adds to, the lucky wheel slot for the active configuration,
        /// using the same line and bet to slot mapping as the getters. For an unmatched line count
        /// or bet nothing is written and no error is raised, so a value meant for an unsupported
        /// configuration is dropped. Because the slot comes from the live Bet, a caller that
        /// changes Bet between a Get and this Set reads one slot and writes another.
        /// </summary>
        protected void SetIncLuckyWheel(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Writes slots 1 to 8; bet 20 on 3 lines writes slot 4.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(2,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(3,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(4,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(5,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(6,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(7,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(8,val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Writes slots 9 to 16; bet 35 on 5 lines writes slot 15.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(9,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(10,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(11,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(12,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(13,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(14,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(15,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(16,val);
                
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Writes slots 17 to 24; bet 25 on 10 lines writes slot 21.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(17,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(18,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(19,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(20,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(21,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(22,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(23,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(24,val);
                
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Writes slots 25 to 32; bet 15 on 15 lines writes slot 27.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(25,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(26,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(27,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(28,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(29,val);
                else if (Controller.Bet == 30) 
                    GameDatabase.SetIncLW(30,val);
                else if (Controller.Bet == 35) 
                    GameDatabase.SetIncLW(31,val);
                else if (Controller.Bet == 40) 
                    GameDatabase.SetIncLW(32,val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Writes slots 33 to 40; bet 30 on 25 lines writes slot 38.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(33,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(34,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(35,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(36,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(37,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(38,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(39,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(40,val);
            }
        }

        /// <summary>
        /// Overwrites the free game slot of the current line/bet pair with val, leaving the lucky
        /// wheel and jackpot values for the same index as they are. Unmatched configurations make
        /// the call a silent no-op, so check PrizeLinesBet and Bet first if a dropped write
        /// matters.
        /// </summary>
        protected void SetIncFreeGame(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Three lines: bet 5 writes free game slot 1.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(2,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(3,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(4,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(5,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(6,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(7,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(8,val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Five lines: bet 25 writes slot 8 + 5 = 13.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(9,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(10,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(11,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(12,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(13,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(14,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(15,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(16,val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Ten lines: bet 40 writes slot 16 + 8 = 24.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(17,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(18,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(19,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(20,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(21,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(22,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(23,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(24,val);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Fifteen lines: bet 20 writes slot 24 + 4 = 28.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(25,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(26,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(27,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(28,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(29,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(30,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(31,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(32,val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Twenty-five lines: bet 10 writes slot 32 + 2 = 34.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(33,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(34,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(35,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(36,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(37,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(38,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(39,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(40,val);
            }
        }

        /// <summary>
        /// Overwrites the jackpot slot of the active configuration. For example, SetIncJackpot(0)
        /// with 15 lines at bet 30 sets slot 3 * 8 + 6 = 30 to 0 and leaves the other 39 jackpot
        /// slots untouched. An unmatched configuration writes nothing.
        /// </summary>
        protected void SetIncJackpot(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Three lines, slots 1 to 8: bet 30 writes slot 6.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(2,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(3,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(4,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(5,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(6,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(7,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(8,val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Five lines, slots 9 to 16: bet 10 writes slot 10.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(9,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(10,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(11,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(12,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(13,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(14,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(15,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(16,val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Ten lines, slots 17 to 24: bet 30 writes slot 22.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(17,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(18,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(19,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(20,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(21,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(22,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(23,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(24,val);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Fifteen lines, slots 25 to 32: bet 35 writes slot 31.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(25,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(26,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(27,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(28,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(29,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(30,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(31,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(32,val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Twenty-five lines, slots 33 to 40: bet 15 writes slot 35.
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(33,val);
                else if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(34,val);
                else if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(35,val);
                else if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(36,val);
                else if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(37,val);
                else if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(38,val);
                else if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(39,val);
                else if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(40,val);
            }
        }

        /// <summary>
        /// Adds val to the current lucky wheel slot through GameDatabase.IncreaseIncLW. This method
        /// only picks the index; the arithmetic and storage are left to GameDatabase. Example: 3
        /// lines at bet 35 increases slot 7. An unmatched line count or bet adds nothing and
        /// reports nothing.
        /// </summary>
        protected void IncreaseIncLuckyWheel(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // First block: slots 1 to 8, one per bet step from 5 to 40.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(2,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(3,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(4,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(5,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(6,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(7,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(8,val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Second block: 5 lines at bet 40 increases slot 16.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(9,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(10,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(11,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(12,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(13,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(14,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(15,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(16,val);
                
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Third block: 10 lines at bet 10 increases slot 18.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(17,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(18,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(19,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(20,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(21,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(22,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(23,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(24,val);
                
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Fourth block: 15 lines at bet 25 increases slot 29.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(25,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(26,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(27,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(28,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(29,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(30,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(31,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(32,val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Fifth block: 25 lines at bet 35 increases slot 39.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(33,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(34,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(35,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(36,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(37,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(38,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(39,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(40,val);
            }
        }

        /// <summary>
        /// Adds val to the free game slot of the active configuration through
        /// GameDatabase.IncreaseIncFG. The index is the same one GetIncFreeGame reads for that
        /// line/bet pair, so a following GetIncFreeGame with an unchanged configuration reads the
        /// slot just increased. Unmatched configurations are ignored.
        /// </summary>
        protected void IncreaseIncFreeGame(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Slots 1 to 8 for 3 lines; bet 15 increases slot 3.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(2,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(3,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(4,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(5,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(6,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(7,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(8,val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Slots 9 to 16 for 5 lines; bet 15 increases slot 11.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(9,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(10,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(11,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(12,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(13,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(14,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(15,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(16,val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Slots 17 to 24 for 10 lines; bet 20 increases slot 20.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(17,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(18,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(19,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(20,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(21,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(22,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(23,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(24,val);
                
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Slots 25 to 32 for 15 lines; bet 5 increases slot 25.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(25,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(26,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(27,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(28,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(29,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(30,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(31,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(32,val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Slots 33 to 40 for 25 lines; bet 40 increases slot 40.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(33,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(34,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(35,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(36,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(37,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(38,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(39,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(40,val);
            }
        }

        /// <summary>
        /// Adds val to the jackpot slot for the live line count and bet through
        /// GameDatabase.IncreaseIncJP. Example: 10 lines at bet 25 increases slot 2 * 8 + 5 = 21.
        /// Nothing happens for a configuration outside the five line counts and eight bets.
        /// </summary>
        protected void IncreaseIncJackpot(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // 3 lines at bet 5 increases jackpot slot 1.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(2,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(3,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(4,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(5,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(6,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(7,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(8,val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // 5 lines at bet 35 increases slot 15.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(9,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(10,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(11,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(12,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(13,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(14,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(15,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(16,val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // 10 lines at bet 35 increases slot 23.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(17,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(18,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(19,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(20,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(21,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(22,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(23,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(24,val);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // 15 lines at bet 20 increases slot 28.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(25,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(26,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(27,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(28,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(29,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(30,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(31,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(32,val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // 25 lines at bet 30 increases slot 38.
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(33,val);
                else if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(34,val);
                else if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(35,val);
                else if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(36,val);
                else if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(37,val);
                else if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(38,val);
                else if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(39,val);
                else if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(40,val);
            }
        }

        /// <summary>
        /// Subtracts val from the current lucky wheel slot through GameDatabase.DecreaseIncLW.
        /// Whether the stored value may go below zero is decided there, not here. Example: 25 lines
        /// at bet 10 decreases slot 34. An unmatched configuration leaves every slot unchanged.
        /// </summary>
        protected void DecreaseIncLuckyWheel(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Block 0: 3 lines at bet 15 decreases slot 3.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(2, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(3, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(4, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(5, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(6, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(7, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(8, val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Block 1: 5 lines at bet 20 decreases slot 12.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(9, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(10, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(11, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(12, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(13, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(14, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(15, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(16, val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Block 2: 10 lines at bet 5 decreases slot 17.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(17, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(18, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(19, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(20, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(21, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(22, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(23, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(24, val);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Block 3: 15 lines at bet 35 decreases slot 31.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(25, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(26, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(27, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(28, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(29, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(30, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(31, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(32, val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Block 4: 25 lines at bet 40 decreases slot 40.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(33, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(34, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(35, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(36, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(37, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(38, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(39, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(40, val);
            }
        }

        /// <summary>
        /// Subtracts val from the free game slot of the active configuration through
        /// GameDatabase.DecreaseIncFG. To reduce the same slot that was read earlier, keep
        /// PrizeLinesBet and Bet unchanged between the read and this call, since the index is
        /// recomputed here from their current values.
        /// </summary>
        protected void DecreaseIncFreeGame(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // 3 lines: bet 40 decreases free game slot 8.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(2, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(3, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(4, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(5, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(6, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(7, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(8, val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // 5 lines: bet 15 decreases slot 11.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(9, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(10, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(11, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(12, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(13, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(14, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(15, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(16, val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // 10 lines: bet 30 decreases slot 22.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(17, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(18, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(19, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(20, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(21, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(22, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(23, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(24, val);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // 15 lines: bet 10 decreases slot 26.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(25, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(26, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(27, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(28, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(29, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(30, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(31, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(32, val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // 25 lines: bet 25 decreases slot 37.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(33, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(34, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(35, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(36, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(37, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(38, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(39, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(40, val);
            }
        }

        /// <summary>
        /// Subtracts val from the jackpot slot of the active configuration; decJpt is its public
        /// entry point. Example: 5 lines at bet 5 decreases slot 9. If the line count or bet
        /// matches no branch, nothing is subtracted and no error is raised.
        /// </summary>
        protected void DecreaseIncJackpot(float val)
        {
            if (Controller.PrizeLinesBet == 3)
            {
                // Slots 1 to 8: 3 lines at bet 20 decreases slot 4.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(1,val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(2, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(3, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(4, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(5, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(6, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(7, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(8, val);
            }
            else if (Controller.PrizeLinesBet == 5)
            {
                // Slots 9 to 16: 5 lines at bet 40 decreases slot 16.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(9, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(10, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(11, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(12, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(13, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(14, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(15, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(16, val);
            }
            else if (Controller.PrizeLinesBet == 10)
            {
                // Slots 17 to 24: 10 lines at bet 15 decreases slot 19.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(17, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(18, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(19, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(20, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(21, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(22, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(23, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(24, val);
            }
            else if (Controller.PrizeLinesBet == 15)
            {
                // Slots 25 to 32: 15 lines at bet 5 decreases slot 25.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(25, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(26, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(27, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(28, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(29, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(30, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(31, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(32, val);
            }
            else if (Controller.PrizeLinesBet == 25)
            {
                // Slots 33 to 40: 25 lines at bet 35 decreases slot 39.
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(33, val);
                else if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(34, val);
                else if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(35, val);
                else if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(36, val);
                else if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(37, val);
                else if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(38, val);
                else if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(39, val);
                else if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(40, val);
            }
        }
    }
}
