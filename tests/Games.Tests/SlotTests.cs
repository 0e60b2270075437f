/*
 * Drives the BELVAFEN slot scene through the engine host and checks the on-screen texts, the
 * controller's credits, the stored counters and the rows the server receives. Every test calls
 * Open first, which loads Start, writes the global credits and switches to BELVAFEN so that Game
 * can be found. Tests then press keys or invoke buttons, advance game time with Run, and read
 * results through Text, Stored and Databases. Some tests skip spinning and call
 * CalculateEarnedPrizes and CalculateGain directly on hand-built 3x5 screens to pin down the line
 * rules.
 */
using System.Linq;
using TorveRo;
using TorveRo.Gameplay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>The TorveRo slot game (scene BELVAFEN): the base spin cycle's jobs and the rules they rest on.</summary>
    public class SlotTests : EngineTest
    {
        /// <summary>
        /// The base constructor starts the server and publishes its address before any scene loads,
        /// which the cash-out and round-logging tests rely on through Server.State.
        /// </summary>
        public SlotTests() : base(withServer: true) { }

        /// <summary>
        /// Assigned only by Open, so it is null in any test that has not called Open yet.
        /// </summary>
        GameController Game;

        /// <summary>
        /// Matches by the end of the scene path, so the longer suffixes such as "Stake/Value" are
        /// needed where a bare "Value" would fit several texts; First throws when nothing matches,
        /// which fails the test.
        /// </summary>
        static string Text(string path) => Object.FindObjectsOfType<Text>().First(t => Player.SceneKit.PathOf(t).EndsWith(path)).text;
        /// <summary>
        /// A key that was never written reads as 0.
        /// </summary>
        static int Stored(string key) => PlayerPrefs.GetInt(key, 0);

        void Open(int credits)
        {
            // Start runs for a second before the credits are written, and BELVAFEN loads after
            // that, so the scene comes up with the written value.
            Host.LoadFirstScene("Start");
            Run(1);
            GlobalDatabase.Instance.Credits = credits;
            UnityEngine.SceneManagement.SceneManager.LoadScene("BELVAFEN");
            Run(1);
            // This is null if the scene has no GameController, and later uses would then fail.
            Game = Object.FindObjectOfType<GameController>();
        }

        /// <summary>
        /// Each press gets half a second of game time by default so its effect is visible before
        /// the next assertion.
        /// </summary>
        void Press(KeyCode key, float seconds = 0.5f) { Host.PressKey(key); Run(seconds); }

        [Fact]
        public void BetAndLinesSetTheStake()
        {
            // 10000 credits cover the largest stake, 1000.
            Open(10000);
            Press(KeyCode.F);                       // max bet: 40 x 25 lines
            Assert.Equal("40", Text("Bet"));
            Assert.Equal("25", Text("Lines"));
            // 40 × 25 = 1000.
            Assert.Equal("1000", Text("Stake/Value"));
            Press(KeyCode.G);                       // bet +5 wraps to 5
            Press(KeyCode.Y);                       // lines 25 -> 3
            Assert.Equal("5", Text("Bet"));
            Assert.Equal("3", Text("Lines"));
            // 5 × 3 = 15.
            Assert.Equal("15", Text("Stake/Value"));
            // The chosen bet is persisted, not just displayed.
            Assert.Equal(5, Databases.TorveRo.GetInt(TorveRo.Database.IntKey.LastBet));
        }

        [Fact]
        public void SpinsTakeTheBetAndPayTheWins()
        {
            Open(100000);
            // Spins until a win shows up, capped at 40; with the fixed seed the sequence of draws
            // is the same on every run.
            int coin = variaveis.CurrentGameCoin, paid = 0, spins = 0;
            while (paid == 0 && spins < 40)
            {
                int before = Game.Credits;
                Press(KeyCode.B, 0.2f);
                spins++;
                // The stake, Aumento × coin, is taken as soon as the spin starts and before any
                // prize is paid.
                Assert.Equal(before - Game.Aumento * coin, Game.Credits);
                EndRound();
                // Anything above the post-stake balance is the round's payout, which is 0 on a
                // losing spin.
                paid = Game.Credits - (before - Game.Aumento * coin);
                // The payout must equal what CalculateGain computes for the screen the start
                // raffler drew.
                Assert.Equal(Game.CalculateGain(Game.References.startRaffler.Current), paid);
                // If EndRound ran out its 90 steps without the round finishing, this fails.
                Assert.True(GetComponentEnabled<ConfigureState>());
            }
            Assert.True(paid > 0, "no win in 40 spins");
            // "Apostado" accumulates one stake per spin; for example, 7 spins add 7 × Aumento ×
            // coin.
            Assert.Equal(spins * Game.Aumento * coin, Databases.TorveRo.GetInt("Apostado"));
            // Only the last spin paid anything, so "Premiado" equals that one payout.
            Assert.Equal(paid, Databases.TorveRo.GetInt("Premiado"));
            // The display shows credits in coin units by integer division.
            Assert.Equal((Game.Credits / coin).ToString(), Text("Credits/Value"));
            Assert.Equal(Game.Credits, GlobalDatabase.Instance.Credits);
        }

        /// <summary>
        /// GetComponent returns null when the component is missing, and reading enabled would then
        /// throw.
        /// </summary>
        bool GetComponentEnabled<T>() where T : Behaviour => Game.GetComponent<T>().enabled;

        /// <summary>
        /// Steps up to 90 one-second runs until ConfigureState is enabled again, pressing B
        /// whenever ShowPrizesState is on so the round can move past the prize display.
        /// </summary>
        void EndRound()
        {
            for (int s = 0; s < 90 && !GetComponentEnabled<ConfigureState>(); s++)   // until the round ends
            {
                if (GetComponentEnabled<ShowPrizesState>()) Host.PressKey(KeyCode.B);    // take
                Run(1);
            }
        }

        [Fact]
        public void AutoplayRunsUntilStopped()
        {
            Open(100000);
            // V toggles autoplay on here and off again below.
            Press(KeyCode.V);
            Assert.True(Game.References.autoPlay.Activated);
            Run(30);
            int rounds = Databases.TorveRo.GetInt("Rodada");
            // Thirty seconds of autoplay must complete at least three rounds, counted in "Rodada".
            Assert.True(rounds >= 3, "rounds " + rounds);
            Press(KeyCode.V);
            Run(10);
            Assert.False(Game.References.autoPlay.Activated);
            // One more round is tolerated after stopping, since a spin may already be running when
            // V is pressed.
            Assert.True(Databases.TorveRo.GetInt("Rodada") <= rounds + 1);
        }

        [Fact]
        public void CabinetKeysCreditHelpAndMenu()
        {
            Open(0);
            Press(KeyCode.Alpha1);                  // interface mode 1: key 1 puts 100
            Assert.Equal(100, Game.Credits);
            // The inserted amount is also written to the "EvbeVia-Entrada" key.
            Assert.Equal(100, Stored("EvbeVia-Entrada"));
            Press(KeyCode.T);
            Assert.True(Game.References.helpScreen.activeSelf);
            // N and Y are held together, not tapped, and one second later the menu scene must be
            // active.
            Host.HoldKey(KeyCode.N); Host.HoldKey(KeyCode.Y);
            Run(1);
            Assert.Equal(SceneUtils.MenuSceneName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CashOutServerCreditAndPayLock()
        {
            Open(5000);
            // Clicking the same button twice first opens the cash-out screen and then confirms it.
            var cashOut = Game.References.buttons.button1.GetComponent<Button>();
            cashOut.onClick.Invoke();
            Run(0.5f);
            Assert.True(Game.References.cashOutScreen.activeSelf);
            cashOut.onClick.Invoke();
            Run(0.5f);
            Assert.Equal(0, Game.Credits);
            // The whole 5000 balance goes to Saida and credits drop to 0.
            Assert.Equal(5000, GlobalDatabase.Instance.Saida);

            Server.State.CreditosAEnviar = 3;       // the server sends 3,00
            // Until steps frames against real time so the HTTP reply can arrive; 3 from the server
            // becomes 300 credits.
            Until(() => Game.Credits == 300);
            Assert.Equal(300, Game.Credits);
            Assert.Equal(300, GlobalDatabase.Instance.Credits);

            // Paga clears the balance back to 0.
            LockCheck.instance.Paga();
            Run(0.5f);
            Assert.Equal(0, Game.Credits);
        }

        [Fact]
        public void StatsPanelShowsInsertsAndResets()
        {
            Open(0);
            // S opens the stats panel that MathStatsUI drives.
            Press(KeyCode.S);
            var stats = Object.FindObjectOfType<MathStatsUI>();
            stats.InsertCredits();
            Run(0.5f);
            // InsertCredits adds 10000, which is shown as "entrada" and also lands in the game's
            // credits.
            Assert.Equal("10000", Text("entrada"));
            Assert.Equal(10000, Game.Credits);
            // The reset puts both the shown entry and the credits back to 0.
            stats.OnResetButtonClick();
            Run(0.5f);
            Assert.Equal("0", Text("entrada"));
            Assert.Equal(0, Game.Credits);
        }

        [Fact]
        public void RoundsAreLoggedToTheServer()
        {
            Open(100000);
            // Both the stake and the balance are captured before the spin because the logged row
            // is compared against them.
            int stake = Game.Aumento * variaveis.CurrentGameCoin, before = Game.Credits;
            Press(KeyCode.B, 4);
            for (int s = 0; s < 90 && Server.State.Jogadas.Count == 0; s++)   // a bonus round makes the round longer
            {
                if (GetComponentEnabled<ShowPrizesState>()) Host.PressKey(KeyCode.B);
                Run(1);
            }
            // Exactly one row must be sent for a single round.
            var row = Assert.Single(Server.State.Jogadas);
            Assert.Equal("TV-Milionario", row["nome_do_jogo"]);
            Assert.Equal(GlobalDatabase.Instance.DeviceID, row["login"]);
            Assert.Equal(stake.ToString(), row["aposta"]);
            // The row carries the balance from before the stake was taken.
            Assert.Equal(before.ToString(), row["credito_antes_premio"]);
            Assert.Equal(Game.Credits.ToString(), row["credito_pos_premio"]);
        }

        /// <summary>
        /// Fills a 3-row by 5-column matrix in row-major order: cell i goes to row i / 5 and column
        /// i % 5, so i = 7 lands at row 1, column 2. Fewer than 15 cells throw.
        /// </summary>
        static Figure[,] Screen(params Figure[] cells)
        {
            var m = new Figure[3, 5];
            for (int i = 0; i < 15; i++) m[i / 5, i % 5] = cells[i];
            return m;
        }

        /// <summary>
        /// One-letter aliases let the screens below be laid out as readable grids.
        /// </summary>
        const Figure G = Figure.GameShow, C = Figure.Car, R = Figure.Ring, M = Figure.Money, J = Figure.Jackpot, S = Figure.Ship;

        [Fact]
        public void WinsCountOnlyOnBetLines()
        {
            Open(10000);
            Press(KeyCode.F);                       // bet 40, 25 lines
            var cars = Screen(G, R, M, S, G,
                              C, C, C, R, M,       // line 1 (middle row): 3 cars
                              M, S, G, R, S);
            // Only the middle row holds three matching cars from the left, so a single line prize
            // is expected.
            var prizes = Game.CalculateEarnedPrizes(cars);
            var line = Assert.IsType<LineEarnedPrize>(Assert.Single(prizes));
            Assert.Equal(1, line.PrizeLine.Index);
            // Here three cars pay 20 per bet unit: 20 × 40 × coin.
            Assert.Equal(20 * 40 * variaveis.CurrentGameCoin, Game.CalculateGain(cars));

            var top = Screen(C, C, C, R, M,        // lines 2 (top row) and 15 (0,0,0,1,2)
                             G, R, M, S, G,
                             M, S, G, R, S);
            Assert.Equal(2, Game.CalculateEarnedPrizes(top).Count);
            Game.PrizeLinesBetIndex = 1;            // 3 lines: 1, 2, 3
            Assert.Single(Game.CalculateEarnedPrizes(top));
            var diagonal = Screen(C, G, M, S, G,   // line 4: rows 0,1,2,1,0
                                  R, C, R, C, M,
                                  M, S, C, R, S);
            Assert.Empty(Game.CalculateEarnedPrizes(diagonal));

            // Three jackpots in different rows and reels form a single screen-wide prize, yet
            // CalculateGain counts 0 for it.
            var jackpots = Screen(J, G, M, S, G,
                                  R, M, J, C, M,
                                  M, S, G, R, J);
            Assert.IsType<ScreenEarnedPrize>(Assert.Single(Game.CalculateEarnedPrizes(jackpots)));
            Assert.Equal(0, Game.CalculateGain(jackpots));
        }

        [Fact]
        public void PayoutControlHoldsBackWins()
        {
            Open(10000);
            // The "hallo-dificul" setting is lowered to 10 before the past return is recorded.
            PlayerPrefs.SetInt("hallo-dificul", 10);
            Rtp.Apostou(100000);
            Rtp.Premiou(90000);                     // 90% returned: over the setting
            // The raffler is drawn directly 30 times, and every screen it yields must pay at most
            // twice Aumento × coin.
            var raffler = Game.References.startRaffler;
            for (int i = 0; i < 30; i++)
            {
                raffler.StartNew();
                Assert.True(Game.CalculateGain(raffler.Current) <= Game.Aumento * 2 * variaveis.CurrentGameCoin);
            }
        }

        [Fact]
        public void SpecialPrizeKeepsTheReturnWithinTheSetting()
        {
            Open(1000000);
            PlayerPrefs.SetInt("EvbeVia-Rodada", 99);           // the next round is a 100th: a prize is placed
            Rtp.Apostou(990000);                                // raw units, as the spins count
            // The database counter is set too, so both the Rtp totals and "Apostado" agree on the
            // 990000 already bet.
            Databases.TorveRo.SetInt("Apostado", 990000);
            Press(KeyCode.B, 0.2f);
            EndRound();
            // A prize must have been recorded in "Rtp-Premiado".
            Assert.True(Stored("Rtp-Premiado") > 0);
            // Paid × 100 must stay at or below bet × setting, with 40 used when the setting is
            // unset; for example, 1000000 bet with a setting of 40 allows up to 400000 paid. The
            // left side is widened to long.
            Assert.True(Stored("Rtp-Premiado") * 100L <= Stored("Rtp-Apostado") * PlayerPrefs.GetInt("hallo-dificul", 40));
        }
    }
}
