/*
 * Drives the cabinet from boot into the game menu against a running test server and checks what
 * the menu shows and does: credits and jackpots on screen, keyboard and remote credit, cash-out by
 * ticket or password, the heartbeat and its blocking rules, the parameter sync, the meters panel,
 * the game carousel and its filters, and the kiosk screen. Each test first seeds PlayerPrefs and
 * the server's state, then calls Boot, which waits until the menu has settled. Server settings
 * that must arrive with the first sync are therefore made before Boot. The tests read and write
 * the server state only while holding a lock on that object. Key presses and clicks step or invoke
 * just enough that the result can be asserted right after them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>Boot, game menu, credits, cash-out, heartbeat, parameters, meters panel, carousel, kiosk.</summary>
    public class MenuTests : EngineTest
    {
        /// <summary>
        /// Asks the base test for a running cabinet server, whose state the helpers below reach
        /// through base.Server.
        /// </summary>
        public MenuTests() : base(withServer: true) { }


        /// <summary>
        /// GameObject.Find returns null for a missing or inactive object, so reading a label that
        /// is hidden throws instead of returning an empty string.
        /// </summary>
        static string Txt(string name) => GameObject.Find(name).GetComponent<Text>().text;
        static MenuScript Menu => UnityEngine.Object.FindObjectOfType<MenuScript>();
        /// <summary>
        /// Steps two frames after the press, so the handlers that react to the key have run before
        /// the caller asserts.
        /// </summary>
        static void Press(KeyCode k) { Host.PressKey(k); Host.Step(1f / 30f); Host.Step(1f / 30f); }
        /// <summary>
        /// Invokes the onClick listeners directly, with no pointer event, so the click happens even
        /// when the button is covered or not interactable.
        /// </summary>
        static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        /// <summary>
        /// base.Server is needed because this helper's own name hides the inherited member; the
        /// change runs while the state's lock is held.
        /// </summary>
        void Server(Action<CabinetServer.ServerState> a) { lock (base.Server.State) a(base.Server.State); }

        /// <summary>Boots, reaches the menu after the parameter sync and the first heartbeat.</summary>
        void Boot(int credits = 0)
        {
            // Credits are kept in hundredths of the currency: 1234 is shown as 12,34.
            PlayerPrefs.SetInt("Credits", credits);
            PlayerPrefs.SetString("Country", "Brazil");
            // The assertion fails the test if the menu never reaches this state within Until's
            // limit; waiting for the carousel to stop keeps the item indexes that later tests read
            // stable.
            Host.LoadFirstScene("Start");
            // menu open, parameters synced, first heartbeat and the enabled-games filter applied
            Assert.True(Until(() => Host.ActiveSceneName == "GameMenu" && SystemConfig.Instance.pixChecked && Heartbeats() > 0
                && Player.SceneKit.Get(UnityEngine.Object.FindObjectOfType<MenuFiltroCategoria>(), "ultimoFiltro") != null && !LevelMenu2D.I.isMoving));
        }

        /// <summary>
        /// Reads the heartbeat count under the same lock that the server state's writers use.
        /// </summary>
        int Heartbeats() { lock (base.Server.State) return base.Server.State.Heartbeats; }

        [Fact]
        public void Boot_ShowsCreditsDeviceVersionAndJackpots()
        {
            Boot(1234);
            Assert.Contains("12,34", Txt("creditos"));
            Assert.Equal("ID: " + SystemInfo.deviceUniqueIdentifier, Txt("dispositivo"));
            Assert.StartsWith("v ", Txt("versao"));
            Assert.Equal(150, Menu.acumMin);          // acum1med from the server's parameters
        }

        [Fact]
        public void KeyboardCredit_ByInterfaceMode()
        {
            Boot();
            Press(KeyCode.Alpha3);                    // mode 1: 500
            Press(KeyCode.X);                         // every mode: 50
            SystemConfig.Instance.InterfaceMode = 2;
            Press(KeyCode.Keypad7);                   // mode 2: 20000
            SystemConfig.Instance.InterfaceMode = 0;
            Press(KeyCode.P);                         // mode 0: 100
            // The amounts add up on both the credit and the entry meters: 500 + 50 + 20000 + 100 =
            // 20650, shown as 206,50.
            Assert.Equal(20650, GlobalDatabase.Instance.Credits);
            Assert.Equal(20650, GlobalDatabase.Instance.Entrada);
            Assert.Contains("206,50", Txt("creditos"));
        }

        [Fact]
        public void KeyboardCredit_RefusedWhenServerForbids()
        {
            // This is set before Boot so that the first parameter sync already carries the
            // refusal.
            Server(s => s.Parametros["creditoteclado"] = "0");
            Boot();
            Press(KeyCode.Alpha1);
            Assert.Equal(0, GlobalDatabase.Instance.Credits);
        }

        [Fact]
        public void CashOut_TicketThenPay()
        {
            Boot(1000);
            // Three clicks in a row, with no frame stepped between them, are expected to open the
            // ticket screen.
            for (int i = 0; i < 3; i++) Click("Cobrar");
            Assert.True(GameObject.Find("TelaPagamento") != null);
            Assert.Equal("Créditos: 1000", Txt("pgt_Credito"));
            Assert.Contains("10,00", Txt("pgt_Dinheiro"));
            Assert.StartsWith("Validação: ", Txt("pgt_Valida"));
            Assert.Equal("Dispositivo: " + SystemInfo.deviceUniqueIdentifier, Txt("pgt_Disp"));
            // R confirms the payment: all 1000 credits move to the Saida meter, lastPay records
            // the amount and the screen closes.
            Press(KeyCode.R);
            Assert.Equal(0, GlobalDatabase.Instance.Credits);
            Assert.Equal(1000, GlobalDatabase.Instance.Saida);
            Assert.Equal(1000, PlayerPrefs.GetInt("lastPay"));
            Assert.Null(GameObject.Find("TelaPagamento"));
        }

        [Fact]
        public void CashOut_PasswordPath()
        {
            Boot(700);
            Press(KeyCode.R);
            for (int i = 0; i < 3; i++) Click("Senha");
            var pass = GameObject.Find("pgPass").GetComponent<InputField>();
            pass.text = "0000";
            // The first password is refused and leaves the 700 credits; the second one pays them
            // all out.
            Click("ConfirmarSenha");
            Assert.Equal(700, GlobalDatabase.Instance.Credits);
            pass.text = "1234";
            Click("ConfirmarSenha");
            Assert.Equal(0, GlobalDatabase.Instance.Credits);
        }

        [Fact]
        public void Heartbeat_RemoteCreditAndRemoteCashOut()
        {
            Boot();
            // The server sends whole currency units: 5 becomes 500 credits, shown as 5,00, on a
            // later heartbeat.
            Server(s => s.CreditosAEnviar = 5);
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 500));
            Assert.Contains("5,00", Txt("creditos"));
            Server(s => s.CobrarRemoto = true);
            Assert.True(Until(() => GameObject.Find("TelaPagamento") != null));
            // A first remote cash-out only opens the payment screen; a second one, sent while the
            // screen is open, pays, so credits drop to 0 and Saida records the 500.
            Server(s => s.CobrarRemoto = true);
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 0));
            Assert.Equal(500, GlobalDatabase.Instance.Saida);
        }

        [Fact]
        public void Heartbeat_PayLockHoldsGamesUntilPaid()
        {
            Boot(800);
            // Both values arrive with a heartbeat; sPgt turns on the pay lock, uPass keeps the
            // release code and the lock screen appears.
            Server(s => { s.PagamentoAutomatico = 500; s.CodigoLiberacao = "77"; });
            Assert.True(Until(() => LockCheck.instance.sPgt));
            Assert.Equal("77", LockCheck.instance.uPass);
            Assert.True(GameObject.Find("TelaTrava") != null);
            // Clicking a game while the lock is on leaves the cabinet in the menu.
            Click("BELVAFEN");
            Assert.Equal("GameMenu", Host.ActiveSceneName);
            Press(KeyCode.R);                         // releases by paying
            Assert.False(LockCheck.instance.sPgt);
            Assert.Equal(0, GlobalDatabase.Instance.Credits);
            Assert.Equal(800, GlobalDatabase.Instance.Saida);
            Assert.Contains("0,00", Txt("creditos"));
        }

        [Fact]
        public void PayLock_EngagesWhenCreditsReachLimit()
        {
            // The limit is set before Boot so that it arrives with the sync; 500 at boot plus 500
            // by key reaches 1000.
            Server(s => s.PagamentoAutomatico = 1000);
            Boot(500);
            Press(KeyCode.Alpha3);                    // +5.00 by key: at the limit
            Assert.True(LockCheck.instance.sPgt);
            Click("BELVAFEN");
            Assert.Equal("GameMenu", Host.ActiveSceneName);
            Press(KeyCode.R);
            Assert.False(LockCheck.instance.sPgt);
            Server(s => s.CreditosAEnviar = 10);      // remote credit reaches it too
            // After the payment credits are 0, so the 1000 credits from the server alone reach the
            // limit again.
            Assert.True(Until(() => LockCheck.instance.sPgt));
        }

        [Fact]
        public void Heartbeat_ServerOffBlocks()
        {
            Boot();
            Server(s => s.ServidorLigado = false);
            Assert.True(Until(() => Host.ActiveSceneName == "Bloqueado"));
        }

        [Fact]
        public void Heartbeat_GoesOnAfterAnErrorPage()
        {
            Boot();
            string endereco = Configs.Instance.Server.Address;
            Configs.Instance.Server.Address = endereco + "fora.php?";   // the server answers 404 with a page that is not JSON
            // While the address is wrong, no heartbeat reaches the counted endpoint for six
            // seconds.
            int batidas = Heartbeats();
            Run(6);
            Assert.Equal(batidas, Heartbeats());
            // Once the address is restored the loop has to recover by itself; remote credit must
            // then arrive within the longer limit of 10000.
            Configs.Instance.Server.Address = endereco;
            Server(s => s.CreditosAEnviar = 5);
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 500, 10000));
        }

        [Fact]
        public void Heartbeat_FortySecondsWithoutAnswerBlocks()
        {
            Boot();
            // With the server stopped heartbeats go unanswered, and the block may come only after
            // more than 40 s of game time.
            base.Server.Stop();
            Assert.True(Until(() => Host.ActiveSceneName == "Bloqueado"));
            Assert.True(Time.time > 40);
        }

        [Fact]
        public void Parameters_StoredInDatabaseAndPrefs()
        {
            // Everything is set before Boot so that the sync stores it; dificuldade and
            // centavosbingo end up in prefs under the game's hallo- keys.
            Server(s => { s.Parametros["dificuldade"] = "75"; s.Parametros["centavosbingo"] = "25"; s.RoletaMulti = true; s.Destrava = 3; });
            Boot();
            Assert.Equal(75, PlayerPrefs.GetInt("hallo-dificul"));
            Assert.Equal(25, PlayerPrefs.GetInt("hallo-centavos_bingo"));
            Assert.Equal(150000, PlayerPrefs.GetInt("GrandHM"));     // acum10med 1500 x 100
            Assert.Equal(1, PlayerPrefs.GetInt("lastversion"));
            Assert.Equal(3, PlayerPrefs.GetInt("hallo-destrava"));
            Assert.True(GlobalDatabase.Instance.RoletaMulti);
        }

        [Fact]
        public void JackpotLock_RepeatsUntilOk()
        {
            // With hallo-destrava at -1 and the server refusing, the request is sent at least
            // three times and the value stays -1; once the server accepts, the value becomes 0.
            PlayerPrefs.SetInt("hallo-destrava", -1);
            Server(s => s.AceitaTrava = false);
            Boot();
            Assert.True(Until(() => { lock (base.Server.State) return base.Server.State.PedidosTrava >= 3; }));
            Assert.Equal(-1, PlayerPrefs.GetInt("hallo-destrava"));
            Server(s => s.AceitaTrava = true);
            Assert.True(Until(() => PlayerPrefs.GetInt("hallo-destrava") == 0));
        }

        [Fact]
        public void MetersPanel_FilledAndRefreshedOnCredit()
        {
            Boot();
            Press(KeyCode.Alpha4);                    // mode 1: 1000 credit
            // L toggles the meters panel: this press opens it and the later one closes it.
            Press(KeyCode.L);
            Assert.True(GameObject.Find("PainelAdm") != null);
            Assert.Contains("10,00", Txt("Entrada0"));
            Assert.Equal("ID: " + SystemInfo.deviceUniqueIdentifier, Txt("ID"));
            // Credit added while the panel is open refreshes it: 10,00 plus 1,00 shows as 11,00.
            Press(KeyCode.Alpha1);
            Assert.Contains("11,00", Txt("Entrada1"));
            Press(KeyCode.L);
            Assert.Null(GameObject.Find("PainelAdm"));
        }

        [Fact]
        public void Carousel_KeysSwipesFilterAndLaunch()
        {
            // Registers a scene named Halloween so that launching the game has a scene to switch
            // to.
            Host.RegisterScene("Halloween", null);
            Boot();
            var menu = LevelMenu2D.I;
            // Each move animates, so the test waits for isMoving to clear before it reads
            // CurrentItem.
            Press(KeyCode.N);
            Assert.True(Until(() => !menu.isMoving));
            Assert.Equal(1, menu.CurrentItem);
            // The button is held at x 600 and released at x 300 a frame later; this leftward drag
            // advances the carousel by one more item.
            Host.SetMousePosition(new Vector3(600, 300, 0)); Host.HoldKey(KeyCode.Mouse0); Host.Step(0.03f);
            Host.SetMousePosition(new Vector3(300, 300, 0)); Host.ReleaseKey(KeyCode.Mouse0); Host.Step(0.03f);
            Assert.True(Until(() => !menu.isMoving));
            Assert.Equal(2, menu.CurrentItem);
            Click("Bingo");
            Assert.Equal(new[] { "Bahiti", "HotBingo" }, menu.itemsList.ConvertAll(g => g.name).ToArray());
            Click("Todos");
            Assert.True(Until(() => !menu.isMoving));
            Press(KeyCode.N);
            Assert.True(Until(() => !menu.isMoving));
            Press(KeyCode.B);                          // launches the centred card: Halloween, 30 lines
            Assert.True(Until(() => Host.ActiveSceneName == "Halloween"));
            Assert.Equal(30, Skin.Manager.Instance.GameLines);
            Assert.Equal(Skin.GameName.Halloween, Skin.Manager.Instance.CurrentGame);
            Assert.Equal(10, variaveis.CurrentGameCoin);
        }

        [Fact]
        public void Filter_ServerDisabledGameHidden()
        {
            // Seven entries, of which only the first has 0 as its second value; with that game
            // off, 6 remain and BELVAFEN is not among them.
            Server(s => { for (int i = 0; i < 7; i++) s.JogosHabilitados.Add(new[] { 1, i == 0 ? 0 : 1 }); });
            Boot();
            Assert.True(Until(() => LevelMenu2D.I.itemsList.Count == 6));
            Assert.False(LevelMenu2D.I.itemsList.Exists(g => g.name == "BELVAFEN"));
        }

        [Fact]
        public void LaunchByName_WithLineSuffix()
        {
            Host.RegisterScene("Halloween", null);
            Boot();
            // Centres item 1 first; the -30 suffix on the name launches the game with 30 lines.
            LevelMenu2D.I.gotoItem(1);
            Assert.True(Until(() => !LevelMenu2D.I.isMoving));
            UnityEngine.Object.FindObjectOfType<UIGameList>().GameClicked("Halloween-30");
            Assert.True(Until(() => Host.ActiveSceneName == "Halloween"));
            Assert.Equal(30, Skin.Manager.Instance.GameLines);
        }

        [Fact]
        public void Kiosk_ShowsScreenAndReportsZeros()
        {
            // With SendZeros set, opening the kiosk zeroes the entry meter even after the key
            // credit, reports a reading whose entrada is 0 to the server, and then clears the
            // flag.
            PlayerPrefs.SetInt("SendZeros", 1);
            Boot(300);
            Press(KeyCode.Alpha1);
            Click("Kiosk");
            Assert.True(Until(() => Host.ActiveSceneName == "Kiosky"));
            Assert.Equal("ID: " + SystemInfo.deviceUniqueIdentifier, Txt("ID"));
            Assert.True(Until(() => PlayerPrefs.GetInt("SendZeros") == 0));
            // Commas are turned into dots so the check does not depend on the decimal separator of
            // the label.
            Assert.Equal("R$1.50", Txt("Preco").Replace(",", "."));
            Assert.Equal(0, GlobalDatabase.Instance.Entrada);
            lock (base.Server.State) Assert.Equal("0", base.Server.State.Leituras[0]["entrada"]);
        }
    }
}
