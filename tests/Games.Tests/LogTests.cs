/*
 * Checks the play logger LogJogada, reached through Log, against the test server. Tests call its
 * logging methods directly after Boot has loaded the menu, then wait on the server tables through
 * Db and on the pending queues logs, logsBingo and logsLuz. PlayerPrefs key slastLog holds the
 * pending count, -1 when empty, and lets the queue survive a restart. Setting FalhaJogadas in the
 * server state makes slot sends fail, which tests detect through the "diferente de JSON" line that
 * the host log handler collects in logLines.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player.SceneKit;

namespace Games.Tests
{
    /// <summary>Play logs, the pending-log queue and the history screens.</summary>
    public class LogTests : EngineTest
    {
        /// <summary>
        /// Each host log message is appended to logLines; xUnit builds a new instance per test, so
        /// the list starts empty each time.
        /// </summary>
        public LogTests() : base(withServer: true) { Host.Log += (t, s) => logLines.Add(s); }

        readonly List<string> logLines = new List<string>();
        /// <summary>
        /// Stays null until the menu has created the logger, which is why Boot waits for it.
        /// </summary>
        static LogJogada Log => LogJogada.instance;

        /// <summary>
        /// Until with a limit of 6000, shared by most waits in this class.
        /// </summary>
        static bool Until6(Func<bool> cond) => Until(cond, 6000);


        /// <summary>
        /// Runs f under Server.State's lock and returns its result, so every server read or write
        /// in these tests is taken under that lock.
        /// </summary>
        T Db<T>(Func<CabinetServer.ServerState, T> f) { lock (Server.State) return f(Server.State); }

        void Boot()
        {
            PlayerPrefs.SetString("Country", "Brazil");
            Skin.Manager.Instance.CurrentGame = Skin.GameName.BELVAFEN;   // static: a menu test may have left Halloween
            Host.LoadFirstScene("Start");
            // Boot fails the test unless the menu scene is active and the logger exists within the
            // limit.
            Assert.True(Until6(() => Host.ActiveSceneName == SceneUtils.MenuSceneName && Log != null));
        }

        /// <summary>
        /// GameObject.Find returns null for a missing name, so a missing object fails here with a
        /// null reference.
        /// </summary>
        static string Txt(string name) => GameObject.Find(name).GetComponent<Text>().text;

        [Fact]
        public void SlotRound_KeptUntilConfirmed_ResentAfterRestart()
        {
            Db(s => s.FalhaJogadas = true);
            Boot();
            var board = new int[3, 5];
            // Cell i of the 3 x 5 board holds i, so slotN in the stored row must hold N - 1.
            for (int i = 0; i < 15; i++) board[i / 5, i % 5] = i;
            // Set before the round so its value is carried in the round's row as credito_colocado.
            PlayerPrefs.SetInt("lastReceived", 500);
            Log.preBELVAFEN(new double[] { 10.5, 20, 30, 1, 2, 3, 4 }, GlobalDatabase.Instance.DeviceID, 10, 25, 1000);
            Log.slotBELVAFEN(board);
            Log.bonusMilionario[0] = 200;
            Log.setLastParmsBELVAFEN(200, 1190, "TV-Milionario", false);
            Assert.True(Until6(() => logLines.Exists(l => l.Contains("diferente de JSON"))));
            // After the failed send one log is pending and lastReceived has been reset to 0.
            Assert.Equal(1, PlayerPrefs.GetInt("slastLog"));
            Assert.Equal(0, PlayerPrefs.GetInt("lastReceived"));

            // restart: the queue comes back from PlayerPrefs and is sent at start
            Host.Reset();
            // The saved PlayerPrefs are reloaded after the reset, so the pending queue is what the
            // second Boot finds and sends.
            PlayerPrefs.Load(PrefsFile);
            RegisterAll();
            Db(s => s.FalhaJogadas = false);
            Boot();
            // The queue must be sent and emptied (slastLog -1) with no new round played.
            Assert.True(Until6(() => Db(s => s.Jogadas.Count) == 1 && PlayerPrefs.GetInt("slastLog") == -1));
            var row = Db(s => s.Jogadas[0]);
            // 10.5 reaches the server as "10,50", bonusMilionario[0] as bonus1 200, and the 500
            // set before the failure as credito_colocado.
            Assert.Equal(new[] { GlobalDatabase.Instance.DeviceID, "200", "7", "14", "10,50", "200", "-1", "1000", "1190", "500" },
                new[] { row["login"], row["ganho"], row["slot8"], row["slot15"], row["acumulado1"], row["bonus1"], row["bonus2"], row["credito_antes_premio"], row["credito_pos_premio"], row["credito_colocado"] });
        }

        [Fact]
        public void FailedSlotLog_RetriedEverySecond()
        {
            Db(s => s.FalhaJogadas = true);
            Boot();
            Log.preBELVAFEN(new double[] { 1, 2 }, GlobalDatabase.Instance.DeviceID, 10, 25, 1000);
            Log.slotBELVAFEN(new int[3, 5]);
            Log.setLastParmsBELVAFEN(0, 990, "TV-Milionario", false);
            Assert.True(Until6(() => logLines.Exists(l => l.Contains("diferente de JSON"))));
            // The server is healthy again, but nothing else is logged.
            Db(s => s.FalhaJogadas = false);
            // no new round, no restart: the retry loop sends it
            Assert.True(Until(() => Db(s => s.Jogadas.Count) == 1 && Log.logs.Count == 0, 3000));
        }

        [Fact]
        public void SlotSpin_LogsItsReels_HistoryShowsThem()
        {
            Boot();
            GlobalDatabase.Instance.Credits = 100000;
            UnityEngine.SceneManagement.SceneManager.LoadScene("BELVAFEN");
            Run(1);
            var game = UnityEngine.Object.FindObjectOfType<TorveRo.Gameplay.GameController>();
            Host.PressKey(KeyCode.B);
            // While the prizes are shown, B takes them, so the spin ends and its row is sent.
            Assert.True(Until(() =>
            {
                if (game.GetComponent<TorveRo.Gameplay.ShowPrizesState>().enabled) Host.PressKey(KeyCode.B);   // take
                return Db(s => s.Jogadas.Count) == 1;
            }, 10000));
            var reels = game.References.startRaffler.Current;
            var row = Db(s => s.Jogadas[0]);
            // Row slot1..slot15 hold the reels read row by row: slot i + 1 is reels[i / 5, i % 5].
            for (int i = 0; i < 15; i++) Assert.Equal(((int)reels[i / 5, i % 5]).ToString(), row["slot" + (i + 1)]);

            UnityEngine.SceneManagement.SceneManager.LoadScene("JogadasTigre");
            Assert.True(Until6(() => UnityEngine.Object.FindObjectsOfType<LogRow>().Length == 1));
            for (int i = 0; i < 9; i++)
                Assert.Equal("fig" + (int)reels[i / 3, i % 3], GameObject.Find("Slot" + i).GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void BingoAndLightWheelRounds_Logged()
        {
            Boot();
            // lastPay is stored before the round and comes back as credito_cobrado 300.
            PlayerPrefs.SetInt("lastPay", 300);
            Log.initBingo(1000, 20, new[] { 1, 1, 0, 0 }, new[] { 5, 12, 40 }, new[] { 1, 2 }, new[] { 3 }, new[] { 4 }, new[] { 6 }, false, "Bahiti");
            Log.addExtra(31, 7, 15);
            Log.addExtra(32, 9, 18);
            Log.sendBingoLog(50, 0, 0, 0, 50, 1234.5, 1030);
            Assert.True(Until6(() => Db(s => s.JogadasBingo.Count) == 1 && Log.logsBingo.Count == 0));
            var b = Db(s => s.JogadasBingo[0]);
            // Arrays are joined with commas, the two extras give bola_extra "2", and numero_extras
            // and valor_extra2 come from the extras' arguments; the accumulated 1234.5 comes back
            // as "1234,50".
            Assert.Equal(new[] { GlobalDatabase.Instance.DeviceID, "5,12,40", "1,2", "2", "18", "7,9", "1234,50", "300", "Bahiti" },
                new[] { b["login"], b["numero_sorteado"], b["numero_cart1"], b["bola_extra"], b["valor_extra2"], b["numero_extras"], b["acumulado1"], b["credito_cobrado"], b["nome_do_jogo"] });

            Log.initLuz(900, new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 100, 200 }, true, "Copa2002", 3);
            Log.sendLuzLog(40, new[] { -1, 5 }, 940, 7, 8);
            Assert.True(Until6(() => Db(s => s.JogadasLuz.Count) == 1 && Log.logsLuz.Count == 0));
            var l = Db(s => s.JogadasLuz[0]);
            // The bet array has 8 entries, so aposta_slot8 is its last value "8" and aposta_slot9
            // is "0"; true auto play is stored as "1".
            Assert.Equal(new[] { GlobalDatabase.Instance.DeviceID, "8", "0", "200", "3", "8", "5", "1", "940", "0" },
                new[] { l["login"], l["aposta_slot8"], l["aposta_slot9"], l["acumulado2"], l["slot1"], l["slot3"], l["bonus2"], l["joga_auto"], l["credito_pos_premio"], l["credito_cobrado"] });
        }

        [Fact]
        public void RoundPlayedWhileTheNextIsBeingSent_EachRoundSentOnce()
        {
            Boot();
            // Three rounds of each queue: the third is queued just after the first is confirmed, while the second is on its way.
            void Tres(Action<int> jogar, Func<int> naFila, Func<List<string>> salvos)
            {
                // The credit value n tags each round, so the saved rows show which rounds arrived
                // and how often.
                jogar(1); jogar(2);
                // Waiting for one pending entry means the first round was confirmed while the
                // second is still queued.
                Assert.True(Until6(() => naFila() == 1));
                jogar(3);
                Host.Step(1.1f);   // the reply to the second takes longer than the slot queue's one-second resend delay
                Assert.True(Until6(() => naFila() == 0 && salvos().Count >= 3));
                Run(2);
                // After 2 more seconds the rows must be exactly 1, 2, 3: none lost or sent twice.
                Assert.Equal(new[] { "1", "2", "3" }, salvos());
            }
            // The same check runs on the bingo, light-wheel and slot queues in turn.
            Tres(n => { Log.initBingo(n, 1, new[] { 1, 0, 0, 0 }, new[] { 5 }, new[] { 1 }, new[] { 2 }, new[] { 3 }, new[] { 4 }, false, "Bahiti"); Log.sendBingoLog(0, 0, 0, 0, 0, 0, n); },
                () => Log.logsBingo.Count, () => Db(s => s.JogadasBingo.ConvertAll(r => r["credito"])));
            Tres(n => { Log.initLuz(n, new[] { 1 }, new[] { 1 }, false, "Copa2002", 1); Log.sendLuzLog(0, new[] { -1 }, n, 0, 0); },
                () => Log.logsLuz.Count, () => Db(s => s.JogadasLuz.ConvertAll(r => r["credito"])));
            Tres(n => { Log.setSlotRaspa(new int[9], new double[0], GlobalDatabase.Instance.DeviceID, 1, 1, n); Log.setLastParms(0, n, "Raspa", false, new int[0]); },
                () => Log.logs.Count, () => Db(s => s.Jogadas.ConvertAll(r => r["credito"])));
        }

        [Fact]
        public void History_ListsPlaysNewestFirst_RowClickShowsPlay()
        {
            Boot();
            var zeros = new int[5, 3];
            var board = new int[5, 3];
            // board[c, r] = c + 2 * r gives values 0..8, so each image shows a different figure.
            for (int c = 0; c < 5; c++) for (int r = 0; r < 3; r++) board[c, r] = c + 2 * r;
            Log.setSlot(zeros, new double[] { 1, 2 }, GlobalDatabase.Instance.DeviceID, 10, 25, 1000);
            Log.setLastParms(0, 990, "TV-Milionario", false, new[] { -1, -1, -1, -1 });
            Assert.True(Until6(() => Db(s => s.Jogadas.Count) == 1));
            Log.setSlot(board, new double[] { 1, 2 }, GlobalDatabase.Instance.DeviceID, 10, 25, 990);
            Log.setLastParms(150, 1130, "TV-Milionario", false, new[] { 30, -1, -1, -1 });
            Assert.True(Until6(() => Db(s => s.Jogadas.Count) == 2));

            UnityEngine.SceneManagement.SceneManager.LoadScene("JogadasTigre");
            Assert.True(Until6(() => UnityEngine.Object.FindObjectsOfType<LogRow>().Length == 2));
            // The newest play fills the detail panel: credit 990, gain 150, bonus 30 from the
            // first bonus entry, bet 10 and 25 lines.
            Assert.Equal(new[] { "990", "150", "30", "10", "25" }, new[] { Txt("Credito"), Txt("Ganho"), Txt("Bonus"), Txt("Aposta"), Txt("Linhas") });
            Assert.Equal("fig3", GameObject.Find("Slot4").GetComponent<Image>().sprite.name);
            Assert.Equal("fig6", GameObject.Find("Slot8").GetComponent<Image>().sprite.name);
            var rows = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<LogRow>(), r => r);
            var newest = Array.Find(rows, r => r.index == 0);
            var oldest = Array.Find(rows, r => r.index == 1);
            // Index 0 is the newest play, labelled "2"; the selected row is red, the others blue.
            Assert.Equal("2", newest.listItem[0].text);
            Assert.Equal(Color.red, newest.bg.color);

            oldest.GetComponent<Button>().onClick.Invoke();
            // Clicking the older row shows its credit 1000 and gain 0, its all-zero board as fig0,
            // and moves the red highlight to it.
            Assert.Equal(new[] { "1000", "0" }, new[] { Txt("Credito"), Txt("Ganho") });
            Assert.Equal(Color.white, GameObject.Find("CapBonus").GetComponent<Text>().color);
            Assert.Equal("fig0", GameObject.Find("Slot4").GetComponent<Image>().sprite.name);
            Assert.Equal(Color.red, oldest.bg.color);
            Assert.Equal(Color.blue, newest.bg.color);
        }

        [Fact]
        public void PendingOver999_LoadsExceptionScene()
        {
            Db(s => s.FalhaJogadas = true);
            Boot();
            // 999 entries are queued by hand while sends fail, so the next round makes the pending
            // count 1000.
            for (int i = 0; i < 999; i++) Log.logs.Add(Configs.Instance.Server.address + "insere_matematica.php?login=x&n=" + i);
            Log.setSlotRaspa(new int[9], new double[0], GlobalDatabase.Instance.DeviceID, 1, 1, 100);
            Log.setLastParms(0, 99, "Raspa", false, new int[0]);
            Assert.True(Until6(() => Host.ActiveSceneName == "Exception"));
            // Reaching 1000 pending loads the Exception scene, and the count is saved as 1000.
            Assert.Equal(1000, PlayerPrefs.GetInt("slastLog"));
        }

        [Fact]
        public void TooLongLog_414_DroppedAndQueueGoesOn()
        {
            Boot();
            // A 1000-cell board makes the request too long; by the test's name the server rejects
            // it with 414.
            Log.setSlotRaspa(new int[1000], new double[0], GlobalDatabase.Instance.DeviceID, 1, 1, 100);
            Log.setLastParms(0, 99, "Raspa", false, new int[0]);
            Log.setSlotRaspa(new int[9], new double[0], GlobalDatabase.Instance.DeviceID, 1, 1, 99);
            Log.setLastParms(0, 98, "Raspa", false, new int[0]);
            Assert.True(Until6(() => Log.logs.Count == 0));
            // The rejected entry is dropped with this log line and the queue goes on to the next
            // round.
            Assert.Contains("log invalido removido", logLines);
            NameValueCollection row = Db(s => s.Jogadas.Count == 1 ? s.Jogadas[0] : null);
            Assert.Equal("99", row["credito"]);
            // Only the second round, credit 99, is stored and the queue ends empty (-1).
            Assert.Equal(-1, PlayerPrefs.GetInt("slastLog"));
        }
    }
}
