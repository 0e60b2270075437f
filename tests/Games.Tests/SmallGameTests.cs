/*
 * Covers several small games and components: SlotSeven's engine, bingo card, RTP gate and bonus
 * wheel, the Copa lamp roulette, the RoletaB captions and countdown, and HotpiscaDupla blinking.
 * Load writes the Credits and Country prefs before the first scene loads, so each scene starts
 * with those values. The SlotSeven rules are checked both through the scene's texts and directly
 * on SlotSevenEngine with fixed constructor arguments and hand-built grids. The Copa tests read
 * which lamps are lit by comparing sprites against each symbol's sOn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Copa2002H;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>SlotSeven (engine, bingo card, RTP, bonus wheel), the Copa lamp roulette, the roulette captions and countdown, blinking texts.</summary>
    public class SmallGameTests : EngineTest
    {
        /// <summary>
        /// GameObject.Find returns null for an unknown name, so a missing object throws here.
        /// </summary>
        static string Txt(string name) => GameObject.Find(name).GetComponent<Text>().text;
        /// <summary>
        /// Two frames of 1/30 s after the key give the scene time to handle the press.
        /// </summary>
        static void Press(KeyCode k) { Host.PressKey(k); Host.Step(1f / 30f); Host.Step(1f / 30f); }

        void Load(string scene, int credits = 0, string country = "Brazil")
        {
            // Written before the scene loads so the game starts with this balance.
            PlayerPrefs.SetInt("Credits", credits);
            PlayerPrefs.SetString("Country", country);
            Host.LoadFirstScene(scene);
            Run(0.1f);
        }

        [Fact]
        public void SlotSeven_SpinPaysTableMarksBingoAndSimulatesRtp()
        {
            Load("SlotSeven", 100);
            Press(KeyCode.B);
            // Words 1 and 3 of the "Premio" text are the line prize and the bingo prize.
            int premio = int.Parse(Txt("Premio").Split(' ')[1]), bingo = int.Parse(Txt("Premio").Split(' ')[3]);
            // A spin costs 20 here: 100 − 20 plus both prizes.
            Assert.Equal(100 - 20 + premio + bingo, GlobalDatabase.Instance.Credits);
            Assert.Equal("Creditos " + GlobalDatabase.Instance.Credits, Txt("Creditos"));
            // The middle row is shown as five single digits separated by spaces.
            Assert.Matches(@"^\d \d \d \d \d$", Txt("Fileira2"));
            // Exactly one card number carries the "[" mark.
            Assert.Single(Txt("Cartela").Split(' ').Where(n => n.StartsWith("[")));
            Press(KeyCode.S);
            // S runs the simulation, and word 1 of "Info" is the return with its percent sign
            // stripped.
            double rtp = double.Parse(Txt("Info").Split(' ')[1].TrimEnd('%'));
            Assert.InRange(rtp, 70, 95);
        }

        static int[,] Grade(params string[] fileiras)
        {
            // Builds a grid indexed [reel, row]; subtracting '0' turns each character into its
            // digit, and string 0 is the top row, so Grade("35555", …) sets [0,0] to 3 and [1,0]
            // to 5.
            var g = new int[5, 3];
            for (int l = 0; l < 3; l++)
                for (int r = 0; r < 5; r++) g[r, l] = fileiras[l][r] - '0';
            return g;
        }

        [Fact]
        public void SlotSeven_LinesReadFromTheirSideUpToTheFirstMismatch()
        {
            var motor = new SlotSevenEngine(1);
            // The second argument multiplies the prizes (each prize below is PremioDe × 2), and
            // the third is the number of lines played.
            var r = motor.Avaliar(Grade("35555", "22267", "84848"), 2, 20);
            var meio = r.linhas.Single(l => l.linha == 0);      // middle row, read from the left
            // Middle row 2,2,2,6,7 read from the left gives three 2s; mask 0x07 sets bits 0 to 2,
            // the first three reels.
            Assert.Equal((2, 3, 0x07, SlotSevenConf.PremioDe(2, 3) * 2), (meio.icone, meio.quantidade, meio.mascaraIcone, meio.premio));
            var topo = r.linhas.Single(l => l.linha == 1);      // top row, read from the right
            // Top row 3,5,5,5,5 read from the right gives four 5s; mask 0x1E sets bits 1 to 4.
            Assert.Equal((5, 4, 0x1E, SlotSevenConf.PremioDe(5, 4) * 2), (topo.icone, topo.quantidade, topo.mascaraIcone, topo.premio));
            // Bottom row 8,4,8,4,8 has no run from either side.
            Assert.DoesNotContain(r.linhas, l => l.linha == 2);
            Assert.Equal(r.linhas.Sum(l => l.premio), r.premio);
            Assert.Equal(new[] { 0 }, motor.Avaliar(Grade("35555", "22267", "84848"), 2, 1).linhas.Select(l => l.linha));
        }

        [Fact]
        public void SlotSeven_BonusAndJackpotOnlyWithTwentyLines()
        {
            var motor = new SlotSevenEngine(1);
            // The digit 9 appears 3 + 0 + 1 = 4 times.
            var bonus = Grade("91939", "12345", "67918");
            Assert.True(motor.Avaliar(bonus, 1, 20).bonusAberto);
            Assert.False(motor.Avaliar(bonus, 1, 19).bonusAberto);
            // The icons are still counted below 20 lines; only opening the bonus depends on the
            // line count.
            Assert.Equal(4, motor.Avaliar(bonus, 1, 19).bonusIcones);
            // A middle row of five 0s wins the jackpot, but only with 20 lines.
            var sete = Grade("12345", "00000", "67812");
            Assert.True(motor.Avaliar(sete, 1, 20).ganhouAcumulado);
            Assert.False(motor.Avaliar(sete, 1, 19).ganhouAcumulado);
        }

        [Fact]
        public void SlotSeven_RtpGateRespinsRefusedPrizes()
        {
            var recusados = new List<int>();
            var motor = new SlotSevenEngine(3);
            for (int i = 0; i < 200; i++)
                Assert.Equal(0, motor.JogarComRtp(1, 20, p => { recusados.Add(p); return false; }).premio);
            Assert.NotEmpty(recusados);
            // Every refused prize is non-zero.
            Assert.DoesNotContain(0, recusados);                // a spin without prize is never asked about
            var livre = new SlotSevenEngine(9).JogarComRtp(1, 20, p => true);
            // With a gate that accepts everything, engines built with the same argument give
            // JogarComRtp and Jogar the same reels.
            Assert.Equal(new SlotSevenEngine(9).Jogar(1, 20).rolos, livre.rolos);
        }

        [Fact]
        public void SlotSeven_BingoCardDrawMarkAndPrize()
        {
            var motor = new SlotSevenEngine(5);
            int[] cartela = motor.SortearCartela();
            // The card holds 15 distinct numbers, all within 1 to 75.
            Assert.Equal(15, cartela.Distinct().Count(n => n >= 1 && n <= 75));
            List<int> bolas;
            // Mask 0x7FF0 already has cells 4 to 14 set, leaving cells 0 to 3 free; 20 balls are
            // enough to fill them all.
            int m = motor.MarcarBolas(0x7FF0, 20, out bolas);     // only the 4 free cells can be drawn
            Assert.Equal(new[] { 0, 1, 2, 3 }, bolas.OrderBy(b => b));
            Assert.True(SlotSevenEngine.CartelaCheia(m));
            // 0x3FFF sets only bits 0 to 13, so cell 14 is missing and the card is not full.
            Assert.False(SlotSevenEngine.CartelaCheia(0x3FFF));
            // first row (cells 0-4) completes now; the second row was already done before
            Assert.Equal(1 * 3, SlotSevenEngine.PremioBingoNovo(0x03EF, 0x03FF, 3));
            // A full card, 0x7FFF with all 15 bits set, pays (1+1+1+2+20) × 2 = 50.
            Assert.Equal((1 + 1 + 1 + 2 + 20) * 2, SlotSevenEngine.PremioCartela(0x7FFF, 2));
        }

        /// <summary>
        /// The RoletaCTL is looked up afresh on every access.
        /// </summary>
        static RoletaCTL Roleta => UnityEngine.Object.FindObjectOfType<RoletaCTL>();
        static bool Acesa(int i) => Roleta.simbolos[i].simbolImg.sprite == Roleta.simbolos[i].sOn;

        [Fact]
        public void Copa_SpinStopsOnALampAndKeepsItsSide()
        {
            Load("Copa2002U17");
            var insira = GameObject.Find("Insira").GetComponent<Text>();
            bool antes = insira.enabled;
            // After 0.55 s, the "Insira" text's enabled flag must have flipped.
            Run(0.55f);
            Assert.NotEqual(antes, insira.enabled);                // TextBlink
            Press(KeyCode.B);
            Assert.True(Copa.spining);
            // Twenty-five seconds are given for the spin to stop.
            Run(25);
            Assert.False(Copa.spining);
            int n = int.Parse(Txt("Resultado").Replace("Parou em Simbolo", ""));
            // The stop lamp is parsed from the caption, and the roulette value must have only bit
            // n set.
            Assert.Equal(1L << n, Roleta.roulette);
            // The side is stored as 1 or −1 for the next replay.
            Assert.Contains(PlayerPrefs.GetInt("lastSide", 0), new[] { 1, -1 });
            Assert.NotEmpty(Roleta.GetComponent<AudioSource>().History);
        }

        [Fact]
        public void Copa_ReplayRunsFromTheSideInTheLastDirection()
        {
            Load("Copa2022");
            // The stored side chooses the direction the replay runs.
            PlayerPrefs.SetInt("lastSide", -1);
            Press(KeyCode.Alpha3);                                 // side 16, downward: lamps 21..17
            Assert.Equal("Replay", Txt("Resultado"));
            Run(0.35f);
            // At 0.35 s the downward run is on lamp 20, and the upward lamp 12 is still off.
            Assert.True(Acesa(20));
            Assert.False(Acesa(12));
            Run(2);
            // Both directions end on lamp 16.
            Assert.Equal("Parou em Simbolo16", Txt("Resultado"));

            PlayerPrefs.SetInt("lastSide", 1);
            Press(KeyCode.Alpha3);                                 // upward: lamps 11..15
            Run(0.35f);
            // With side 1, lamp 12 is lit and lamp 20 is not.
            Assert.True(Acesa(12));
            Assert.False(Acesa(20));
            Run(2);
            Assert.False(Copa.spining);
        }

        [Fact]
        public void RoletaB_CaptionsInTheCabinetLanguageAndCountdown()
        {
            Load("RoletaB", 0, "England");
            // "England" selects the English captions.
            Assert.Equal(("Bet", "Paid: 0", "Make your Bet...", "1 to 18"), (Txt("capAposta"), Txt("Pago"), Txt("Mensagem"), Txt("cap1A18L")));
            var timer = UnityEngine.Object.FindObjectOfType<TimerTwister>(true);
            var beeps = UnityEngine.Object.FindObjectOfType<soundsListRol>().source.History;
            // T starts the countdown from 4.
            Press(KeyCode.T);
            Assert.Equal("num4", timer.iTimer.sprite.name);
            Run(1);
            Assert.Equal("num3", timer.iTimer.sprite.name);
            Run(4.1f);
            // After 5.1 s in total there are four beeps, the timer is hidden, timerEnd is set and
            // the message changes.
            Assert.Equal(4, beeps.Count);
            Assert.False(timer.gameObject.activeSelf);
            Assert.True(timer.timerEnd);
            Assert.Equal("Sorting!", Txt("Mensagem"));
        }

        [Fact]
        public void HotpiscaDupla_BlinksOnlyWhenFlagged()
        {
            var go = new GameObject("Dupla");
            // The component is added to a fresh object, outside any scene, and its text is
            // assigned after AddComponent.
            var pisca = go.AddComponent<HotpiscaDupla>();
            pisca.flashingText = new GameObject("Texto").AddComponent<Text>();
            try
            {
                Run(2.1f);
                // While the flag is off, the text stays yellow after 2.1 s.
                Assert.Equal(Color.yellow, pisca.flashingText.color);
                // piscadupla is static, so the finally block clears it to keep it from leaking
                // into later tests.
                varcolorHot.piscadupla = true;
                Run(0.3f);
                bool a = pisca.flashingText.gameObject.activeSelf;
                Run(0.3f);
                // Two samples 0.3 s apart must differ, so the text's active state toggles on that
                // period and it turns white.
                Assert.NotEqual(a, pisca.flashingText.gameObject.activeSelf);
                Assert.Equal(Color.white, pisca.flashingText.color);
            }
            finally { varcolorHot.piscadupla = false; }
        }

        [Fact]
        public void BonusWheel_ResultAddsCoinsToThePlayer()
        {
            Load("SlotSeven", 10);
            var logs = new List<string>();
            // The log hook collects every message so the result event can be found.
            Host.Log += (t, s) => logs.Add(s);
            var roda = UnityEngine.Object.FindObjectOfType<GarmeVio.WheelController>(true);
            // The wheel is switched on by hand instead of through a spin.
            roda.gameObject.SetActive(true);                       // as four Bonus icons on 20 lines do
            Run(0.1f);
            Press(KeyCode.W);
            // The button is locked while the wheel spins.
            Assert.False(roda.GetComponentInChildren<Button>().interactable);
            Run(4.5f);
            // The sector value goes to SlotPlayer's coins and is mirrored in the global credits.
            Assert.Equal(10 + roda.WinSector.value, SlotPlayer.Instance.Coins);
            Assert.Equal(SlotPlayer.Instance.Coins, GlobalDatabase.Instance.Credits);
            Assert.Contains("Result event", logs);
            Assert.True(roda.GetComponentInChildren<Button>().interactable);
            Run(2);
            // Two seconds after the result the wheel closes itself.
            Assert.False(roda.gameObject.activeSelf);
        }

        [Fact]
        public void BonusWheel_SecondSpinWithinTwoSecondsEndsBeforeTheWheelCloses()
        {
            Load("SlotSeven", 10);
            var roda = UnityEngine.Object.FindObjectOfType<GarmeVio.WheelController>(true);
            roda.gameObject.SetActive(true);
            Run(0.1f);
            Press(KeyCode.W);
            // W is pressed again before two seconds have passed since the first result.
            Run(5);                                                // the result, and W again within two seconds
            int primeiro = roda.WinSector.value;
            Press(KeyCode.W);
            Run(4.5f);
            // Both sector values are added to the starting 10 coins.
            Assert.Equal(10 + primeiro + roda.WinSector.value, SlotPlayer.Instance.Coins);
            Run(2);
            Assert.False(roda.gameObject.activeSelf);
            // The true argument also finds the button while the wheel is inactive, and it must be
            // unlocked after closing.
            Assert.True(roda.GetComponentInChildren<Button>(true).interactable);
        }
    }
}
