/*
 * Plays the bingo scenes end to end in the test host with its server: each test loads a scene,
 * sets credits to 1000, presses keys and advances engine time, then checks card prizes, credits,
 * PlayerPrefs counters and the rows the server stored. A round counts as finished only once
 * txtGanho is non-empty, which Jogar and Ate wait for by polling. Card-level tests skip the round:
 * they reset one card, number its cells 1..15 and feed balls to check, with about 0.4 s of engine
 * time after each ball. Every read of Server.State here takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class BingoTests : EngineTest
    {
        public BingoTests() : base(withServer: true) { }

        /// <summary>
        /// Credits are set after the scene has run for 0.2 s, so the 1000-based credit checks start
        /// from a known value.
        /// </summary>
        BingoMesa Mesa(string cena)
        {
            Host.LoadFirstScene(cena);
            Run(0.2f);
            GlobalDatabase.Instance.Credits = 1000;
            return UnityEngine.Object.FindObjectOfType<BingoMesa>();
        }

        static void Ate(Func<bool> pronto, float max = 60f)
        {
            // Advances the engine 0.5 s per pass until pronto holds or max seconds pass; with the
            // default 60 that is at most 120 passes. A timeout returns silently, so the caller's
            // next assert or int.Parse is what fails.
            for (float t = 0; t < max && !pronto(); t += 0.5f) Host.Run(0.5f, 0.1f);
        }

        /// <summary>Plays one round; declines the extra ball when offered.</summary>
        static int Jogar(BingoMesa mesa)
        {
            Host.PressKey(KeyCode.Space);
            Run(0.2f);
            // A round ends either with a gain shown or with an extra-ball offer in txtExtra, so
            // both texts are watched.
            Ate(() => mesa.txtGanho.text != "" || mesa.txtExtra.text != "");
            if (mesa.txtExtra.text != "") Host.PressKey(KeyCode.Return);
            Ate(() => mesa.txtGanho.text != "");
            // If txtGanho is still empty after the wait, int.Parse throws and the test fails here.
            return int.Parse(mesa.txtGanho.text);
        }


        /// <summary>
        /// Sorting by name makes index [0] or [1] pick the same card on every run, whatever order
        /// FindObjectsOfType returns.
        /// </summary>
        static T[] Todos<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().OrderBy(c => c.name).ToArray();

        [Fact]
        public void RoundDrawsUnderPayoutControlMarksAndPays()
        {
            var mesa = Mesa("Bahiti");
            Host.PressKey(KeyCode.UpArrow);
            Run(0.2f);
            int ganho = Jogar(mesa);
            var cartelas = Todos<CartelaBahiti>();
            Assert.Equal(4, cartelas.Length);
            // Each of the four cards must have at least one cell turned white by the round's
            // balls.
            Assert.All(cartelas, c => Assert.Contains(c.num, t => t.color == Color.white));
            // The displayed gain must be exactly the sum of what each card reports, so no prize is
            // shown that no card holds.
            Assert.Equal(cartelas.Sum(c => c.Ganho()), ganho);
            Assert.Equal(1000 - 8 + ganho, GlobalDatabase.Instance.Credits);
            // The default of -1 tells a missing key apart from a stored 0.
            Assert.Equal(0, PlayerPrefs.GetInt("Bingo-GameCount", -1));
            Assert.Equal(8, PlayerPrefs.GetInt("Bingo-TotalSpent-1v8"));
            Assert.Equal(ganho, PlayerPrefs.GetInt("Bingo-TotalGain-1v8"));
            Assert.Equal("Bad", PlayerPrefs.GetString("Bingo-LuckMode"));
            // One accumulated slot in the last 40 % of the prize queue; the others allow bingo.
            var fila = PlayerPrefs.GetString("Bingo-MaxPrizeController-PrizeStack").Split('-');
            // Both "False" and "True" must appear and nothing else.
            Assert.Equal(new[] { "False", "True" }, fila.Distinct().OrderBy(x => x));
            Assert.Equal("False", fila[0]);
        }

        [Fact]
        public void ExtraBallIsOfferedDrawnAndPaidFor()
        {
            var mesa = Mesa("Bahiti");
            for (int i = 0; i < 5 && mesa.txtExtra.text == ""; i++)
            {
                Host.PressKey(KeyCode.Space);
                Run(0.2f);
                Ate(() => mesa.txtGanho.text != "" || mesa.txtExtra.text != "");
            }
            // The price is the second space-separated word: a text of "Extra 12" gives 12.
            int preco = int.Parse(mesa.txtExtra.text.Split(' ')[1]);
            int antes = GlobalDatabase.Instance.Credits, gasto = PlayerPrefs.GetInt("Bingo-GlobalTotalSpentv8");
            string bola = mesa.txtBola.text;
            // E buys the ball: credits drop by the price, the global spent counter rises by it,
            // and a new ball replaces the shown one.
            Host.PressKey(KeyCode.E);
            Run(1f);
            Assert.Equal(antes - preco, GlobalDatabase.Instance.Credits);
            Assert.Equal(gasto + preco, PlayerPrefs.GetInt("Bingo-GlobalTotalSpentv8"));
            Assert.NotEqual(bola, mesa.txtBola.text);
        }

        [Fact]
        public void ForcedFullCardWithinTheBallLimitPaysTheCabinetsBingoJackpot()
        {
            // The menu keeps the server's bingo jackpot (acum6med 900 x 100) in the cabinet's database.
            PlayerPrefs.SetString("Country", "Brazil");
            Host.LoadFirstScene("Start");
            // The Start scene must first store the jackpot key; by the comment above, 900 x 100
            // gives the 90000 expected below.
            Assert.True(Until(() => PlayerPrefs.HasKey("hallo-Acum6")));
            UnityEngine.SceneManagement.SceneManager.LoadScene("Bahiti");
            Run(0.2f);
            GlobalDatabase.Instance.Credits = 1000;
            RaffleManager.Instance.ForcarBingo();
            int ganho = Jogar(UnityEngine.Object.FindObjectOfType<BingoMesa>());
            // Single throws unless exactly one card paid the accumulated.
            var c = Todos<CartelaBahiti>().Single(x => x.pagouAcumulado);
            Assert.Equal(90000, c.Ganho());
            // Only at least 90000, because other cards may pay in the same round.
            Assert.True(ganho >= 90000);
            // The result of this wait is not asserted; if no row arrives, the [0] below throws.
            Until(() => { lock (Server.State) return Server.State.JogadasBingo.Count > 0; });
            // The server row holds the amount with a comma decimal separator.
            lock (Server.State) Assert.Equal("90000,00", Server.State.JogadasBingo[0]["acumulado1"]);
        }

        [Theory]
        [InlineData(15, 5000, true)]
        [InlineData(16, 3000, false)]
        public void FullCardPaysTheAccumulatedOnlyUpToBallThirty(int bolasFora, int premio, bool acumulado)
        {
            Mesa("Bahiti");
            var c = Todos<CartelaBahiti>()[0];
            c.Reset();
            // Cells 0..14 get numbers 1..15, so balls 1..15 complete the card and balls from 50 on
            // never match.
            for (int i = 0; i < 15; i++) c.setNum(i, i + 1);
            c.setAposta(2);
            c.setAcumulado(5000);
            c.desativaAcumulado(true);
            // One ball every 0.4 s, as the round draws them (each ball re-checks the prizes 0.3 s later).
            foreach (int n in Enumerable.Range(50, bolasFora).Concat(Enumerable.Range(1, 15))) { c.check(n); Host.Run(0.4f, 0.1f); }
            // With bolasFora 15, balls 50..64 come first and ball 15 lands as draw 30, which pays
            // the 5000 accumulated; with 16, the card closes on draw 31 and only the 3000 fixed
            // prize at bet 2 is paid.
            Assert.Equal(premio, c.Ganho());
            Assert.Equal(acumulado, c.pagouAcumulado);
        }

        [Theory]
        [InlineData("Bahiti", typeof(CartelaBahiti))]
        [InlineData("ShowBall", typeof(CartelaSB))]
        [InlineData("Turbo90", typeof(CartelaBigBingoBS))]
        public void DoubleLineNoLongerPricesItsNearMissInTheExtraBall(string cena, Type tipo)
        {
            Mesa(cena);
            // dynamic lets one test call Reset, setNum, check and extraPrice on three card classes
            // without naming a shared type; First picks a card of exactly that type.
            dynamic c = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(m => m.GetType() == tipo);
            c.Reset();
            for (int i = 0; i < 15; i++) c.setNum(i, i + 1);
            c.setAposta(2);
            // Row 1 (cells 0, 3, 6, 9, 12), then row 3 (cells 2, 5, 8, 11, 14) one ball short of the double line.
            foreach (int n in new[] { 1, 4, 7, 10, 13, 3, 6, 9, 12 }) { c.check(n); Host.Run(0.4f, 0.1f); }
            // Nine balls close row 1 and leave row 3 one ball short, which must give the extra
            // ball a price; ball 15 then closes the double line and the price must fall to 0.
            Assert.True(c.extraPrice > 0);
            c.check(15);
            Host.Run(0.4f, 0.1f);
            Assert.Equal(0, c.extraPrice);
        }

        [Fact]
        public void HotBingoThirdLevelMultipliesALinePrize()
        {
            var rm = new HotBingoRaffleManager();
            // Four cards of fifteen numbers each with no overlap: 1..15, 16..30, 31..45 and
            // 46..60.
            var cartelas = Enumerable.Range(0, 4).Select(k => Enumerable.Range(k * 15 + 1, 15).ToList()).ToList();
            var linhas = rm.Prizes.Where(p => p.Name.StartsWith("Linha")).ToList();
            var vistos = new HashSet<int>();
            for (int g = 0; g < 100; g++)
            {
                rm.SetCards(cartelas);
                // Only the first StartNumbersAmount balls of a 40-ball draw are checked for the
                // line.
                var bolas = rm.StartRaffle(40, 4).Take(rm.StartNumbersAmount).ToList();
                // A RewardMultiplier of 50 gives mult 5; a value over 1 that is not 2, 5 or 10
                // makes the dictionary lookup on the next line throw.
                int mult = rm.RewardMultiplier / 10;
                if (mult > 1)
                {
                    vistos.Add(mult);
                    Assert.Equal(new Dictionary<int, HotBingoRaffleManager.HotPiaoPrize> { [2] = HotBingoRaffleManager.HotPiaoPrize.X2,
                        [5] = HotBingoRaffleManager.HotPiaoPrize.X5, [10] = HotBingoRaffleManager.HotPiaoPrize.X10 }[mult], rm.CurrentHotPiaoPrize);
                    // Whenever a multiplier is shown, at least one line prize must already be won
                    // on some card by those balls.
                    Assert.Contains(linhas, p => cartelas.Any(c => p.CheckVictory(c, bolas)));
                }
                // Each of the 100 games is closed before the next SetCards.
                rm.FinishGame(0);
            }
            // At least one of the 100 games must have reached a multiplier.
            Assert.NotEmpty(vistos);
        }

        [Fact]
        public void Champion2ClosedCardIsNotPlayedNorCharged()
        {
            var mesa = Mesa("Champion2");
            // Alpha2 closes the second card (index 1 by name order), which the next asserts check
            // through isOpen and its background sprite.
            Host.PressKey(KeyCode.Alpha2);
            Run(0.2f);
            var fechada = Todos<CartelaChampion2>()[1];
            Assert.False(fechada.isOpen);
            Assert.Equal(fechada.bgs[1], fechada.bgImage.sprite);
            int ganho = Jogar(mesa);
            // The round costs 3 credits with one card closed; the closed card must end with no
            // marked cell while the open first card has some.
            Assert.Equal(1000 - 3 + ganho, GlobalDatabase.Instance.Credits);
            Assert.DoesNotContain(fechada.pedras, p => p.isMarked);
            Assert.Contains(Todos<CartelaChampion2>()[0].pedras, p => p.isMarked);
        }

        [Fact]
        public void Champion2PaysXPlusPerimeterAsTheFullCard()
        {
            Mesa("Champion2");
            var c = Todos<CartelaChampion2>()[0];
            c.ResetCartela();
            // Cells get 1..25 in order, so read as a 5 x 5 grid row by row the 21 balls below are
            // the border and both diagonals; 8, 12, 14 and 18 stay unmarked.
            for (int i = 0; i < 25; i++) c.pedras[i].numero = i + 1;
            c.setBet(2, 0);
            foreach (int n in new[] { 1, 2, 3, 4, 5, 7, 9, 6, 10, 11, 13, 15, 16, 20, 17, 19, 21, 22, 23, 24, 25 }) c.Check(n);
            // At bet 2 this pattern pays 2000.
            Assert.Equal(2000, c.getFinalPrize());
        }

        [Fact]
        public void Champion2DrawsAgainstItsOwnPatterns()
        {
            var mesa = Mesa("Champion2");
            // Near misses of the card's big prizes sell the extra ball.
            for (int i = 0; i < 5 && mesa.txtExtra.text == ""; i++)
            {
                Host.PressKey(KeyCode.Space);
                Run(0.2f);
                Ate(() => mesa.txtGanho.text != "" || mesa.txtExtra.text != "");
            }
            // The loop above keeps playing until an extra ball is offered; Return then declines it
            // and the round is waited out.
            Assert.StartsWith("Extra ", mesa.txtExtra.text);
            Host.PressKey(KeyCode.Return);
            Ate(() => mesa.txtGanho.text != "");
            // The accumulated prize is the card's full card, all 25 cells.
            RaffleManager.Instance.ForcarBingo();
            // The loop runs until some round pays more than the 30000 of the accumulated card
            // alone.
            int ganho = 0, rodadas = 0;
            // Because && stops at a gain over 30000, rodadas is not incremented then and ends
            // equal to the rounds played; every round expects an accumulated card, so
            // ForcarBingo's effect has to last across rounds.
            while (ganho <= 30000 && rodadas++ < 10)                // until another card pays beside it
            {
                ganho = Jogar(mesa);
                var c = Todos<CartelaChampion2>().Single(x => x.pagouAcumulado);
                Assert.All(c.pedras, p => Assert.True(p.isMarked));
                Assert.Equal(30000, c.getFinalPrize());
                Assert.True(ganho >= 30000);
            }
            Assert.True(ganho > 30000);
            // The statistics count what the accumulated prizes paid, not the rounds' totals.
            string chave = GlobalDatabase.Instance.DeviceID + "/Champion2";
            // The statistics row for DeviceID/Champion2 must count one accumulated payment per
            // round: after 2 rounds qt_acumulado1 is "2" and valor_pago_acumulado "60000".
            Until(() => { lock (Server.State) return Server.State.EstatisticasEltenor.TryGetValue(chave, out var e) && e["qt_acumulado1"] == rodadas.ToString(); });
            lock (Server.State) Assert.Equal((30000 * rodadas).ToString(), Server.State.EstatisticasEltenor[chave]["valor_pago_acumulado"]);
        }

        [Fact]
        public void Plus3MathPaysTheLargestPatternOfEachChainAndTheBonus()
        {
            var numeros = Enumerable.Range(1, 15).ToArray();
            // Indexed by ball number, so index 0 is unused and 91 slots cover balls 1..90.
            var sorteados = new bool[91];
            // Pattern entries are 0-based cells, and cell i holds number i + 1, hence casa + 1.
            foreach (int casa in Plus3Math.Juntar(Plus3Math.L1Pattern, Plus3Math.L2Pattern)) sorteados[casa + 1] = true;
            Assert.Equal(200, Plus3Math.PagamentoDaCartela(numeros, sorteados, 30, 2));
            for (int n = 1; n <= 15; n++) sorteados[n] = true;
            // All fifteen numbers drawn: the 5000 passed in is what is paid, and the bonus flag is
            // set.
            Assert.Equal(5000, Plus3Math.Pagamento(numeros, sorteados, 30, 2, true, 5000, out bool bonus));
            Assert.True(bonus);
        }

        /// <summary>The first Big Bingo card, cleared, numbered 1..15 by cell, at the bet.</summary>
        CartelaBigBingo CartelaBig(int aposta)
        {
            Mesa("BigBingo");
            var c = Todos<CartelaBigBingo>()[0];
            c.Reset();
            for (int i = 0; i < 15; i++) c.setNum(i, i + 1);
            c.setAposta(aposta);
            return c;
        }

        [Theory]
        [InlineData(new[] { 0, 3, 6, 9, 12, 4, 8, 10 }, 10)]                // triangle: line 1 inside it is not paid
        [InlineData(new[] { 0, 3, 6, 9, 12, 1, 4, 7, 10, 13 }, 100)]        // lines 1 then 2: the pair takes over line 1
        [InlineData(new[] { 0, 1, 2, 4, 8, 10, 12, 13, 14, 7, 5, 11 }, 200)] // M, then lines 2 and 3
        public void BigBingoPaysTheLargestPatternOfEachChain(int[] casas, int premio)
        {
            var c = CartelaBig(1);
            // Casas are 0-based cells and cell i holds number i + 1.
            foreach (int casa in casas) c.check(casa + 1);
            // Ten seconds let the card's delayed prize checks finish before Ganho is read.
            Run(10f);
            Assert.Equal(premio, c.Ganho());
        }

        [Theory]
        [InlineData(14, 5000, true)]
        [InlineData(15, 3000, false)]
        public void BigBingoFullCardPaysTheAccumulatedOnlyBeforeDrawThirty(int bolasFora, int premio, bool acumulado)
        {
            var c = CartelaBig(2);
            c.setAcumulado(5000);
            c.ativaAcumulado();
            // With bolasFora 14 the card closes on draw 29 and pays the 5000 accumulated; with 15
            // it closes on draw 30 and only 3000 is paid, one draw earlier than the Bahiti card
            // above.
            foreach (int n in Enumerable.Range(50, bolasFora).Concat(Enumerable.Range(1, 15))) { c.check(n); Host.Run(0.4f, 0.1f); }
            Run(10f);
            Assert.Equal(premio, c.Ganho());
            Assert.Equal(acumulado, c.pagouAcumulado);
        }

        [Theory]
        [InlineData(new[] { 0, 3, 6, 9, 12, 2, 5, 8, 11, 14, 1 }, 13, 10)]   // perimeter
        [InlineData(new[] { 1, 2, 4, 6, 10, 12, 13, 14 }, 0, 6)]             // W
        public void BigBingoPatternWonIsMarkedDoneAndNoLongerFlashes(int[] casas, int ultima, int premio)
        {
            var c = CartelaBig(10);
            foreach (int casa in casas) c.check(casa + 1);
            Run(15f);
            // One ball short, the missing cell of that prize's miniature must be lit.
            Assert.True(c.miniPremio[premio].pedras[ultima].activeSelf);
            c.check(ultima + 1);
            Run(10f);
            // After the last ball the prize's done marker is shown and the missing cell no longer
            // lit.
            Assert.True(c.mpc.feitos[premio].activeSelf);
            Assert.False(c.miniPremio[premio].pedras[ultima].activeSelf);
        }

        [Fact]
        public void BigBingoResetForgetsTheNearMissPrices()
        {
            var c = CartelaBig(10);
            // The perimeter is complete except cell 13 (ball 14).
            foreach (int casa in new[] { 0, 3, 6, 9, 12, 2, 5, 8, 11, 14, 1 }) c.check(casa + 1);   // the perimeter one ball short
            Run(15f);
            Assert.True(c.ExtraPrice() > 0);
            c.Reset();
            // Reset must bring the near-miss price back to 0.
            Assert.Equal(0, c.ExtraPrice());
        }

        [Fact]
        public void BigBingoRoundPaysWhatItsCardsShow()
        {
            var mesa = Mesa("BigBingo");
            Host.PressKey(KeyCode.Space);
            Run(0.2f);
            // Every extra ball is bought at once, so the last ball's check is still running when the round ends.
            for (Ate(() => mesa.txtGanho.text != "" || mesa.txtExtra.text != ""); mesa.txtExtra.text != "";
                Ate(() => mesa.txtGanho.text != "" || mesa.txtExtra.text != ""))
            {
                // E buys each offered extra ball until no offer is left.
                Host.PressKey(KeyCode.E);
                Run(0.2f);
            }
            // The gain is read first; the 10 s run lets the last ball's check finish before the
            // cards are summed.
            int ganho = int.Parse(mesa.txtGanho.text);
            Run(10f);
            // The test needs a winning round, then checks the shown gain against the sum of card
            // prizes.
            Assert.True(ganho > 0);
            Assert.Equal(Todos<CartelaBigBingo>().Sum(c => c.Ganho()), ganho);
        }

        [Fact]
        public void StatisticsAreSentAfterARoundAndLoadedBack()
        {
            var mesa = Mesa("Bahiti");
            int ganho = Jogar(mesa);
            Until(() => { lock (Server.State) return Server.State.EstatisticasEltenor.Count > 0; });
            Dictionary<string, string> salvo;
            // Statistics are stored per DeviceID/scene; one round gives qt_jogada "1" and
            // total_pago equal to the gain.
            lock (Server.State) salvo = Server.State.EstatisticasEltenor[GlobalDatabase.Instance.DeviceID + "/Bahiti"];
            Assert.Equal("1", salvo["qt_jogada"]);
            Assert.Equal(ganho.ToString(), salvo["total_pago"]);
            Until(() => { lock (Server.State) return Server.State.JogadasBingo.Count > 0; });
            lock (Server.State) Assert.Equal(ganho.ToString(), Server.State.JogadasBingo[0]["ganho"]);
            // Reloading the scene makes Statistics read the values back, so the wait is on
            // qt_jogada turning positive.
            Host.LoadFirstScene("Bahiti");
            var est = UnityEngine.Object.FindObjectOfType<Statistics>();
            Until(() => est.qt_jogada > 0);
            Assert.Equal(1, est.qt_jogada);
            Assert.Equal(4, est.total_apostado);
        }

        [Fact]
        public void PrizeTablePagesAndClosesOnItsKeys()
        {
            var mesa = Mesa("Bahiti");
            bool fechou = false;
            // The flag records that the closeTabela event fired.
            mesa.tabela.closeTabela += () => fechou = true;
            Host.PressKey(KeyCode.H);
            Run(0.2f);
            // After H opens the table, T turns to the second page image.
            Host.PressKey(KeyCode.T);
            Run(0.2f);
            Assert.Equal(mesa.tabela.tabelas[1], mesa.tabela.tabela.sprite);
            Host.PressKey(KeyCode.Y);
            Run(0.2f);
            Host.PressKey(KeyCode.B);
            Run(0.2f);
            // B must both fire closeTabela and hide the table object.
            Assert.True(fechou);
            Assert.False(mesa.tabela.gameObject.activeSelf);
        }

        [Fact]
        public void AutoPlayPickerPlaysTheChosenCount()
        {
            var mesa = Mesa("Bahiti");
            Host.PressKey(KeyCode.A);
            Run(0.2f);
            Host.PressKey(KeyCode.A);
            Run(0.2f);
            Host.PressKey(KeyCode.A);
            Run(0.2f);
            // Three A presses leave the third count toggle on.
            Assert.True(mesa.autoSet.tQnt[2].isOn);
            Host.PressKey(KeyCode.Return);
            // Return starts auto play; the game counter going from its -1 default to 1 shows a
            // round was played, within up to 90 s.
            Ate(() => PlayerPrefs.GetInt("Bingo-GameCount", -1) == 1, 90f);
            Assert.Equal(1, PlayerPrefs.GetInt("Bingo-GameCount", -1));
            Assert.False(mesa.autoSet.gameObject.activeSelf);
        }

        [Fact]
        public void SuperLinhaBlinksWhileItsFlagIsOn()
        {
            Mesa("HotBingo");
            var texto = UnityEngine.Object.FindObjectOfType<SuperLinha>().flashingText.gameObject;
            try
            {
                // The flag is static, so finally clears it even on failure, keeping other tests in
                // the same process unaffected.
                varcolorHot.piscasuperlinha = true;
                Run(2f);
                var estados = new HashSet<bool>();
                // Twenty samples 0.1 s apart must see the text both shown and hidden.
                for (int i = 0; i < 20; i++) { Host.Run(0.1f, 0.05f); estados.Add(texto.activeSelf); }
                Assert.Equal(2, estados.Count);
                varcolorHot.piscasuperlinha = false;
                Run(0.5f);
                // Half a second after the flag is cleared the text must stay hidden.
                Assert.False(texto.activeSelf);
            }
            finally { varcolorHot.piscasuperlinha = false; }
        }
    }
}
