/*
 * Reaches each bonus round of the TorveRo slot game by real spins. Open boots the menu, loads a
 * slot scene with large credits and payout settings, and keeps its GameController; Pool writes the
 * raffler's increment for a pool at the current lines and bet; SpinUntil spins, taking ordinary
 * line wins, until a condition holds; TakeAndPay takes the gain and checks the credits. A test
 * sets the PlayerPrefs or database keys that open a bonus, often again before each spin, then
 * reads private fields through Get to compare results with what was paid. Gains are compared in
 * coin units through Coin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveRo;
using TorveRo.Gameplay;
using TorveRo.UI.Jackpot;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using JackpotResult = TorveRo.Gameplay.Jackpot.Result;
using static Player.SceneKit;

namespace Games.Tests
{
    /// <summary>The TorveRo slot game's bonus rounds, each reached from spins of the game scene with the raffler
    /// steered only by the settings it reads (its pools, round gaps and the payout percentage).</summary>
    public class SlotBonusTests : EngineTest
    {
        GameController Game;
        int Coin => variaveis.CurrentGameCoin;

        void Open(string scene = "BELVAFEN")
        {
            Host.LoadFirstScene("Start");
            // Credits are set only after the menu has run for a second, then the payout keys are
            // written before the slot scene loads.
            Run(1);
            GlobalDatabase.Instance.Credits = 10000000;
            PlayerPrefs.SetInt("hallo-dificul", 100000);        // payout control: any prize may be paid
            PlayerPrefs.SetInt("EvbeVia-Rodada", 100);
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            Run(1);
            Game = UnityEngine.Object.FindObjectOfType<GameController>();
        }

        /// <summary>A raffler pool ("JP", "FG", "LW") of the current lines and bet.</summary>
        void Pool(string pool, float value)
        {
            // The increment key index is a base per line count plus Bet / 5: at 25 lines and bet
            // 10 it is 32 + 2 = 34, giving "EvbeVia-IncJP34". A line count outside 3, 5, 10, 15
            // and 25 makes the lookup throw.
            int slot = new Dictionary<int, int> { [3] = 0, [5] = 8, [10] = 16, [15] = 24, [25] = 32 }[Game.PrizeLinesBet] + Game.Bet / 5;
            PlayerPrefs.SetFloat("EvbeVia-Inc" + pool + slot, value);
        }

        T State<T>() where T : Behaviour => Game.GetComponent<T>();
        void Press(KeyCode key, float seconds = 0.5f) { Host.PressKey(key); Run(seconds); }

        /// <summary>Spins until the state is reached (the round gaps reopened before each spin).</summary>
        void SpinUntil(Func<bool> reached, Action beforeSpin = null)
        {
            // Up to 60 spins; beforeSpin runs before each one so keys the game changes on a spin
            // are set again.
            for (int spins = 0; spins < 60; spins++)
            {
                beforeSpin?.Invoke();
                Press(KeyCode.B, 0.3f);
                // Each spin is polled in 0.3 s steps, at most 100, until the condition holds or
                // ConfigureState returns, which marks the spin as over.
                for (int t = 0; t < 100 && !reached() && !State<ConfigureState>().enabled; t++)
                {
                    Run(0.3f);
                    // Only prizes coming from ShowPrizeLinesState are taken here, so a bonus shown
                    // through ShowPrizesState from another state is left for the test.
                    if (State<ShowPrizesState>().enabled && State<ShowPrizesState>().PreviousState is ShowPrizeLinesState && !reached())
                        Press(KeyCode.B, 0.3f);             // take an ordinary win
                }
                if (reached()) return;
                Run(1);
            }
            // Sixty spins without the state fail the test.
            throw new Exception("bonus not reached");
        }

        void TakeAndPay(int gain)
        {
            int credits = Game.Credits;
            Press(KeyCode.B, 0.3f);
            // Waits up to 50 s for the game to return to ConfigureState before the credit check.
            for (int t = 0; t < 100 && !State<ConfigureState>().enabled; t++) Run(0.5f);
            Assert.Equal(credits + gain, Game.Credits);
        }

        [Fact]
        public void DoubleUpMultipliesTheStartGain()
        {
            Open();
            PlayerPrefs.SetInt("hallo-dificul", 0);             // payout control refuses: only the first double within the stake may win
            SpinUntil(() => State<ShowPrizesState>().enabled && Game.References.buttons.button3.Interactable);
            int start = Game.Gain;
            // The first double of the start gain, in coins, must fit within Aumento.
            Assert.True(start / Coin * 2 <= Game.Aumento);
            Press(KeyCode.T);                                   // button 3: double
            Assert.True(State<DobraState>().enabled);
            int[] multipliers = { 2, 4, 8, 16, 50 };
            for (int step = 0; step < 2; step++)
            {
                Press(step == 0 ? KeyCode.N : KeyCode.Y, 0.8f);   // button 2 higher / button 4 lower
                // Each step either loses everything or pays the start times 2, then 4: a start of
                // 40 becomes 80, then 160.
                Assert.Contains(Game.Gain, new[] { 0, start * multipliers[step] });
                if (Game.Gain == 0) { Assert.True(step > 0); Run(3); Assert.True(State<ConfigureState>().enabled); return; }   // the first double is allowed (it wins with this seed)
            }
            // Two wins pay 4 times the start.
            TakeAndPay(start * 4);
        }

        [Fact]
        public void JackpotCardsPayAndTheGrandWheelSpins()
        {
            Open();
            var jackpot = State<JackpotState>();
            var raffler = Game.References.jackpotRaffler;
            var woman = (Woman)Get(jackpot, "woman");
            bool wheel = false;
            int exits = 0;
            // Up to 16 jackpot rounds, until a grand wheel card has been seen and more than two
            // rounds have ended without it.
            for (int round = 0; round < 16 && !(wheel && exits > 2); round++)
            {
                bool spun = false;
                Pool("FG", 0);
                SpinUntil(() => jackpot.enabled, () => { Pool("JP", 40 * Game.Aumento); PlayerPrefs.SetInt("EvbeVia-LastJackpot", 0); });  // the pool full for the stake
                Assert.Equal("Running", Get(Game.References.leds, "currentState").ToString());
                // The jackpot pool before the round, compared with what the round pays at its end.
                float pool = raffler.GetIncJackpot2();
                int paid = 0;
                Run(2.5f);                                      // presentation, then the cards blink in turn
                CardMilionario first = null;
                while (jackpot.enabled)
                {
                    int before = Game.Gain;
                    // The raffled card types are read before the press so a shown Exit can be
                    // matched to the focused card.
                    var board = ((JackpotResult[])Get(raffler, "current")).Select(r => r.type).ToArray();
                    Press(KeyCode.B, 0.2f);
                    var focused = (CardMilionario)Get(jackpot, "focusedCard");
                    Run(2.8f);
                    if (focused.CurrentState == CardMilionario.State.Win)
                    {
                        // A winning card adds its reward in coins to the gain and shows the reward
                        // as text.
                        Assert.Equal(before + focused.WinReward * Coin, Game.Gain);
                        Assert.Equal(focused.WinReward.ToString(), ((Text)Get(focused, "winText")).text);
                        paid += focused.WinReward;
                        Assert.Equal(paid, LogJogada.instance.bonusMilionario[0]);   // the play log's bonus: the round's cards so far
                    }
                    else if (focused.CurrentState == CardMilionario.State.Exit)   // the raffle's own Exit, or the pool spent
                        Assert.True(board[(int)Get(jackpot, "focusedCardIndex")] == JackpotResult.Type.Exit || before / Coin > pool);
                    // The round's first revealed card must win; the woman shows her win state and
                    // the spotlight's alpha takes exactly two values over nine samples.
                    if (first == null)
                    {
                        first = focused;
                        Assert.Equal(CardMilionario.State.Win, first.CurrentState);
                        Assert.Equal(Woman.State.Win, woman.CurrentState);
                        var spot = UnityEngine.Object.FindObjectOfType<SpotLights>().GetComponent<Image>();
                        var alphas = new HashSet<float>();
                        for (int t = 0; t < 9; t++) { alphas.Add(spot.color.a); Run(0.5f); }
                        Assert.Equal(2, alphas.Count);
                    }
                    if (jackpot.GrandWheel.activeSelf)
                    {
                        wheel = spun = true;
                        // The stops follow the pool (credits, in raw units here) against the gain and the tiers (raw units).
                        var stops = (List<int>)Get(jackpot, "stopPos");
                        // Budget converts the pool to raw units so it compares with the gain and
                        // tier amounts.
                        float budget = raffler.GetIncJackpot2() * Coin, gain = (int)Get(jackpot, "gain");
                        Assert.Equal(gain + (int)Get(jackpot, "grand") < budget, stops.Contains(44));
                        Assert.Equal(gain + (int)Get(jackpot, "major") < budget, stops.Contains(56));
                        Assert.Equal(gain + (int)Get(jackpot, "minor") < budget, stops.Contains(8));
                        int cards = Game.Gain;
                        Press(KeyCode.B, 40);
                        // Pressing B spins the wheel for 40 s, which must add to the card gains.
                        Assert.True(Game.Gain > cards);
                    }
                    Run(5);
                }
                if (!spun)
                {
                    exits++;
                    // Without the wheel the pool loses what the cards paid, floored at 0: a pool
                    // of 120 with 150 paid ends at 0.
                    Assert.Equal(Math.Max(0, pool - paid), raffler.GetIncJackpot2());   // the pool pays what this round's cards paid
                }
                TakeAndPay(Game.Gain);
            }
            Assert.True(wheel && exits > 2, "no grand wheel card or three Exit rounds in 16 jackpots");
        }

        [Fact]
        public void FreeGamesRunAndPayTheMultipliedGain()
        {
            Open();
            // A full free-game pool, and LastFreeGame reset before each spin, lead to free games;
            // the pool is emptied once they start.
            Pool("FG", 10000000);
            SpinUntil(() => State<FreeGameState>().enabled, () => PlayerPrefs.SetInt("EvbeVia-LastFreeGame", 0));
            Pool("FG", 0);
            Run(3);
            Press(KeyCode.B, 2);                                // repetitions
            Press(KeyCode.B, 2);                                // multiplier
            var free = Game.References.freeGameController;
            Assert.True(free.Enabled);
            var value = (FreeGameState.RepetitionsValue)Get(State<FreeGameState>(), "repetitionsValue");
            var multiplication = (FreeGameState.MultiplicationsValue)Get(State<FreeGameState>(), "multiplicationsValue");
            // The shown repetitions must equal MaxRepetitions, one of 5, 10 or 15, and the
            // multiplier image is sprite Multiplication - 1.
            Assert.Equal(free.MaxRepetitions.ToString(), value.text.text);
            Assert.Contains(free.MaxRepetitions, new[] { 5, 10, 15 });
            Assert.Same(multiplication.sprites[free.Multiplication - 1], multiplication.image.sprite);
            int credits = Game.Credits, paid = Databases.TorveRo.GetInt("Premiado");
            // Up to 200 s for every repetition to play out.
            for (int t = 0; t < 400 && !State<ConfigureState>().enabled; t++) Run(0.5f);
            Assert.False(free.Enabled);
            Assert.True(free.CurrentRepetition >= free.MaxRepetitions);
            Assert.Equal(free.CurrentRepetition.ToString(), Game.References.freeGameCurrentRepetitions.text);
            // The credits won must equal the growth of the database's Premiado total.
            Assert.Equal(Databases.TorveRo.GetInt("Premiado") - paid, Game.Credits - credits);
        }

        [Fact]
        public void LuckyWheelPaysTheStakeTimesItsResult()
        {
            Open();
            Press(KeyCode.Y);                                   // 3 lines: fewer line wins
            Pool("LW", 10000000);
            SpinUntil(() => State<PreLuckyWheelState>().enabled, () => PlayerPrefs.SetInt("EvbeVia-LastLuckyWheel", 0));
            Run(3);
            Assert.True(State<LuckyWheelState>().enabled);
            int before = Game.Gain;
            Press(KeyCode.B, 8);
            var circles = (List<Image>)Get(UnityEngine.Object.FindObjectsOfType<TorveRo.UI.LuckyWheel.Circles>(true).Single(), "normalCircles");
            // The result is read from the first circle's sprite name with "-on" removed.
            var result = (TorveRo.Gameplay.LuckyWheel.Result)Enum.Parse(typeof(TorveRo.Gameplay.LuckyWheel.Result), circles[0].sprite.name.Replace("-on", ""));
            // A Bonus result leads to the jackpot round instead of a pay.
            if (result == TorveRo.Gameplay.LuckyWheel.Result.Bonus)
            {
                Run(3);
                Assert.True(State<JackpotState>().enabled);
                return;
            }
            // The pay is Aumento times (result value + 2) in coins: a result of 1 pays three times
            // the stake.
            int gain = Game.Aumento * ((int)result + 2) * Coin;
            Assert.Equal(before + gain, Game.Gain);
            Run(3);
            Assert.True(State<ShowPrizesState>().enabled);
            Press(KeyCode.B, 0.3f);
            // The big-win popup opens only for a gain of at least 5000 coins, and is closed once
            // the game is back in ConfigureState.
            Assert.Equal(Game.Gain / Coin >= 5000, Game.References.youWin.Opened);   // the big-win popup
            for (int t = 0; t < 100 && !State<ConfigureState>().enabled; t++) Run(0.5f);
            Assert.False(Game.References.youWin.Opened);
        }

        [Fact]
        public void HalloweenJackpotsGrowPumpkinsFillTheCauldronAndTheFakeJackpotPays()
        {
            PlayerPrefs.SetInt("MajorHM", 45000);
            PlayerPrefs.SetInt("abs", 9);                        // nine pumpkins thrown so far
            PlayerPrefs.SetInt("nextJack", 1);
            Open("Halloween");
            Pool("JP", 5000);                                   // credits: covers the Major jackpot, short of the jackpot cards
            // The Major slot shows a tenth of its stored 45000.
            Assert.Equal("4500", Game.txtPrizes[2].text);
            var fake = State<FakeJackpotHM>();
            SpinUntil(() => fake.enabled);
            // Spins made MiniHM grow past 10000.
            Assert.True(PlayerPrefs.GetInt("MiniHM") > 10000);   // spins feed the jackpots
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(true), t => t.name == "Pumpkin(Clone)");
            // Pumpkin clones exist and the cauldron is still at its first level.
            Assert.Equal("cauldron-0", Game.GetComponent<ShowPrizesState>().caldLevel.img.sprite.name);
            int before = Game.Gain;
            float pool = Game.References.jackpotRaffler.GetIncJackpot2();
            Press(KeyCode.G);
            Press(KeyCode.B, 1);
            // Pressing G then B pays the whole 45000 Major to the gain.
            Assert.Equal(before + 45000, Game.Gain);            // nextJack 1 -> 2: the Major jackpot
            // The pool drops by the shown 4500, not by the 45000 paid.
            Assert.Equal(pool - 4500, Game.References.jackpotRaffler.GetIncJackpot2());   // the pool pays it in credits
            // The Major drops to 40000, shown as "4000".
            Assert.Equal(40000, Game.JackPrizes[2]);            // back to its minimum
            Assert.Equal("4000", Game.txtPrizes[2].text);
            Run(3);
            TakeAndPay(Game.Gain);
        }

        [Fact]
        public void HalloweenCauldronPaysThePick()
        {
            Open("Halloween");
            Databases.TorveRo.SetInt("Apostado", 100000000);    // return far below the setting: special prizes
            var cauldron = State<CaldeiraoHM>();
            SpinUntil(() => cauldron.enabled, () => PlayerPrefs.SetInt("EvbeVia-Rodada", 99));   // every 100th round
            Run(0.1f);
            int before = Game.Gain;
            Press(KeyCode.B, 1);
            // The pick pays 10, 20, 30, 50 or 100 times the bet, in coins: at bet 5 that is 50 to
            // 500 coins.
            Assert.Contains(Game.Gain - before, new[] { 10, 20, 30, 50, 100 }.Select(m => m * Game.Bet * Coin));
            Run(3);
            TakeAndPay(Game.Gain);
        }

        [Fact]
        public void HalloweenCauldronPicksWhenTheCountdownRunsOutAndShowsTheWin()
        {
            Open("Halloween");
            Databases.TorveRo.SetInt("Apostado", 100000000);
            var cauldron = State<CaldeiraoHM>();
            SpinUntil(() => cauldron.enabled, () => PlayerPrefs.SetInt("EvbeVia-Rodada", 99));
            int before = Game.Gain;
            Run(11);                                            // nobody presses: the countdown picks
            // With no key pressed for 11 s the countdown picks, the pay stays in the same set, and
            // the Win message's texts are shown.
            Assert.Contains(Game.Gain - before, new[] { 10, 20, 30, 50, 100 }.Select(m => m * Game.Bet * Coin));
            Assert.True(((GameObject)Get(Game.References.message, "textsRoot")).activeSelf);   // the Win message shows
        }

        [Fact]
        public void TigerBonusPaysFromTheJackpotPool()
        {
            Open("HalloweenTiger");
            Pool("JP", 20000);
            var tiger = State<BonusTigreST>();
            // vez_do_tigre is set to 1 before every spin until the tiger bonus opens.
            SpinUntil(() => tiger.enabled, () => PlayerPrefs.SetInt("vez_do_tigre", 1));         // armed by a fake jackpot
            Run(1.1f);
            int before = Game.Gain;
            Press(KeyCode.B, 1);
            int prize = Game.Gain - before;
            // The prize is 2, 5, 10, 25 or 50 times the stake, and in coins no more than the 20000
            // put in the pool.
            Assert.Contains(prize / Coin / Game.Aumento, new[] { 2, 5, 10, 25, 50 });
            Assert.True(prize / Coin <= 20000);
            Run(3);
            TakeAndPay(Game.Gain);
        }
    }
}
