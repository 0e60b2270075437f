/*
 * Builds the cabinet's menu-side scenes in code: each method marked with Scene creates the
 * objects, components and button wiring for its scene names. The boot method makes a Core object
 * holding the database, configs, play log, system config and lock check, and hands it to Boot
 * through corePrefab. The game menu makes one poster per entry in Cartazes and sets each up
 * through Cartaz. It gives copies of the same poster list to the carousel and the category filter,
 * and adds the PIX panel through PixScenes.Add. Jogos fills the two game lists from the
 * GamesManager.GameName enum.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>The cabinet's scenes: boot ("Start"), the game menu, the kiosk screen, the blocked and exception screens.</summary>
    public static class MenuScenes
    {
        /// <summary>Boot: the core objects (made once, kept across scenes) and the boot script that opens the menu.</summary>
        [Scene("Start")]
        static void Start()
        {
            var core = Obj("Core");
            core.AddComponent<GlobalDatabase>();
            core.AddComponent<Configs>();
            core.AddComponent<LogJogada>();
            var sys = core.AddComponent<SystemConfig>();
            sys.InterfaceMode = 1;
            sys.TimePrice = 1.5f;
            var pais = new SystemConfig.CountryConfig { Country = "Brazil", KioskIcon = Blank("kiosk"), CurrencySymbol = "R$" };
            foreach (var app in new[] { "Jogos", "Internet", "Videos" })
                pais.AppConfigs.Add(new SystemConfig.AppConfig { Icon = Blank(app), Url = "app://" + app.ToLowerInvariant() });
            sys.countryConfigs.Add(pais);
            var trava = core.AddComponent<LockCheck>();
            // The lock screen is a child of Core, so it goes wherever Core goes, and LockCheck
            // holds it directly.
            trava.lockScreen = Obj("TelaTrava", core, false);
            Label("Mensagem", trava.lockScreen, "Pagamento automatico: chame o atendente");
            Host.Prefab(core);

            Set(Add<Boot>("Boot"), "corePrefab", core);
        }

        /// <summary>
        /// Poster names in carousel order. The scene each poster opens is set separately in Cartaz,
        /// so "Halloween-30" opens "Halloween" and "Copa2002" opens "Copa2002U17".
        /// </summary>
        public static readonly string[] Cartazes = { "BELVAFEN", "Halloween-30", "Bahiti", "HotBingo", "RoletaB", "Copa2002", "SlotSeven" };

        [Scene(SceneUtils.MenuSceneName)]
        static void GameMenu()
        {
            var canvas = Obj("Canvas");
            var versao = Label("versao", canvas);
            Label("creditos", canvas);
            Label("dispositivo", canvas);

            // carousel, cards and filter
            var carrossel = Obj("Carrossel", canvas);
            var levelMenu = carrossel.AddComponent<LevelMenu2D>();
            var cartazes = new List<GameObject>();
            for (int i = 0; i < Cartazes.Length; i++)
            {
                var btn = Btn(Cartazes[i], carrossel);
                // Posters sit 1161.5396 units apart on x at a fixed y of -15: poster 2 is at about
                // 2323.08.
                btn.transform.localPosition = new Vector3(1161.5396f * i, -15f, 0);
                var jogo = btn.gameObject.AddComponent<MenuLegadoJogo>();
                // The click goes to the poster's own MenuLegadoJogo, whose fields Cartaz fills
                // after the loop.
                btn.onClick.AddListener(jogo.Lancar);
                cartazes.Add(btn.gameObject);
            }
            // Cartaz must run after the loop, because it reads the MenuLegadoJogo added there, and
            // its indices follow Cartazes. The scene names SlotSeven, RoletaB and Copa2002U17
            // match scenes built in SmallGameScenes.
            Cartaz(cartazes[0], "BELVAFEN", 0, 0, 25, 10);
            Cartaz(cartazes[1], "Halloween", 0, 1, 30, 10);
            Cartaz(cartazes[2], "Bahiti", 1, -1, 1, 10);
            Cartaz(cartazes[3], "HotBingo", 1, -1, 1, 10);
            // Only the roulette poster sets usaServidorRoleta. It and the Copa poster use a credit
            // value of 100, where the others use 10.
            Cartaz(cartazes[4], "RoletaB", 2, -1, 1, 100).usaServidorRoleta = true;
            Cartaz(cartazes[5], "Copa2002U17", 2, -1, 1, 100);
            Cartaz(cartazes[6], "SlotSeven", 3, -1, 1, 10);
            // List's constructor copies, so the carousel and the filter each hold their own list
            // and can change it without touching the other.
            levelMenu.itemsList = new List<GameObject>(cartazes);

            var filtro = Add<MenuFiltroCategoria>("Filtro", canvas);
            filtro.todos = new List<GameObject>(cartazes);
            // The bingo category holds Bahiti and HotBingo, the two posters given type 1.
            filtro.bingo = new List<GameObject> { cartazes[2], cartazes[3] };
            filtro.menu = levelMenu;
            // One server index per poster, 0 to 6, in poster order.
            filtro.indicesServidor = new[] { 0, 1, 2, 3, 4, 5, 6 };
            Btn("Todos", canvas).onClick.AddListener(filtro.MostrarTodos);
            Btn("Bingo", canvas).onClick.AddListener(filtro.MostrarBingo);

            var control = Add<MenuControl>("MenuControl", canvas);
            control.gameObject.AddComponent<SwipeDetector>();
            // MenuControl and UIGameList each get their own list, with one entry per GameName
            // value named after it.
            Set(control, "games", Jogos<MenuControl.Game>((g, n) => g.name = n));
            var lista = Add<UIGameList>("UIGameList", canvas);
            Set(lista, "games", Jogos<UIGameList.Game>((g, n) => g.name = n));

            // menu script and its screens
            var menu = Obj("MenuScript", canvas).AddComponent<MenuScript>();
            menu.versaoTxt = versao;
            var cobrar = Btn("Cobrar", canvas);
            cobrar.onClick.AddListener(menu.clickPGT);
            menu.noPayButtonMode = new[] { cobrar.gameObject };
            menu.kioskButton = Btn("Kiosk", canvas).gameObject;
            // The kiosk button calls MenuControl.LoadKiosk, so MenuControl has to exist before
            // this line.
            menu.kioskButton.GetComponent<Button>().onClick.AddListener(control.LoadKiosk);
            menu.pixButton = Btn("Pix", canvas).gameObject;
            menu.pixButton.GetComponent<Button>().onClick.AddListener(menu.showPix);
            // The PIX, update and app-blocker objects all go under this same canvas.
            PixScenes.Add(canvas);
            menu.creditPriceUI = Obj("ValorCredito", canvas);
            var pgt = Obj("TelaPagamento", canvas, false);
            menu.pgtScreen = pgt;
            menu.pgtCredito = Label("pgt_Credito", pgt);
            menu.pgtDinheiro = Label("pgt_Dinheiro", pgt);
            menu.pgtValida = Label("pgt_Valida", pgt);
            menu.pgtDisp = Label("pgt_Disp", pgt);
            Btn("Pagar", pgt).onClick.AddListener(menu.Paga);
            Btn("Senha", pgt).onClick.AddListener(menu.showPass);
            menu.pgPass = Obj("pgPass", pgt, false).AddComponent<InputField>();
            Btn("ConfirmarSenha", pgt).onClick.AddListener(menu.pagamentoManual);

            // operator meters panel
            var adm = Add<AdmScreen>("AdmScreen", canvas);
            adm.uiScr = Obj("PainelAdm", adm.gameObject, false);
            // The three arrays are sized 5 to match the loop below, and each index gets one entry,
            // one exit and one balance text.
            adm.txtIn = new Text[5]; adm.txtOut = new Text[5]; adm.txtBalance = new Text[5];
            for (int i = 0; i < 5; i++)
            {
                adm.txtIn[i] = Label("Entrada" + i, adm.uiScr);
                adm.txtOut[i] = Label("Saida" + i, adm.uiScr);
                adm.txtBalance[i] = Label("Saldo" + i, adm.uiScr);
            }
            adm.txtID = Label("ID", adm.uiScr);
        }

        /// <summary>
        /// Fills the MenuLegadoJogo already on a poster. The skin goes to both skinIndex and
        /// slotName, so a skin of -1 is written to both. The component is returned so the caller
        /// can set more fields.
        /// </summary>
        static MenuLegadoJogo Cartaz(GameObject cartaz, string cena, int tipo, int skin, int linhas, int credVal)
        {
            var j = cartaz.GetComponent<MenuLegadoJogo>();
            j.cena = cena; j.tipoJogo = tipo; j.skinIndex = skin; j.slotName = skin; j.linhas = linhas; j.credVal = credVal;
            return j;
        }

        /// <summary>
        /// Makes one T per value of GamesManager.GameName, in the order Enum.GetValues returns
        /// them, and lets nome write the name into it. T needs a parameterless constructor for new
        /// T().
        /// </summary>
        static List<T> Jogos<T>(System.Action<T, GamesManager.GameName> nome) where T : new()
        {
            var l = new List<T>();
            foreach (GamesManager.GameName n in System.Enum.GetValues(typeof(GamesManager.GameName)))
            {
                var g = new T();
                nome(g, n);
                l.Add(g);
            }
            return l;
        }

        /// <summary>The kiosk front screen (new and old kiosk).</summary>
        [Scene("Kiosky")]
        [Scene(SceneUtils.MainSceneName)]
        static void Kiosk()
        {
            // The same UI is built for both kiosk scene names.
            var ui = Add<MainUI>("MainUI");
            ui.txtID = Label("ID", ui.gameObject);
            Set(ui, "kioskImage", Add<Image>("KioskIcon", ui.gameObject));
            Set(ui, "priceText", Label("Preco", ui.gameObject));
            var apps = Obj("Apps", ui.gameObject);
            // Three app buttons, as many as the apps in the boot scene's country config; MainUI
            // receives only their parent.
            for (int i = 0; i < 3; i++)
            {
                var b = Btn("App" + i, apps);
                b.gameObject.AddComponent<AppButtonUI>();
            }
            Set(ui, "appButtonsParent", apps.transform);
        }

        [Scene("Bloqueado")]
        static void Bloqueado()
        {
            // A null parent puts the message at the top of the scene, and the same holds for the
            // exception screen.
            Label("Mensagem", null, "Maquina bloqueada");
        }

        [Scene("Exception")]
        static void Excecao()
        {
            Label("Mensagem", null, "Exception");
        }
    }
}
