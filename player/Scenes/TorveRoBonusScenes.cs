/*
 * Wires the bonus rounds into the game scene that TorveRoScenes.Game builds. It appends the bonus
 * sound clips and the Greater/Smaller button sprites, then fills the double-up, jackpot, free-game
 * and lucky-wheel states' fields by name through SceneKit's Get and Set, creating child objects,
 * labels and blank sprites for each. Build runs while the game root is still inactive, so every
 * field is filled before those components wake. The two Halloween scene entries set the static
 * flags around a call to Game, and Build reads them to decide whether the Halloween parts are
 * added and whether the tiger or the cauldron bonus is used.
 */
using System;
using System.Collections.Generic;
using TorveRo;
using TorveRo.Gameplay;
using TorveRo.Raffler;
using TorveRo.UI;
using TorveRo.UI.Dobra;
using TorveRo.UI.FreeGame;
using TorveRo.UI.Jackpot;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;
using LuckyWheelResult = TorveRo.Gameplay.LuckyWheel.Result;

namespace Player
{
    /// <summary>The bonus rounds' parts of the TorveRo game scene (double-up monitors, jackpot cards and grand
    /// wheel, free-game selection, coins and remote control, lucky wheel), and the Halloween variants: "Halloween"
    /// (isHallo: jackpot tiers, pumpkins, cauldron, fake jackpot) and "HalloweenTiger" (isHallo and isTiger: the
    /// tiger bonus instead of the cauldron). TorveRoScenes.Game calls Build before it wakes the game.</summary>
    public static class TorveRoBonusScenes
    {
        /// <summary>
        /// Each entry is "name:seconds"; Build splits it at the colon, so "dobra-change:0.2"
        /// becomes a clip named "dobra-change" 0.2 seconds long.
        /// </summary>
        static readonly string[] Clips =
        {
            "dobra-loop1:2", "dobra-loop2:2", "dobra-loop3:2", "dobra-loop4:2", "dobra-loop5:2", "dobra-change:0.2",
            "dobra-open:0.3", "dobra-win:0.5", "dobra-lose:0.5", "dobra-max:1", "jackpot-background:4", "jackpot-select-card:0.1",
            "jackpot-open-card:0.5", "jackpot-restart:0.5", "jackpot-finish:1", "freegame-selection-loop:2", "freegame-selection:0.1",
            "freegame-select-beep:0.2", "freegame-remote-control-enter:0.5", "freegame-remote-control-press:0.2",
            "luckywheel-start:1", "luckywheel-spin:1", "luckywheel-win:1", "init-cald:1", "nice1:1", "joga-abobora:0.5"
        };

        /// <summary>
        /// Set only for the duration of a Variant call; Build reads them, and any other call of
        /// Game sees both false.
        /// </summary>
        static bool halloween, tiger;

        [Scene("Halloween")]
        static void Halloween() => Variant(true, false);

        [Scene("HalloweenTiger")]
        static void HalloweenTiger() => Variant(true, true);

        /// <summary>
        /// Both Halloween scenes pass hallo as true; only isTiger differs, which picks the tiger
        /// bonus over the cauldron in HalloweenParts.
        /// </summary>
        static void Variant(bool hallo, bool isTiger)
        {
            halloween = hallo;
            tiger = isTiger;
            // The finally clears the flags even if Game throws, so a later plain BELVAFEN build
            // never picks up Halloween parts.
            try { TorveRoScenes.Game(); }
            finally { halloween = tiger = false; }
        }

        /// <summary>
        /// Called by Game near its end, with the root still inactive. Here Game's sound clip list
        /// and button sprite lists are extended rather than replaced, and the bonus states' empty
        /// fields are then filled, Halloween last.
        /// </summary>
        public static void Build(GameObject root, GameObject canvas, References r)
        {
            // This is the same list Game set on the sound player, so the bonus clips join the base
            // clips in one list.
            var clips = (List<SoundPlayer.Clip>)Get(r.soundPlayer, "clips");
            foreach (var c in Clips)
            {
                var p = c.Split(':');
                // InvariantCulture keeps "0.2" parsing as 0.2 on systems whose locale uses a
                // decimal comma.
                clips.Add(new SoundPlayer.Clip { name = p[0], audioClip = AudioClip.Create(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture)) });
            }
            // Only buttons 2 and 4 get Greater and Smaller, added after the seven sprite sets Game
            // gave every button.
            foreach (var b in new[] { r.buttons.button2, r.buttons.button4 })
            {
                var sprites = (List<GameButtonMilionario.ButtonSprites>)Get(b, "sprites");
                foreach (var name in new[] { "Greater", "Smaller" })
                    sprites.Add(new GameButtonMilionario.ButtonSprites { name = name, normalSprite = Blank(name), pressedSprite = Blank(name + "-pressed"), disabledSprite = Blank(name + "-disabled") });
            }

            Dobra(root.GetComponent<DobraState>());
            Jackpot(root.GetComponent<JackpotState>());
            FreeGame(root, r);
            LuckyWheel(root, canvas);
            if (halloween) HalloweenParts(root, canvas, r);
        }

        /// <summary>An animator whose entry state (played when it wakes) ends with these animation events.</summary>
        static Animator Anim(GameObject go, string state, float length, params string[] events)
        {
            var a = go.AddComponent<Animator>();
            a.AddClip(state, length, events);
            a.DefaultState = state;
            return a;
        }

        static void Dobra(DobraState dobra)
        {
            var dobraRoot = (GameObject)Get(dobra, "root");
            // The suit names drive both the card backs (one per suit) and the face card names.
            var suits = Enum.GetNames(typeof(TorveRo.Gameplay.Dobra.SuitMilionario));
            var backs = new List<Sprite>(); var numbers = new List<Sprite>(); var faces = new List<Sprite>();
            foreach (var s in suits) backs.Add(Blank(s));
            foreach (var color in new[] { "Black", "Red" })
                for (int n = 1; n <= 10; n++) numbers.Add(Blank((n == 1 ? "A" : n.ToString()) + "-" + color));
            // Three faces per suit, e.g. J, Q and K each joined with every suit name.
            foreach (var f in new[] { "J", "Q", "K" }) foreach (var s in suits) faces.Add(Blank(f + "-" + s));

            // Each call makes a new card, but every card shares the same backs, numbers and faces
            // lists.
            TorveRo.UI.Dobra.CardMilionario Card(GameObject parent)
            {
                var card = Add<TorveRo.UI.Dobra.CardMilionario>("Card", parent);
                Set(card, "a10", new TorveRo.UI.Dobra.CardMilionario.A10 { backgroundImage = Add<Image>("A10", card.gameObject), backgroundSprites = backs, numberSprites = numbers });
                Set(card, "jqk", new TorveRo.UI.Dobra.CardMilionario.JQK { backgroundImage = Add<Image>("JQK", card.gameObject), backgroundSprites = faces });
                return card;
            }

            var tops = new List<TopMonitor>();
            var bottoms = new List<BottomMonitor>();
            // Five top and five bottom monitors, numbered 0 to 4 in their names and kept in that
            // order in the lists.
            for (int i = 0; i < 5; i++)
            {
                var top = Add<TopMonitor>("Top" + i, dobraRoot);
                top.gameObject.AddComponent<CanvasGroup>();
                Set(top, "backgroundCard", Card(top.gameObject));
                // The result view starts hidden; it holds a second card and the win or lose mark
                // image.
                var result = Obj("Result", top.gameObject, false);
                Set(top, "resultRoot", result);
                Set(top, "resultCard", Card(result));
                Set(top, "resultImage", Add<Image>("Mark", result));
                Set(top, "resultWinSprite", Blank("dobra-win"));
                Set(top, "resultLoseSprite", Blank("dobra-lose"));
                tops.Add(top);

                var bottom = Add<BottomMonitor>("Bottom" + i, dobraRoot);
                var empty = Add<EmptyMonitor>("Empty", bottom.gameObject);
                // The empty monitor's 0.5 s "Open" clip raises RaiseOnOpenAnimationEnd when it
                // ends.
                empty.gameObject.AddComponent<Animator>().AddClip("Open", 0.5f, "RaiseOnOpenAnimationEnd");
                Set(bottom, "emptyMonitor", empty);
                Set(bottom, "border", Obj("Border", bottom.gameObject));
                var open = Obj("Result", bottom.gameObject, false);
                Set(bottom, "resultMonitor", open);
                Set(bottom, "resultCard", Card(open));
                // Clicking a bottom monitor calls its RaiseOnClick.
                bottom.gameObject.AddComponent<Button>().onClick.AddListener(bottom.RaiseOnClick);
                bottoms.Add(bottom);
            }
            // These lists replace the empty ones Game set on the state.
            Set(dobra, "topMonitors", tops);
            Set(dobra, "bottomMonitors", bottoms);
        }

        static void Jackpot(JackpotState jackpot)
        {
            // The jackpot screen is awake in the scene (the state finds its cards on Awake); its views stay closed
            // until the state opens them.
            var root = (GameObject)Get(jackpot, "root");
            root.SetActive(true);
            var presentation = (GameObject)Get(jackpot, "presentationJackpot");
            presentation.SetActive(false);
            // The presentation starts hidden; its 1.5 s clip raises RaiseCurtainClose, then
            // RaiseAnimationEnd.
            Anim(presentation, "Presentation", 1.5f, "RaiseCurtainClose", "RaiseAnimationEnd");
            var game = Obj("Game", root, false);
            var common = Obj("Common", root, false);
            Set(jackpot, "gameRoot", game);
            Set(jackpot, "commonRoot", common);
            Set(jackpot, "shadow", Add<Image>("Shadow", root));
            ((Image)Get(jackpot, "shadow")).gameObject.SetActive(false);
            var gain = Add<CreditsValue>("Gain", common);
            Set(gain, "value", Label("Value", gain.gameObject, "0"));
            Set(jackpot, "gainValue", gain);
            Set(jackpot, "grandText", Label("Grand", common));
            Set(jackpot, "majorText", Label("Major", common));
            Set(jackpot, "minorText", Label("Minor", common));
            Set(jackpot, "disabledButtonImage", Obj("InitDisabled", common));
            Set(jackpot, "restartImage", Obj("Restart", common, false));
            Add<Image>("SpotLight", game).gameObject.AddComponent<SpotLights>();

            // Game created the woman under the jackpot root; she is moved under the game view,
            // keeping her local position (SetParent with false).
            var woman = (Woman)Get(jackpot, "woman");
            woman.transform.SetParent(game.transform, false);
            // One child per Woman.State name, each with an end notifier and a 2 s clip raising
            // RaiseAnimationEnd.
            foreach (var s in Enum.GetNames(typeof(Woman.State)))
            {
                var state = Obj(s, woman.gameObject);
                state.AddComponent<AnimationEndNotifier>();
                Anim(state, s, 2f, "RaiseAnimationEnd");
            }

            var cardsRoot = (GameObject)Get(jackpot, "cardsRoot");
            // Sixteen cards, named Card0 to Card15.
            for (int i = 0; i < 16; i++)
            {
                var card = Add<TorveRo.UI.Jackpot.CardMilionario>("Card" + i, cardsRoot);
                Set(card, "backgroundAnimator", card.gameObject.AddComponent<Animator>());
                // Each part starts hidden and goes into the card field whose name is the part's
                // with a lower-case first letter, so "WinBackgroundOn" fills "winBackgroundOn".
                // Notifying parts also get an end notifier and a 0.5 s clip of their own name.
                GameObject Part(string name, GameObject parent, bool notifies)
                {
                    var o = Obj(name, parent, false);
                    if (notifies) { o.AddComponent<AnimationEndNotifier>(); Anim(o, name, 0.5f, "RaiseAnimationEnd"); }
                    Set(card, char.ToLower(name[0]) + name.Substring(1), o);
                    return o;
                }
                Part("Focused", card.gameObject, false);
                Part("Selected", card.gameObject, true);
                var win = Part("Win", card.gameObject, false);
                Part("Restart", card.gameObject, true);
                Part("GrandWheel", card.gameObject, true);
                Part("Exit", card.gameObject, true);
                // These three are children of the Win part, so they are hidden and shown with it.
                Part("WinAnimation", win, true);
                Part("WinBackgroundOn", win, false);
                Part("WinBackgroundOff", win, false);
                Set(card, "winText", Label("WinText", win));
            }

            // The grand wheel, its presentation and the host's poses (beside the cards' view, which the wheel hides).
            var wheel = Obj("GrandWheel", root, false);
            // The wheel fields are set directly, not through Set.
            jackpot.GrandWheel = wheel;
            jackpot.GW = wheel.AddComponent<GrandWheelAnim>();
            jackpot.GW.position = Add<Image>("Position", wheel);
            // Sixty blank sprites for the wheel's positions, shown through the single Position
            // image.
            jackpot.GW.positions = Blanks("gw-", 60);
            jackpot.PresentationGW = Obj("PresentationGW", root, false);
            // The field names are used exactly as written, starting with a capital letter; each
            // object starts hidden.
            foreach (var man in new[] { "ManStart", "ManIdle", "ManHappy", "ManEnd", "ManVictory" })
                Set(jackpot, man, Obj(man, root, false));
        }

        static void FreeGame(GameObject root, References r)
        {
            var state = root.GetComponent<FreeGameState>();
            // Game created this notifier under the free-game root; it is read back here from the
            // state.
            var openClose = (TorveRo.UI.FreeGame.PresentationAnimationNotifier)Get(state, "openClose");
            // Open is 1.5 s and raises three events in turn; Close is 1 s and raises only
            // RaiseAnimationEnd.
            Anim(openClose.gameObject, "Open", 1.5f, "RaiseChangeBackground", "RaiseStartReveal", "RaiseAnimationEnd").AddClip("Close", 1f, "RaiseAnimationEnd");

            // Builds one selection under the free-game root. The number of markers and results
            // comes from results.Capacity, so new List(3) yields 3 of each. The markers sit at x =
            // 0, 50, 100 and so on. The results start hidden.
            T Selection<T>(string name, List<GameObject> results) where T : FreeGameState.Selection, new()
            {
                var o = Obj(name, r.freeGameRoot);
                var s = new T { backgroundCanvas = Add<Canvas>("Background", o), marker = (RectTransform)Obj("Marker", o, false).transform, markerPositionsRoot = Obj("Positions", o).transform, markerPositions = new List<Vector3>() };
                for (int i = 0; i < results.Capacity; i++)
                {
                    Obj("Position" + i, s.markerPositionsRoot.gameObject).transform.position = new Vector3(i * 50, 0, 0);
                    results.Add(Obj("Result" + i, o, false));
                }
                return s;
            }
            var repObjs = new List<GameObject>(3);
            var reps = Selection<FreeGameState.RepetitionSelection>("Repetitions", repObjs);
            reps.results = new List<FreeGameState.RepetitionSelection.RepetitionResult>();
            // The first three values in Enum.GetValues order are paired with the three result
            // objects in index order.
            var repValues = (TorveRo.Gameplay.FreeGame.Repetition[])Enum.GetValues(typeof(TorveRo.Gameplay.FreeGame.Repetition));
            for (int i = 0; i < 3; i++) reps.results.Add(new FreeGameState.RepetitionSelection.RepetitionResult { gameObject = repObjs[i], repetition = repValues[i] });
            var mulObjs = new List<GameObject>(5);
            var muls = Selection<FreeGameState.MultiplicationSelection>("Multiplications", mulObjs);
            muls.results = new List<FreeGameState.MultiplicationSelection.MultiplicationResult>();
            // The multiplications are cast from 1 to 5, one per result object.
            for (int i = 0; i < 5; i++) muls.results.Add(new FreeGameState.MultiplicationSelection.MultiplicationResult { gameObject = mulObjs[i], multiplication = (TorveRo.Gameplay.FreeGame.Multiplication)(i + 1) });
            Set(state, "repetitions", reps);
            Set(state, "multiplications", muls);
            Set(state, "repetitionsValue", new FreeGameState.RepetitionsValue { interrogations = Obj("RepetitionsUnknown", r.freeGameRoot), text = Label("RepetitionsValue", r.freeGameRoot) });
            Set(state, "multiplicationsValue", new FreeGameState.MultiplicationsValue { interrogations = Obj("MultiplicationUnknown", r.freeGameRoot), image = Add<Image>("MultiplicationValue", r.freeGameRoot), sprites = Blanks("x", 5) });

            // Game created the coins hidden; this 1.5 s clip raises RaiseHideBackground, then
            // RaiseAnimationEnd.
            Anim(r.freeGameCoins.gameObject, "Coins", 1.5f, "RaiseHideBackground", "RaiseAnimationEnd");
            // This reads back the remote control that Game stored on ChoosingState.
            var remote = (RemoteControl)Get(root.GetComponent<ChoosingState>(), "remoteControl");
            Anim((GameObject)Get(remote, "root"), "Enter", 0.5f, "RaiseAnimationEnd");
            var orientations = new List<RemoteControl.Orientation>();
            // Five orientations, each with an off and an on sprite, numbered 0 to 4.
            for (int i = 0; i < 5; i++) orientations.Add(new RemoteControl.Orientation { off = Blank("remote-off" + i), on = Blank("remote-on" + i) });
            Set(remote, "orientations", orientations);
            Set(remote, "rotateInterval", 0.1f);
            Set(remote, "blinkInterval", 0.1f);
        }

        static void LuckyWheel(GameObject root, GameObject canvas)
        {
            // The lucky wheel sits directly under the canvas and starts hidden.
            var wheel = Obj("LuckyWheel", canvas, false);
            var presentation = Add<TorveRo.UI.LuckyWheel.PresentationAnimationNotifier>("Presentation", wheel);
            presentation.gameObject.SetActive(false);
            // The presentation's 2 s clip raises these four events in the order listed.
            Anim(presentation.gameObject, "Presentation", 2f, "RaiseSplitLuckyWheelEnd", "RaiseMoveWheelStart", "RaiseMoveWheelEnd", "RaiseAnimationEnd");
            var leds = Add<TorveRo.UI.LuckyWheel.Leds>("Leds", wheel);
            // Sixteen LEDs alternate by index: even indices are Small and odd are Big, so 0 is
            // Small and 1 is Big.
            for (int i = 0; i < 16; i++) Add<Image>(i % 2 == 0 ? "Small" : "Big", leds.gameObject);
            foreach (var size in new[] { "small", "big" })
                Set(leds, size + "Sprites", new TorveRo.UI.LuckyWheel.Leds.LedSprites { on = Blank(size + "-on"), off = Blank(size + "-off") });

            var circles = Add<TorveRo.UI.LuckyWheel.Circles>("Circles", wheel);
            // The normal and rotated layouts each get 16 circle images, stored in the field of the
            // same name.
            foreach (var layout in new[] { "normalCirclesRoot", "rotatedCirclesRoot" })
            {
                var o = Obj(layout, circles.gameObject);
                for (int i = 0; i < 16; i++) Add<Image>("Circle" + i, o);
                Set(circles, layout, o);
            }
            var sprites = new List<TorveRo.UI.LuckyWheel.Circles.ResultSprite>();
            // One sprite pair per result value: its name, and its name with "-on" for the
            // highlight.
            foreach (LuckyWheelResult res in Enum.GetValues(typeof(LuckyWheelResult)))
                sprites.Add(new TorveRo.UI.LuckyWheel.Circles.ResultSprite { result = res, normalSprite = Blank(res.ToString()), highlightSprite = Blank(res + "-on") });
            Set(circles, "resultSprites", sprites);

            // The pre-wheel state and the wheel state share the same wheel root and LEDs.
            var pre = root.GetComponent<PreLuckyWheelState>();
            Set(pre, "root", wheel);
            Set(pre, "presentation", presentation);
            Set(pre, "leds", leds);
            var state = root.GetComponent<LuckyWheelState>();
            Set(state, "root", wheel);
            Set(state, "circles", circles);
            Set(state, "leds", leds);
            // includeInactive is true because the root is still inactive while Build runs, and the
            // raffler is on Game's Rafflers object.
            Set(state, "luckyWheelRaffler", root.GetComponentInChildren<LuckyWheelRaffler>(true));
            // The wheel's 16 circles: X2..X14, Bonus twice and X5 again.
            var results = new List<LuckyWheelResult>();
            foreach (LuckyWheelResult res in Enum.GetValues(typeof(LuckyWheelResult))) results.Add(res);
            results.Add(LuckyWheelResult.X5);
            results.Add(LuckyWheelResult.Bonus);
            Set(state, "results", results);
        }

        static void HalloweenParts(GameObject root, GameObject canvas, References r)
        {
            var controller = r.controller;
            // These controller flags are the only Halloween switches set here; isTiger follows the
            // static flag.
            controller.isHallo = true;
            controller.isTiger = tiger;
            var tiers = Obj("Jackpots", canvas);
            // The array order is index 0 Mini, 1 Minor, 2 Major and 3 Grand.
            controller.txtPrizes = new[] { Label("Mini", tiers), Label("Minor", tiers), Label("Major", tiers), Label("Grand", tiers) };

            var cauldron = Obj("Cauldron", canvas).AddComponent<CaldLevel>();
            cauldron.img = cauldron.gameObject.AddComponent<Image>();
            // Eleven cauldron level sprites, shown through the single image.
            cauldron.levels = Blanks("cauldron-", 11);
            root.GetComponent<ShowPrizesState>().caldLevel = cauldron;
            var lotto = Add<LottoSeq>("LottoSeq", canvas);
            lotto.txtSeq = Label("Seq", lotto.gameObject);
            root.GetComponent<ChoosingState>().Lotto = lotto;

            var pumpkins = root.AddComponent<ThrowPumpkins>();
            // ThrowPumpkins starts disabled.
            pumpkins.enabled = false;
            var pumpkinsRoot = Obj("Pumpkins", canvas);
            // A hidden pumpkin object is stored as originalFig.
            pumpkins.originalFig = Obj("Pumpkin", pumpkinsRoot, false);
            var rows = new Transform[3][];
            for (int line = 0; line < 3; line++)
            {
                rows[line] = new Transform[5];
                for (int row = 0; row < 5; row++) rows[line][row] = r.slotsController.transform.Find(line.ToString() + row);
            }
            pumpkins.row1 = rows[0]; pumpkins.row2 = rows[1]; pumpkins.row3 = rows[2];

            // Adds a disabled state of type T and a hidden root with 12 labels spaced 40 apart.
            // The tiger state gets only the root; the others also get the label list and a marker.
            GameObject Pick<T>(string name) where T : State
            {
                var s = root.AddComponent<T>();
                s.enabled = false;
                var o = Obj(name, canvas, false);
                var items = new List<Text>();
                for (int i = 0; i < 12; i++) { var t = Label("Item" + i, o); t.transform.position = new Vector3(i * 40, 0, 0); items.Add(t); }
                Set(s, "root", o);
                if (typeof(T) != typeof(BonusTigreST))
                {
                    Set(s, "items", items);
                    Set(s, "marker", (RectTransform)Obj("Marker", o).transform);
                }
                return o;
            }
            // The fake jackpot is always added; the tiger or the cauldron bonus follows, never
            // both.
            Pick<FakeJackpotHM>("FakeJackpot");
            // The state found is the one Pick just added; its prize label goes under the tiger
            // root.
            if (tiger) { var o = Pick<BonusTigreST>("Tiger"); Set(root.GetComponent<BonusTigreST>(), "prizeText", Label("Prize", o)); }
            else Pick<CaldeiraoHM>("Cauldron");
        }
    }
}
