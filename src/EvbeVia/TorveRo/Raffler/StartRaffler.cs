/*
 * Generates one slot spin as a 3×5 grid of Figure values. StartNew bumps the persisted round
 * counter and calls gera_numeros, which either plants a special line prize on every hundredth
 * round or redraws random reels until the result passes jackpot, free-game and payout-percentage
 * checks. It may then overlay a free-game or jackpot layout and raise the lucky-wheel flag. Draws
 * go into the flat tabela and only reach Current through addonCurrent, so every edit to tabela
 * must be followed by addonCurrent before Current is read. Round counters kept in GameDatabase
 * space out free games, jackpots and lucky wheels, and ctr switches the symbol order once every
 * hundred spins.
 */
using System.Collections;
using TorveRo.Gameplay;
using UnityEngine;

namespace TorveRo.Raffler
{
    public class StartRaffler : AbstractRaffler
    {
        /// <summary>
        /// Cycles through 0–99 and advances once per spin that reaches the end of gera_numeros.
        /// While it is 99, faixa_tv uses its second symbol order. Special rounds return early and
        /// do not advance it.
        /// </summary>
        private int ctr;
        /// <summary>
        /// Twenty-five paylines as tabela indices, where index = reel * 3 + row. Every row picks
        /// exactly one cell from each of the five reels; for example {0, 4, 8, 10, 12} runs through
        /// rows 0, 1, 2, 1, 0.
        /// </summary>
        private int[,] Lines = new int[,]
        {
            { 0, 3, 6, 9, 12 },
            { 1, 4, 7, 10, 13 },
            { 2, 5, 8, 11, 14 },
            { 0, 4, 8, 10, 12 },
            { 2, 4, 6, 10, 14 },
            { 1, 3, 7, 11, 13 },
            { 1, 5, 7, 9, 13 },
            { 0, 3, 7, 11, 14 },
            { 2, 5, 7, 9, 12 },
            { 0, 3, 7, 11, 13 },
            { 2, 5, 7, 9, 13 },
            { 1, 4, 6, 10, 13 },
            { 1, 4, 8, 10, 13 },
            { 2, 5, 8, 10, 12 },
            { 0, 3, 6, 10, 14 },
            { 2, 4, 6, 9, 12 },
            { 0, 4, 8, 11, 14 },
            { 1, 5, 8, 11, 13 },
            { 1, 3, 6, 9, 13 },
            { 1, 5, 7, 9, 12 },
            { 1, 3, 7, 11, 14 },
            { 2, 4, 6, 10, 12 },
            { 0, 4, 8, 10, 14 },
            { 1, 3, 7, 9, 13 },
            { 1, 5, 7, 11, 13 }
        };

        /// <summary>
        /// Roll values for the three rows of the reel being drawn. gera_numeros refills this before
        /// each faixa_tv call for that reel.
        /// </summary>
        private int[] fech = new int[3];

        /// <summary>
        /// Working grid in reel-major order: cells 0–2 are reel 0, cells 3–5 are reel 1, and so on.
        /// Draws and reward layouts are written here.
        /// </summary>
        private Figure[] tabela = new Figure[15];

        /// <summary>
        /// Grid read by Controller.CalculateGain, indexed [row, reel]. It is replaced by a fresh
        /// array on every StartNew.
        /// </summary>
        public Figure[,] Current { get; protected set; }

        /// <summary>
        /// Cleared at the start of each spin and set only when the lucky-wheel accumulator and
        /// round-gap checks in gera_numeros pass.
        /// </summary>
        public bool RunLuckyWheel { get; protected set; }

        /// <summary>
        /// Current must be allocated before gera_numeros runs, because addonCurrent writes into it.
        /// The round is incremented first so that the multiple-of-100 test and the gap checks see
        /// the new round.
        /// </summary>
        public void StartNew()
        {
            Current = new Figure[3, 5];
            RunLuckyWheel = false;
            GameDatabase.IncreaseInt("Rodada", 1);
            gera_numeros();
        }

        private void gera_numeros()
        {
            int round = GameDatabase.GetInt("Rodada");
            bool freeGameRewarded = false;
            // Each accumulator grows by a tenth of Aumento per spin until it reaches its threshold
            // of 40, 20 or 14 times Aumento. With Aumento 1, a jackpot accumulator starting at 0
            // needs 400 spins. The last step can overshoot the threshold, e.g. 39.95 + 0.1 =
            // 40.05.
            if (GetIncJackpot() < 40f * Controller.Aumento)
            {
                IncreaseIncJackpot(Controller.Aumento / 10f);
            }
            if (GetIncFreeGame() < 20f * Controller.Aumento)
            {
                IncreaseIncFreeGame(Controller.Aumento / 10f);
            }
            if (GetIncLuckyWheel() < 14f * Controller.Aumento)
            {
                IncreaseIncLuckyWheel(Controller.Aumento / 10f);
            }
            // SearchPrizeSpecial is tested last because it overwrites tabela, so short-circuiting
            // leaves the grid alone unless the other conditions hold. A hit returns before the
            // free-game, jackpot and lucky-wheel steps and before ctr advances.
            if (getRejogo() < 50f && getPerce() < getPerceConf() && round % 100 == 0 && SearchPrizeSpecial())
            {
                addonCurrent();
                return;
            }
            // Rerolls the whole grid until it has fewer than three Jackpot cells and no payline
            // with three or more FreeGame cells. It must also have the percentage within the
            // configured limit or a gain of at most 2 × Aumento × CurrentGameCoin. For example,
            // with Aumento 1 and coin 5, a spin paying 10 is kept even when the percentage is over
            // the limit.
            while (true)
            {
                // Reels 0 and 4 roll 0–106, reels 1 and 3 roll 0–107, and reel 2 rolls 0–108. Each
                // cut-off list shifts by one between these ranges. The second argument is the
                // reel's first tabela index: 0, 3, 6, 9 or 12.
                for (int j = 0; j < 3; j++)
                {
                    fech[j] = Random.Range(0, 107);
                    faixa_tv(j, 0, 2, 9, 18, 29, 42, 57, 74, 85, 94, 101, 103, 105);
                }
                for (int k = 0; k < 3; k++)
                {
                    fech[k] = Random.Range(0, 108);
                    faixa_tv(k, 3, 3, 10, 19, 30, 43, 58, 75, 86, 95, 102, 104, 106);
                }
                for (int l = 0; l < 3; l++)
                {
                    fech[l] = Random.Range(0, 109);
                    faixa_tv(l, 6, 4, 11, 20, 31, 44, 59, 76, 87, 96, 103, 105, 107);
                }
                for (int m = 0; m < 3; m++)
                {
                    fech[m] = Random.Range(0, 108);
                    faixa_tv(m, 9, 3, 10, 19, 30, 43, 58, 75, 86, 95, 102, 104, 106);
                }
                for (int n = 0; n < 3; n++)
                {
                    fech[n] = Random.Range(0, 107);
                    faixa_tv(n, 12, 2, 9, 18, 29, 42, 57, 74, 85, 94, 101, 103, 105);
                }
                // CalculateGain reads Current, so the fresh draw must be copied over before the
                // gain check.
                addonCurrent();
                int value = Controller.CalculateGain(Current);
                if (SearchJackpot() < 3 && SearchFreeGame() <= 0 && (getPerce() <= getPerceConf() || value <= Controller.Aumento * 2 * variaveis.CurrentGameCoin))
                {
                    break;
                }
            }
            // During free games, a reward fires on 3 of the 100 rolls (53, 54 and 55). Outside
            // free games it needs a full free-game accumulator and more than 20–29 rounds since
            // LastFreeGame.
            if (FreeGameController.Enabled || freeGameRewarded)
            {
                int chance = Random.Range(0, 100);
                if (chance >= 53 && chance <= 55)
                {
                    freeGameRewarded = true;
                    RewardFreeGame();
                }
            }
            else
            {
                int freeGameGap = Random.Range(20, 30);
                if (GetIncFreeGame() >= 20f * Controller.Aumento && round > GameDatabase.GetInt("LastFreeGame") + freeGameGap)
                {
                    freeGameRewarded = true;
                    GameDatabase.SetInt("LastFreeGame", round);
                    RewardFreeGame();
                }
            }
            // A jackpot is tried only when no free game was given this spin. It needs a full
            // accumulator and a random gap of 5–9 rounds since LastJackpot.
            if (!FreeGameController.Enabled && !freeGameRewarded)
            {
                int jackpotGap = Random.Range(5, 10);
                if (GetIncJackpot() >= 40f * Controller.Aumento && !freeGameRewarded && round > GameDatabase.GetInt("LastJackpot") + jackpotGap)
                {
                    GameDatabase.SetInt("LastJackpot", round);
                    RewardJackpot();
                }
            }
            // Copies any free-game or jackpot layout written above into Current. The lucky-wheel
            // step below does not change the grid.
            addonCurrent();
            if (!FreeGameController.Enabled && !freeGameRewarded)
            {
                // Requires a gap of 15–19 rounds since LastLuckyWheel. Only the flag is set here;
                // acting on it is left to the reader of RunLuckyWheel.
                int luckyWheelGap = Random.Range(15, 20);
                if (GetIncLuckyWheel() >= 14f * Controller.Aumento && GameDatabase.GetInt("Rodada") > GameDatabase.GetInt("LastLuckyWheel") + luckyWheelGap)
                {
                    GameDatabase.SetInt("LastLuckyWheel", round);
                    RunLuckyWheel = true;
                }
            }
            // Wraps after 99, so the spin after the alternate-order spin returns to the normal
            // order.
            if (ctr < 99)
            {
                ctr++;
            }
            else
            {
                ctr = 0;
            }
        }

        /// <summary>
        /// Copies tabela[reel * 3 + row] into Current[row, reel]; for example, tabela[4] goes to
        /// Current[1, 1] and tabela[14] to Current[2, 4].
        /// </summary>
        private void addonCurrent()
        {
            Current[0, 0] = tabela[0];
            Current[1, 0] = tabela[1];
            Current[2, 0] = tabela[2];
            Current[0, 1] = tabela[3];
            Current[1, 1] = tabela[4];
            Current[2, 1] = tabela[5];
            Current[0, 2] = tabela[6];
            Current[1, 2] = tabela[7];
            Current[2, 2] = tabela[8];
            Current[0, 3] = tabela[9];
            Current[1, 3] = tabela[10];
            Current[2, 3] = tabela[11];
            Current[0, 4] = tabela[12];
            Current[1, 4] = tabela[13];
            Current[2, 4] = tabela[14];
        }

        /// <summary>
        /// Turns fech[a] into the symbol for cell a + b by walking the ascending cut-offs c through
        /// n; the first cut-off above the roll picks the symbol. With reel 0's cut-offs in the
        /// normal order, a roll of 5 fails &lt; 2, passes &lt; 9 and gives Girl. When ctr is 99,
        /// rolls 9–17 give Ship instead of Airplane. A roll at or above n assigns nothing, so the
        /// cell keeps its previous value.
        /// </summary>
        private void faixa_tv(int a, int b, int c, int d, int e, int f, int g, int h, int i, int j, int k, int l, int m, int n)
        {
            if (ctr < 99)
            {
                if (fech[a] < c)
                {
                    tabela[a + b] = Figure.Man;
                }
                else if (fech[a] < d)
                {
                    tabela[a + b] = Figure.Girl;
                }
                else if (fech[a] < e)
                {
                    tabela[a + b] = Figure.Airplane;
                }
                else if (fech[a] < f)
                {
                    tabela[a + b] = Figure.Ring;
                }
                else if (fech[a] < g)
                {
                    tabela[a + b] = Figure.GameShow;
                }
                else if (fech[a] < h)
                {
                    tabela[a + b] = Figure.Money;
                }
                else if (fech[a] < i)
                {
                    tabela[a + b] = Figure.Camera;
                }
                else if (fech[a] < j)
                {
                    tabela[a + b] = Figure.Car;
                }
                else if (fech[a] < k)
                {
                    tabela[a + b] = Figure.House;
                }
                else if (fech[a] < l)
                {
                    tabela[a + b] = Figure.Ship;
                }
                else if (fech[a] < m)
                {
                    tabela[a + b] = Figure.FreeGame;
                }
                else if (fech[a] < n)
                {
                    tabela[a + b] = Figure.Jackpot;
                }
            }
            else if (fech[a] < c)
            {
                tabela[a + b] = Figure.Man;
            }
            else if (fech[a] < d)
            {
                tabela[a + b] = Figure.Girl;
            }
            else if (fech[a] < e)
            {
                tabela[a + b] = Figure.Ship;
            }
            else if (fech[a] < f)
            {
                tabela[a + b] = Figure.Camera;
            }
            else if (fech[a] < g)
            {
                tabela[a + b] = Figure.House;
            }
            else if (fech[a] < h)
            {
                tabela[a + b] = Figure.Car;
            }
            else if (fech[a] < i)
            {
                tabela[a + b] = Figure.Ring;
            }
            else if (fech[a] < j)
            {
                tabela[a + b] = Figure.Money;
            }
            else if (fech[a] < k)
            {
                tabela[a + b] = Figure.Airplane;
            }
            else if (fech[a] < l)
            {
                tabela[a + b] = Figure.GameShow;
            }
            else if (fech[a] < m)
            {
                tabela[a + b] = Figure.FreeGame;
            }
            else if (fech[a] < n)
            {
                tabela[a + b] = Figure.Jackpot;
            }
        }

        /// <summary>
        /// Fills the grid with a mix that lacks figureType, then paints figureType on the first
        /// count cells of a random payline, starting from reel 0. Any count other than 3 or 4
        /// paints all five cells.
        /// </summary>
        private void RewardSpecial(Figure figureType, int count)
        {
            int index = Random.Range(0, 24);
            RandomizeIcons(figureType);
            switch (count)
            {
                case 3:
                    tabela[Lines[index, 0]] = figureType;
                    tabela[Lines[index, 1]] = figureType;
                    tabela[Lines[index, 2]] = figureType;
                    break;
                case 4:
                    tabela[Lines[index, 0]] = figureType;
                    tabela[Lines[index, 1]] = figureType;
                    tabela[Lines[index, 2]] = figureType;
                    tabela[Lines[index, 3]] = figureType;
                    break;
                default:
                    tabela[Lines[index, 0]] = figureType;
                    tabela[Lines[index, 1]] = figureType;
                    tabela[Lines[index, 2]] = figureType;
                    tabela[Lines[index, 3]] = figureType;
                    tabela[Lines[index, 4]] = figureType;
                    break;
            }
        }

        /// <summary>
        /// Collects every prize whose value, passed to getPerce, stays below getPerceConf, then
        /// picks one uniformly and paints it. It returns false and leaves tabela untouched when
        /// none qualifies. For example, with Bet 2 and coin 1, Man×5 is priced at 12000.
        /// </summary>
        private bool SearchPrizeSpecial()
        {
            ArrayList candidates = new ArrayList();
            // Priced in raw units, as CalculateGain pays and Rtp counts them.
            int bet = Controller.Bet * variaveis.CurrentGameCoin;
            int valueGirl3 = 100 * bet;
            int valueRing4 = 150 * bet;
            int valueCar4 = 200 * bet;
            int valueHouse4 = 250 * bet;
            int valueGameShow5 = 250 * bet;
            int valueMan3 = 250 * bet;
            int valueShip4 = 300 * bet;
            int valueAirPlane4 = 400 * bet;
            int valueCamera5 = 500 * bet;
            int valueMoney5 = 750 * bet;
            int valueRing5 = 1000 * bet;
            int valueGirl4 = 1000 * bet;
            int valueCar5 = 1500 * bet;
            int valueHouse5 = 2000 * bet;
            int valueMan4 = 2000 * bet;
            int valueShip5 = 2500 * bet;
            int valueAirPlane5 = 3000 * bet;
            int valueGirl5 = 4500 * bet;
            int valueMan5 = 6000 * bet;
            if (getPerce(valueGirl3) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeGirl3);
            }
            if (getPerce(valueRing4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeRing4);
            }
            if (getPerce(valueCar4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeCar4);
            }
            if (getPerce(valueHouse4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeHouse4);
            }
            if (getPerce(valueGameShow5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeGameShow5);
            }
            if (getPerce(valueMan3) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeMan3);
            }
            if (getPerce(valueShip4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeShip4);
            }
            if (getPerce(valueAirPlane4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeAirPlane4);
            }
            if (getPerce(valueCamera5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeCamera5);
            }
            if (getPerce(valueMoney5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeMoney5);
            }
            if (getPerce(valueRing5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeRing5);
            }
            if (getPerce(valueGirl4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeGirl4);
            }
            if (getPerce(valueCar5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeCar5);
            }
            if (getPerce(valueHouse5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeHouse5);
            }
            if (getPerce(valueMan4) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeMan4);
            }
            if (getPerce(valueShip5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeShip5);
            }
            if (getPerce(valueAirPlane5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeAirPlane5);
            }
            if (getPerce(valueGirl5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeGirl5);
            }
            if (getPerce(valueMan5) < getPerceConf())
            {
                candidates.Add(SpecialPrize.PrizeMan5);
            }
            if (candidates.Count > 0)
            {
                int index = Random.Range(0, candidates.Count);
                // The chain covers all nineteen SpecialPrize members, so any drawn candidate
                // paints its figure and returns true.
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeGirl3)
                {
                    RewardSpecial(Figure.Girl, 3);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeRing4)
                {
                    RewardSpecial(Figure.Ring, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeCar4)
                {
                    RewardSpecial(Figure.Car, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeHouse4)
                {
                    RewardSpecial(Figure.House, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeGameShow5)
                {
                    RewardSpecial(Figure.GameShow, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeMan3)
                {
                    RewardSpecial(Figure.Man, 3);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeShip4)
                {
                    RewardSpecial(Figure.Ship, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeAirPlane4)
                {
                    RewardSpecial(Figure.Airplane, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeCamera5)
                {
                    RewardSpecial(Figure.Camera, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeMoney5)
                {
                    RewardSpecial(Figure.Money, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeRing5)
                {
                    RewardSpecial(Figure.Ring, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeGirl4)
                {
                    RewardSpecial(Figure.Girl, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeCar5)
                {
                    RewardSpecial(Figure.Car, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeHouse5)
                {
                    RewardSpecial(Figure.House, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeMan4)
                {
                    RewardSpecial(Figure.Man, 4);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeShip5)
                {
                    RewardSpecial(Figure.Ship, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeAirPlane5)
                {
                    RewardSpecial(Figure.Airplane, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeGirl5)
                {
                    RewardSpecial(Figure.Girl, 5);
                    return true;
                }
                if ((SpecialPrize)candidates[index] == SpecialPrize.PrizeMan5)
                {
                    RewardSpecial(Figure.Man, 5);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts from a mix with no Jackpot, then sets three random cells from 1–14 to Jackpot.
        /// Cell 0 is never chosen, and repeated picks leave two or three Jackpot cells.
        /// </summary>
        private void RewardJackpot()
        {
            RandomizeIcons(Figure.Jackpot);
            tabela[Random.Range(1, 15)] = Figure.Jackpot;
            tabela[Random.Range(1, 15)] = Figure.Jackpot;
            tabela[Random.Range(1, 15)] = Figure.Jackpot;
        }

        /// <summary>
        /// Puts three FreeGame symbols on one random payline using one of four patterns drawn from
        /// 14 rolls. The patterns are reels 0–2 (3 in 14), reels 1–3 (4 in 14), reels 2–4 (3 in 14)
        /// or reels 0, 2 and 4 (4 in 14).
        /// </summary>
        private void RewardFreeGame()
        {
            int line = Random.Range(0, 24);
            int pattern = Random.Range(0, 14);
            RandomizeIcons(Figure.FreeGame);
            if (pattern < 3)
            {
                tabela[Lines[line, 0]] = Figure.FreeGame;
                tabela[Lines[line, 1]] = Figure.FreeGame;
                tabela[Lines[line, 2]] = Figure.FreeGame;
            }
            else if (pattern >= 3 && pattern < 7)
            {
                tabela[Lines[line, 1]] = Figure.FreeGame;
                tabela[Lines[line, 2]] = Figure.FreeGame;
                tabela[Lines[line, 3]] = Figure.FreeGame;
            }
            else if (pattern >= 7 && pattern < 10)
            {
                tabela[Lines[line, 2]] = Figure.FreeGame;
                tabela[Lines[line, 3]] = Figure.FreeGame;
                tabela[Lines[line, 4]] = Figure.FreeGame;
            }
            else
            {
                tabela[Lines[line, 0]] = Figure.FreeGame;
                tabela[Lines[line, 2]] = Figure.FreeGame;
                tabela[Lines[line, 4]] = Figure.FreeGame;
            }
        }

        /// <summary>
        /// Counts Jackpot cells anywhere in the grid, regardless of paylines.
        /// </summary>
        private int SearchJackpot()
        {
            int count = 0;
            for (int i = 0; i < tabela.Length; i++)
            {
                if (tabela[i] == Figure.Jackpot)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Counts paylines holding at least three FreeGame cells in any positions. Lines share
        /// cells, so one layout can make several lines count.
        /// </summary>
        private int SearchFreeGame()
        {
            int count = 0;
            for (int i = 0; i < 25; i++)
            {
                int matches = 0;
                for (int j = 0; j < 5; j++)
                {
                    if (tabela[Lines[i, j]] == Figure.FreeGame)
                    {
                        matches++;
                    }
                }
                if (matches >= 3)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Removes outOfRange from the twelve values 0–11, duplicates four of the remaining eleven
        /// at random, and deals the resulting fifteen without replacement. When outOfRange is among
        /// 0–11, every other figure lands once or twice and outOfRange not at all.
        /// </summary>
        private void RandomizeIcons(Figure outOfRange)
        {
            ArrayList pool = new ArrayList();
            for (int i = 0; i < 12; i++)
            {
                pool.Add((Figure)i);
            }
            pool.Remove(outOfRange);
            ArrayList extras = new ArrayList(pool);
            while (extras.Count > 4)
            {
                int index = Random.Range(0, extras.Count);
                extras.RemoveAt(index);
            }
            pool.AddRange(extras);
            for (int j = 0; j < 15; j++)
            {
                int pick = Random.Range(0, pool.Count);
                Figure figure = (Figure)pool[pick];
                tabela[j] = figure;
                pool.RemoveAt(pick);
            }
        }

        /// <summary>
        /// Tags that carry a candidate from the list in SearchPrizeSpecial to its matching
        /// RewardSpecial call.
        /// </summary>
        private enum SpecialPrize
        {
            PrizeGirl3,
            PrizeRing4,
            PrizeCar4,
            PrizeHouse4,
            PrizeGameShow5,
            PrizeMan3,
            PrizeShip4,
            PrizeAirPlane4,
            PrizeCamera5,
            PrizeMoney5,
            PrizeRing5,
            PrizeGirl4,
            PrizeCar5,
            PrizeHouse5,
            PrizeMan4,
            PrizeShip5,
            PrizeAirPlane5,
            PrizeGirl5,
            PrizeMan5
        }
    }
}
