/*
 * Drives scenes from several games through the engine host and checks their helpers by what the
 * scenes show afterwards. Each test loads a scene through Load, which also advances a little time.
 * It then reaches objects by name, calls their methods or sends them messages, advances time with
 * Run or Host.Step, and asserts on counters, sprite names, colours, text and mesh positions. The
 * slot-accounting test reads the shared GlobalDatabase.Instance and SlotPlayer.Instance singletons
 * as well as the scene's own database. A test may load more than one scene in turn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Games.Tests
{
    /// <summary>The Quamenix, Jaltalor, SelnoTro and Mirelix helpers in their scenes.</summary>
    public class HelperTests : EngineTest
    {
        /// <summary>
        /// Loads the scene as the first scene and advances a tenth of a second before the lookup,
        /// so the scene's objects have run their first frame. It returns the first object of type T
        /// found, or whatever FindObjectOfType gives when there is none.
        /// </summary>
        static T Load<T>(string scene) where T : Object
        {
            Host.LoadFirstScene(scene);
            Run(0.1f);
            return Object.FindObjectOfType<T>();
        }

        static GameObject Find(string name) => GameObject.Find(name);

        /// <summary>
        /// The counters are checked in the order the calls build them: after 1000 is bet and 300
        /// paid, GetRejogo gives 30, and after the total reset 50 paid on 100 bet gives 50.
        /// </summary>
        [Fact]
        public void SlotAccounting_CountsAndResetsAndGatesPayouts()
        {
            var db = Load<Quamenix.FT_Database>("Quamenix");
            db.InsertCredits(1000, 1);
            db.IncApostado(1000);
            db.IncPremiado(300);
            Assert.Equal(1000, GlobalDatabase.Instance.Credits);
            Assert.Equal(30f, db.GetRejogo(), 3);
            Assert.Equal(0, db.getPerce(100));      // paying 100 keeps the return at the 40% set
            Assert.Equal(9999, db.getPerce(200));
            Assert.Equal(0, db.getPerce());         // below 40%: a prize is due

            // After collecting, the 1000 credits move to the paid-out totals. ResetParcial then
            // clears only the partial counters, so Entrada keeps its 1000.
            db.Cobrar();
            Assert.Equal(new[] { 0, 1000, 1000 }, new[] { GlobalDatabase.Instance.Credits, db.Saida, db.SaidaParcial });
            db.SetCreditos(500);
            db.ResetParcial();
            Assert.Equal(new[] { 1000, 0, 0 }, new[] { db.Entrada, db.EntradaParcial, db.SaidaParcial });

            // The 500 given by SetCreditos survive ResetTotal(false) and are gone after
            // ResetTotal(true).
            db.ResetTotal(false);                   // keeps the credits
            Assert.Equal(500, SlotPlayer.Instance.Coins);
            db.IncApostado(100);
            db.IncPremiado(50);
            Assert.Equal(50f, db.GetRejogo(), 3);   // the paid total was reset with the bets
            db.ResetTotal(true);
            Assert.Equal(0, SlotPlayer.Instance.Coins);
        }

        [Fact]
        public void SaleCountdown_ShowsTimeLeftThenSaleOffThenOn()
        {
            Load<DealSaleController>("Mirelix");
            var time = Find("SaleTime").GetComponent<Text>();
            var badge = Find("SaleBadge");
            var shown = new List<string>();
            // Load already advanced 0.1 s, so 120 steps of 0.07 s bring the clock to about 8.5 s.
            // That is long enough to see the countdown pass from 00:01:00 to 00:00:59.
            for (int i = 0; i < 120; i++) { Host.Step(0.07f); shown.Add(time.text); }     // frames off the whole second
            Assert.True(badge.activeSelf);
            Assert.Contains("00:01:00", shown);
            Assert.Contains("00:00:59", shown);
            Assert.All(shown.Where(s => s != ""), s => Assert.Matches(@"^00:0[01]:[0-5]\d$", s));   // never "60" seconds

            // The clock is now at about 66.5 s, past the end of the minute, so the badge is off
            // and the text rests at zero. Ten more seconds, about 76.5 s, bring the badge back.
            Run(58f);
            Assert.False(badge.activeSelf);
            Assert.Equal("00:00:00", time.text);
            Run(10f);
            Assert.True(badge.activeSelf);
        }

        [Fact]
        public void TextDeformers_BendAlongTheCurveAndSpaceLetters()
        {
            var curved = Load<Quamenix.EasyTextDeformer>("Quamenix").GetComponent<Text>().LastMesh;
            Assert.Equal(8 * 6, curved.Count);      // QUAMENIX, every letter kept
            // Each letter is 6 vertices in the mesh; the test takes vertex 4 as its bottom-left
            // corner and vertex 2 as its bottom-right.
            Vector3 BL(List<UIVertex> m, int c) => m[c * 6 + 4].position;
            Vector3 BR(List<UIVertex> m, int c) => m[c * 6 + 2].position;
            Assert.True(BL(curved, 4).y > BL(curved, 0).y + 10);   // the arch lifts the middle
            Assert.True(BR(curved, 0).y > BL(curved, 0).y + 2);    // and turns the first letter up

            var spaced = Load<Jaltalor.EasyTextDeformer>("Jaltalor").GetComponent<Text>().LastMesh;
            // The letters sit 14 apart: -54 for the first, -40 for the second, and -54 + 7 × 14 =
            // 44 for the eighth.
            Assert.Equal(new[] { -54f, -40f, 44f }, new[] { BL(spaced, 0).x, BL(spaced, 1).x, BL(spaced, 7).x });
        }

        [Fact]
        public void ReelProbes_FindSymbolsForWinRecords_AndLineButtonsPress()
        {
            Load<SelnoTro.RayCaster>("SelnoTro");
            var line = new[] { "Probe00", "Probe10", "Probe20" }.Select(p => Find(p).GetComponent<SelnoTro.RayCaster>().GetSymbol()).ToList();
            Assert.Equal(new[] { "Symbol00", "Symbol10", "Symbol20" }, line.Select(s => s.name));
            // The test expects Pay to come back as the third argument, 10, and LineBonus as the
            // last, 3.
            var win = new SelnoTro.WinData(line, 0, 10, 2, 1, null, 30, false, 3);
            Assert.Equal(new[] { 10, 3 }, new[] { win.Pay, win.LineBonus });

            var button = Find("Line1");
            button.SendMessage("SetPressed", true);
            Assert.Equal("line1-pressed", button.GetComponent<SpriteRenderer>().sprite.name);
            button.SendMessage("SetPressed", false);
            Assert.Equal("line1", button.GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void UiHelpers_ButtonsImagesTogglesAnimationsAndWinLight()
        {
            Load<Quamenix.FT_Database>("Quamenix");
            var bet = Find("BetButton").GetComponent<Button>();
            // Pressing puts the pressed sprite on the Image while the button's pressedSprite holds
            // the normal one. Release puts the normal sprite back.
            Quamenix.ButtonExtensions.SetPressed(bet);
            Assert.Equal(new[] { "bet-pressed", "bet" }, new[] { bet.GetComponent<Image>().sprite.name, bet.spriteState.pressedSprite.name });
            Quamenix.ButtonExtensions.Release(bet);
            Assert.Equal("bet", bet.GetComponent<Image>().sprite.name);

            Find("FirstButton").GetComponent<Quamenix.Inspector_Button>().FirstButton_Click();
            Assert.Equal(0.5f, Find("Icon").GetComponent<Image>().color.a);
            Find("Panel").GetComponent<Quamenix.ImageHelper>().SetColor(0.5f);
            // The 0.6 s run lets the colour change on the panel finish before the colour is read.
            Run(0.6f);
            Assert.Equal(new Color32(255, 200, 0, 255), (Color32)Find("Panel").GetComponent<Image>().color);

            var toggle = Find("SoundToggle").GetComponent<Quamenix.SimpleToggle>();
            toggle.ToggleState();
            Assert.Equal("on", toggle.tBack.sprite.name);
            Assert.True(toggle.tBase.isOn);

            int ended = 0;
            Find("WinAnimation").GetComponent<Quamenix.OnAnimationEnd>().endAnimation += () => ended++;
            Find("WinAnimation").GetComponent<Animator>().Play("win");
            // 1.1 s of play must raise endAnimation exactly once, so a second firing would fail
            // the test.
            Run(1.1f);
            Assert.Equal(1, ended);

            var light = Find("WinLight").GetComponent<SpriteRenderer>();
            // Ten samples taken 0.1 s apart must span more than 0.5 in alpha. The renderer
            // reference is kept so its alpha can still be read after its object is destroyed.
            var alphas = Enumerable.Range(0, 10).Select(_ => { Run(0.1f); return light.color.a; }).ToList();
            Assert.True(alphas.Max() - alphas.Min() > 0.5f);        // the win sector flashes
            Object.DestroyImmediate(Find("WinLight"));
            Assert.Equal(0f, light.color.a);

            // Loading the Jaltalor scene here replaces the Quamenix scene used above.
            Load<Jaltalor.msgCharger>("Jaltalor");
            Assert.Equal(5, Find("SortedText").GetComponent<SpriteRenderer>().sortingOrder);
            Run(2.5f);                                              // the next message slides in from x 10
            var msg = Find("Messages");
            Assert.Equal("msg1", msg.GetComponent<SpriteRenderer>().sprite.name);
            Assert.InRange(msg.transform.position.x, 0.01f, 9.99f);
            // The distances accumulate segment lengths: 0 at the start, 3 after the step to (3,0),
            // and 3 + 4 = 7 after the step up to (3,4).
            Assert.Equal(new[] { 0f, 3f, 7f }, new Jaltalor.MultiLine(new List<Vector3> { Vector3.zero, new Vector3(3, 0), new Vector3(3, 4) }).distances);
        }
    }
}
