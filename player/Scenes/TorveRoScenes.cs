using System;
using System.Collections.Generic;
using TorveRo;
using TorveRo.Gameplay;
using TorveRo.Raffler;
using TorveRo.UI;
using TorveRo.UI.Dobra;
using TorveRo.UI.FreeGame;
using TorveRo.UI.Jackpot;
using TorveRo.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>The slot game of the TorveRo tree ("TV-Milionario"), the scene that the menu opens as
    /// BELVAFEN: databases, rafflers, the game states on the GameController, reels, buttons, texts and
    /// screens, as the scene file holds them. The bonus rounds' screens get only the parts their states
    /// read on start.</summary>
    public static class TorveRoScenes
    {
        /// <summary>The clips the game plays, by name (lengths in seconds).</summary>
        static readonly string[] Clips =
        {
            "spin-start:1", "spin-row-stop:0.2", "selectLines:0.2", "bet:0.2", "prizeLine:0.8", "greatPrize-start:1.5",
            "greatPrize-loop:2", "autoPlay-start:0.3", "autoPlay-stop:0.3", "reward:1", "cashout-loop:2",
            "youwin-woman-start:2", "youwin-man-start:2", "youwin-man-loop:2", "jackpot-start:2", "freegame-start:2",
            "freegame-background:4", "freegame-coins:2"
        };

        static readonly string[] ButtonSprites = { "Empty", "Help", "Lines", "Init", "Stop", "Take", "Double" };

        [Scene("BELVAFEN")]
        public static void Game()
        {
            if (GlobalDatabase.Instance == null)
            {
                // Started straight on this scene: the core objects that the boot scene ("Start") keeps.
                var core = Obj("Core");
                core.AddComponent<GlobalDatabase>();
                core.AddComponent<Configs>();
                core.AddComponent<SystemConfig>();
                core.AddComponent<LockCheck>();
                UnityEngine.Object.DontDestroyOnLoad(core);
            }
            Obj("LogJogada").AddComponent<LogJogada>();

            // The databases wake first: the rafflers and the states read them on Awake.
            var dbs = Obj("Databases");
            var player = Add<PlayerDatabase>("Player", dbs);
            var torveRo = Add<TorveRo.Database>("TorveRo", dbs);
            var databases = dbs.AddComponent<Databases>();
            Set(databases, "player", player);
            Set(databases, "torveRo", torveRo);

            var root = Obj("Game", null, false);
            var canvas = Obj("Canvas", root);
            var sound = Add<SoundPlayer>("SoundPlayer", root);
            var clips = new List<SoundPlayer.Clip>();
            foreach (var c in Clips)
            {
                var p = c.Split(':');
                clips.Add(new SoundPlayer.Clip { name = p[0], audioClip = AudioClip.Create(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture)) });
            }
            Set(sound, "clips", clips);

            var rafflers = Obj("Rafflers", root);
            rafflers.AddComponent<LifeCycleRaffler>();
            var r = new References
            {
                soundPlayer = sound,
                startRaffler = rafflers.AddComponent<StartRaffler>(),
                jackpotRaffler = rafflers.AddComponent<JackpotRaffler>(),
                freeGameRaffler = rafflers.AddComponent<FreeGameRaffler>(),
                dobraRaffler = rafflers.AddComponent<DobraRaffler>(),
            };
            rafflers.AddComponent<LuckyWheelRaffler>();

            // Reels: 3 lines x 5 rows, children named line and row; each holds its border and free-game TV.
            r.slotsController = Add<SlotsController>("Slots", canvas);
            for (int line = 0; line < 3; line++)
                for (int row = 0; row < 5; row++)
                {
                    var slot = Obj(line.ToString() + row, r.slotsController.gameObject);
                    slot.AddComponent<Image>();
                    Add<Image>("Border", slot);
                    Add<Image>("TV", slot).gameObject.SetActive(false);
                    slot.AddComponent<SlotMilionario>();
                }
            var figures = new List<SlotsController.FigureSprites>();
            foreach (Figure f in Enum.GetValues(typeof(Figure)))
                figures.Add(new SlotsController.FigureSprites { chosen = Blank(f.ToString()), chosenFreeGame = Blank(f + "-free"), dimmed = Blank(f + "-dimmed"), animating = new List<Sprite>(Blanks(f + "-", 4)) });
            Set(r.slotsController, "figuresSprites", figures);
            foreach (var list in new[] { "choosingSprites", "choosingFreeGameSprites", "borderSprites", "freeGameTVAnimatingSprites", "freeGameTVFadeOutSprites" })
                Set(r.slotsController, list, new List<Sprite>(Blanks(list, 4)));

            // Bet lines and their numbers around the reels.
            r.prizeLinesController = Add<PrizeLinesController>("PrizeLines", canvas);
            var lineSprites = new List<GameObject>();
            for (int i = 1; i <= 25; i++) lineSprites.Add(Add<Image>("Line" + i, r.prizeLinesController.gameObject).gameObject);
            Set(r.prizeLinesController, "lineSprites", lineSprites);
            r.prizeLineNumbersController = Add<PrizeLineNumbersController>("PrizeLineNumbers", canvas);
            for (int i = 1; i <= 25; i++)
            {
                var n = Add<Image>("Number" + i, r.prizeLineNumbersController.gameObject).gameObject.AddComponent<PrizeLineNumber>();
                foreach (var s in new[] { "on", "off", "blinking", "squared" }) Set(n, s, Blank("number" + i + "-" + s));
            }

            // Cabinet buttons 1..7; button 7 also takes the long press (autoplay).
            var buttons = Obj("Buttons", canvas);
            var refs = new ButtonReferences();
            for (int i = 1; i <= 7; i++)
            {
                var b = Btn("Button" + i, buttons).gameObject.AddComponent<GameButtonMilionario>();
                var sprites = new List<GameButtonMilionario.ButtonSprites>();
                foreach (var name in ButtonSprites)
                    sprites.Add(new GameButtonMilionario.ButtonSprites { name = name, normalSprite = Blank(name), pressedSprite = Blank(name + "-pressed"), disabledSprite = Blank(name + "-disabled") });
                Set(b, "sprites", sprites);
                typeof(ButtonReferences).GetField("button" + i).SetValue(refs, b);
            }
            refs.button7.gameObject.AddComponent<ButtonLongPress>();
            r.buttons = refs;

            // Message banner: one image per text, named after it.
            r.message = Add<Message>("Message", canvas);
            var texts = Obj("Texts", r.message.gameObject);
            foreach (var t in Enum.GetNames(typeof(Message.Text))) Add<Image>(t, texts).enabled = false;
            Set(r.message, "textsRoot", texts);
            Set(r.message, "numberText", Label("Number", r.message.gameObject));

            // LED frame: the four corners; the rest are cloned from them.
            r.leds = Add<Leds>("Leds", canvas);
            var corners = new Dictionary<string, Vector3> { ["topLeft"] = new Vector3(0, 300, 0), ["topRight"] = new Vector3(400, 300, 0), ["bottomRight"] = new Vector3(400, 0, 0), ["bottomLeft"] = new Vector3(0, 0, 0) };
            foreach (var c in corners)
            {
                var led = Add<Image>(c.Key, r.leds.gameObject).gameObject;
                led.transform.position = c.Value;
                Set(r.leds, c.Key, led);
            }

            // Values and texts.
            r.creditsValue = Value("Credits", canvas);
            r.gainValue = Value("Gain", canvas);
            r.aumentoValue = Value("Stake", canvas);
            r.betText = Label("Bet", canvas);
            r.prizeLinesBetText = Label("Lines", canvas);
            r.grand = Label("Grand", canvas);
            r.major = Label("Major", canvas);
            r.minor = Label("Minor", canvas);

            var bottom = Obj("Bottom", canvas).AddComponent<BottomElements>();
            Set(bottom, "panelAndButtons", Add<Canvas>("PanelAndButtons", bottom.gameObject));
            Set(bottom, "texts", Add<Canvas>("Texts", bottom.gameObject));
            Set(bottom, "button7", Add<Canvas>("Button7", bottom.gameObject));
            r.bottomElements = bottom;

            r.autoPlay = Add<AutoPlay>("AutoPlay", canvas);
            r.autoPlay.gameObject.AddComponent<Canvas>();
            var autoPlayAnimator = r.autoPlay.gameObject.AddComponent<Animator>();
            autoPlayAnimator.AddClip("Open", 0.5f, "AnimationEnd");
            autoPlayAnimator.DefaultState = "Open";
            Set(r.autoPlay, "soundPlayer", sound);
            r.autoPlay.gameObject.SetActive(false);

            r.youWin = Add<YouWin>("YouWin", canvas);
            Set(r.youWin, "soundPlayer", sound);
            foreach (var who in new[] { "woman", "man" })
            {
                var w = Obj(who, r.youWin.gameObject, false);
                Set(r.youWin, who, new YouWin.References { root = w, rewardText = Label("Reward", w) });
            }

            // Free game parts (the free-game state's screens belong to the bonus rounds).
            var free = Obj("FreeGame", canvas, false);
            r.freeGameRoot = free;
            r.freeGameCanvas = free.AddComponent<Canvas>();
            r.freeGameCurrentRepetitions = Label("Repetitions", free);
            r.freeGameTitleAnimator = Add<Animator>("Title", free);
            r.freeGameCoins = Add<CoinsAnimationNotifier>("Coins", canvas);
            r.freeGameCoins.gameObject.SetActive(false);
            var remote = Add<RemoteControl>("RemoteControl", canvas);
            Set(remote, "slotsController", r.slotsController);
            Set(remote, "soundPlayer", sound);
            var remoteRoot = Obj("Root", remote.gameObject, false);
            remoteRoot.AddComponent<AnimationEndNotifier>();
            Set(remote, "root", remoteRoot);
            Set(remote, "image", Add<Image>("Image", remote.gameObject));

            // Screens: cash-out (closed) and help (pages).
            var cash = Obj("CashOut", canvas, false);
            r.cashOutScreen = cash;
            var cashScreen = cash.AddComponent<CashOutScreen>();
            Set(cashScreen, "creditsText", Label("Credits", cash));
            Set(cashScreen, "valueText", Label("Value", cash));
            Set(cashScreen, "codeText", Label("Code", cash));
            Set(cashScreen, "soundPlayer", sound);
            cash.AddComponent<CashOutTVLight>();
            cash.AddComponent<Image>();
            var help = Obj("Help", canvas, false);
            for (int i = 1; i <= 3; i++) Label("Page" + i, help, "help page " + i);
            help.AddComponent<HelpScreen>();
            r.helpScreen = help;

            // The game: the controller with every state (all off; the controller turns ConfigureState on).
            var controller = root.AddComponent<GameController>();
            r.controller = controller;
            Set(controller, "references", r);
            Set(cashScreen, "controller", controller);
            var configure = State<ConfigureState>(root);
            var choosing = State<ChoosingState>(root);
            Set(choosing, "freeGameMaxRepetitions", Label("MaxRepetitions", free));
            Set(choosing, "remoteControl", remote);
            State<ShowPrizeLinesState>(root);
            State<ShowPrizesState>(root);
            State<RewardingState>(root);
            var dobra = State<DobraState>(root);
            Set(dobra, "root", Obj("Dobra", canvas, false));
            Set(dobra, "topMonitors", new List<TopMonitor>());
            Set(dobra, "bottomMonitors", new List<BottomMonitor>());
            var jackpot = State<JackpotState>(root);
            var jackpotRoot = Obj("Jackpot", canvas, false);
            Set(jackpot, "root", jackpotRoot);
            Set(jackpot, "cardsRoot", Obj("Cards", jackpotRoot));
            Set(jackpot, "woman", Add<Woman>("Woman", jackpotRoot));
            var presentation = Obj("Presentation", jackpotRoot);
            presentation.AddComponent<TorveRo.UI.Jackpot.PresentationAnimationNotifier>();
            Set(jackpot, "presentationJackpot", presentation);
            var freeGameState = State<FreeGameState>(root);
            Set(freeGameState, "openClose", Add<TorveRo.UI.FreeGame.PresentationAnimationNotifier>("Presentation", free));
            State<PreLuckyWheelState>(root);
            State<LuckyWheelState>(root);

            // Cabinet keys, the menu button, cash-out and the server's credit link, the stats panel.
            var menu = Btn("Menu", canvas).gameObject.AddComponent<MenuButton>();
            var keyboard = root.AddComponent<KeyboardInput>();
            Set(keyboard, "controller", controller);
            keyboard.menu = menu;
            var integratorObj = Obj("Integrator", root);
            integratorObj.AddComponent<ServerGame>();
            var integrator = integratorObj.AddComponent<IntegratorB>();
            Set(integrator, "gameController", controller);
            Set(integrator, "cashOutScreen", cash);
            Set(integrator, "configureState", configure);
            Set(integrator, "keyboardInput", keyboard);
            Set(configure, "integrator", integrator);

            var stats = Add<MathStatsUI>("MathStats", canvas);
            var statsRoot = Obj("Panel", stats.gameObject, false);
            Set(stats, "root", statsRoot);
            Set(stats, "controller", controller);
            foreach (var f in new[] { "entrada", "saida", "saldo", "porcentagem" }) Set(stats, f, Label(f, statsRoot));
            Btn("InsertCredits", statsRoot).onClick.AddListener(stats.InsertCredits);
            Btn("Reset", statsRoot).onClick.AddListener(stats.OnResetButtonClick);

            root.SetActive(true);
        }

        static T State<T>(GameObject root) where T : TorveRo.Gameplay.State
        {
            var s = root.AddComponent<T>();
            s.enabled = false;
            return s;
        }

        static CreditsValue Value(string name, GameObject parent)
        {
            var v = Add<CreditsValue>(name, parent);
            Set(v, "value", Label("Value", v.gameObject, "0"));
            return v;
        }
    }
}
