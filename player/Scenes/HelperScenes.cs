/*
 * Builds four scenes, each laying out one game's helper components in code with blank sprites.
 * Sale wires a sale controller to a badge and a time label. Reels lays out a 3×3 grid of symbols
 * with probes, LineButtons, Panel and Toggle add UI pieces, and Curve and Text set up the title.
 * Fields are filled by name through SceneKit.Set, so private serialized ones are reached. A name
 * the component lacks throws MissingFieldException while the scene is built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>
    /// The Quamenix, Jaltalor, SelnoTro and Mirelix games are not in the repo: one scene for each holds
    /// that game's helper components as its scene would, filled with placeholder art.
    /// </summary>
    public static class HelperScenes
    {
        [Scene("Quamenix")]
        static void Quamenix()
        {
            // The cabinet's credits and meters, as the boot scene leaves them.
            Obj("Core").AddComponent<GlobalDatabase>();
            var game = Obj("Game");
            // global:: is needed here because the method named Quamenix would otherwise hide the
            // namespace of the same name; the other builders do the same.
            game.AddComponent<global::Quamenix.DontDestroyObj>();
            game.AddComponent<global::Quamenix.FT_Database>();
            game.AddComponent<SlotPlayer>();
            game.AddComponent<global::Quamenix.ScreenSet>();
            game.AddComponent<FBholder>();
            game.AddComponent<global::Quamenix.FbEvents>();
            Sale<global::Quamenix.DealSaleGUIController>();
            Curve(Add<global::Quamenix.EasyTextDeformer>("Title"));
            Reels<SlotSymbol, global::Quamenix.RayCaster>();
            LineButtons<global::Quamenix.LineButtonBehavior>();
            // The bonus wheel stopped on its win sector, whose light flashes.
            var wheel = Obj("Wheel");
            // One sector serves as both the only entry in sectors and the win sector.
            var sector = Add<GarmeVio.Sector>("Sector0", wheel);
            var controller = wheel.AddComponent<GarmeVio.WheelController>();
            Set(controller, "sectors", new[] { sector });
            Set(controller, "winSector", sector);
            var light = Obj("WinLight", wheel);
            light.AddComponent<SpriteRenderer>();
            light.AddComponent<global::Quamenix.WinLightSector>();

            var ui = Obj("UI");
            var bet = Btn("BetButton", ui);
            bet.GetComponent<Image>().sprite = Blank("bet");
            // Pressing swaps the button to its own bet-pressed sprite.
            bet.spriteState = new SpriteState { pressedSprite = Blank("bet-pressed") };
            var panel = Panel<global::Quamenix.ImageHelper>(ui);
            var sound = Obj("SoundToggle", ui).AddComponent<global::Quamenix.SimpleToggle>();
            Toggle(sound);
            var first = Obj("FirstButton", ui).AddComponent<global::Quamenix.Inspector_Button>();
            // The first-click event lowers the panel and its children to half alpha.
            first.clickFirstEvent = new Button.ButtonClickedEvent();
            first.clickFirstEvent.AddListener(() => panel.SetAlphaWithChildren(0.5f));
            var win = Obj("WinAnimation", ui);
            win.AddComponent<Animator>().AddClip("win", 1f, "OnEndAnimation", "OnEndAnimation_Tier1");
            win.AddComponent<global::Quamenix.OnAnimationEnd>();
        }

        [Scene("Jaltalor")]
        static void Jaltalor()
        {
            var game = Obj("Game");
            game.AddComponent<global::Jaltalor.ScreenSet>();
            game.AddComponent<global::Jaltalor.TouchManager>();
            game.AddComponent<FBholder>();
            game.AddComponent<global::Jaltalor.FbEvents>();
            Sale<global::Jaltalor.DealSaleGUIController>();
            var title = Add<global::Jaltalor.EasyTextDeformer>("Title");
            // This title has no curve: it stays straight, with spacing 4 set on the private
            // m_Spacing.
            title.useCurve = false;
            Set(title, "m_Spacing", 4f);
            Text(title);

            var msg = Obj("Messages");
            var charger = msg.AddComponent<global::Jaltalor.msgCharger>();
            charger.msgPanel = msg.AddComponent<SpriteRenderer>();
            charger.msgs = Blanks("msg", 2);
            // Each message slides in from the right (x 10) to its place (x 0).
            charger.startPos = new[] { Obj("MsgStart0").transform, Obj("MsgStart1").transform };
            charger.EndPos = new[] { Obj("MsgEnd0").transform, Obj("MsgEnd1").transform };
            // The end positions stay at the origin, where new objects are placed.
            charger.startPos[0].position = charger.startPos[1].position = new Vector3(10, 0, 0);
            charger.msgStay = 1f;
            charger.MoveSpeed = 10f;

            var credits = Obj("Credits");
            credits.AddComponent<TextMesh>();
            credits.AddComponent<global::Jaltalor.OutTextMesh>();
            // The credits go on a TextMesh and the bet on a UI Text, each with its output
            // component.
            Label("Bet").gameObject.AddComponent<global::Jaltalor.OutText>();
            var sort = Obj("SortedText");
            sort.AddComponent<SpriteRenderer>();
            // The SpriteText gets sortingOrder 5.
            Set(sort.AddComponent<global::Jaltalor.SpriteText>(), "sortingOrder", 5);

            var ui = Obj("UI");
            Panel<global::Jaltalor.ImageHelper>(ui);
            Toggle(Obj("SoundToggle", ui).AddComponent<global::Jaltalor.SimpleToggle>());
            var win = Obj("WinAnimation", ui);
            win.AddComponent<Animator>().AddClip("win", 1f, "OnEndAnimation");
            win.AddComponent<global::Jaltalor.OnAnimationEnd>();
        }

        [Scene("SelnoTro")]
        static void SelnoTro()
        {
            var game = Obj("Game");
            game.AddComponent<global::SelnoTro.ScreenSet>();
            game.AddComponent<FBholder>();
            game.AddComponent<global::SelnoTro.FbEvents>();
            game.AddComponent<global::SelnoTro.DotLine>();
            Sale<global::SelnoTro.DealSaleGUIController>();
            Reels<SlotSymbol, global::SelnoTro.RayCaster>();
            LineButtons<global::SelnoTro.LineButtonBehavior>();
            Panel<global::SelnoTro.ImageHelper>(Obj("UI"));
        }

        [Scene("Mirelix")]
        static void Mirelix()
        {
            var game = Obj("Game");
            game.AddComponent<FBholder>();
            game.AddComponent<global::Mirelix.FbEvents>();
            Sale<global::Mirelix.DealSaleGUIController>();
            Reels<SlotSymbol, global::Mirelix.RayCaster>();
            LineButtons<global::Mirelix.LineButtonBehavior>();
            Panel<global::Mirelix.ImageHelper>(Obj("UI"));
        }

        /// <summary>The sale: a deal of 1:05 and a pause of 0:10; the screen shows the badge while on and the time left.</summary>
        static void Sale<T>() where T : MonoBehaviour
        {
            var root = Obj("Sale");
            var controller = Add<DealSaleController>("DealSaleController", root);
            // TimeSpanHolder from the Jaltalor namespace serves the controller of every game. The
            // pause leaves minutes at its default.
            Set(controller, "dealTime", new global::Jaltalor.TimeSpanHolder { hours = 0, minutes = 1, seconds = 5 });
            Set(controller, "pauseTime", new global::Jaltalor.TimeSpanHolder { hours = 0, seconds = 10 });
            // The badge starts hidden, and SaleEvent shows or hides it with the bool it raises.
            var badge = Obj("SaleBadge", root, false);
            var time = Label("SaleTime", root);
            var gui = Add<T>("SaleGUI", root);
            var saleEvent = new UnityEvent<bool>();
            saleEvent.AddListener(badge.SetActive);
            var timeEvent = new UnityEvent<string>();
            // TimeUpdateEvent writes its string to the SaleTime label.
            timeEvent.AddListener(s => time.text = s);
            // The fields must accept UnityEvent<bool> and UnityEvent<string>, or SetValue throws.
            Set(gui, "SaleEvent", saleEvent);
            Set(gui, "TimeUpdateEvent", timeEvent);
        }

        /// <summary>The game title on a text, its curve handles as edited in the scene (an arch).</summary>
        static void Curve(BaseMeshEffect deformer)
        {
            var text = Text(deformer);
            // Four handles, symmetric about x 0: the outer two sit low at y -12 and the inner two
            // high at y 8.
            Set(deformer, "handlesPositions", new List<Vector3> { new Vector3(-40, -12), new Vector3(-15, 8), new Vector3(15, 8), new Vector3(40, -12) });
            Set(deformer, "curveCreated", true);
            Set(deformer, "rotateSymbols", true);
        }

        static Text Text(Component deformer)
        {
            var text = deformer.gameObject.AddComponent<Text>();
            text.fontSize = 20;
            text.alignment = TextAnchor.MiddleCenter;
            // A 200 by 40 box with size 20 text, centred.
            text.rectTransform.sizeDelta = new Vector2(200, 40);
            // The title is the deformer's namespace in capitals, so Quamenix.EasyTextDeformer
            // shows "QUAMENIX". The type must belong to a namespace.
            text.text = deformer.GetType().Namespace.ToUpperInvariant();
            return text;
        }

        /// <summary>Three reels of three symbols under the reel probes, one probe per cell (2 units a cell).</summary>
        static void Reels<TSymbol, TProbe>() where TSymbol : Component where TProbe : Component
        {
            var reels = Obj("Reels");
            var probes = Obj("Probes");
            for (int r = 0; r < 3; r++)
                for (int row = 0; row < 3; row++)
                {
                    // Cells are 2 units apart, with reels along x and rows going down: reel 2, row
                    // 1 sits at (4, -2) and is named Symbol21.
                    var pos = new Vector3(r * 2, -row * 2, 0);
                    var symbol = Obj("Symbol" + r + row, reels);
                    symbol.transform.position = pos;
                    // Sprites cycle through four names: (2 + 1) % 4 gives symbol3.
                    symbol.AddComponent<SpriteRenderer>().sprite = Blank("symbol" + (r + row) % 4);
                    // The 2 by 2 collider fills exactly one cell.
                    symbol.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
                    symbol.AddComponent<TSymbol>();
                    // Each probe sits on its symbol's point, under a separate root.
                    var probe = Obj("Probe" + r + row, probes);
                    probe.transform.position = pos;
                    probe.AddComponent<TProbe>();
                }
        }

        static void LineButtons<T>() where T : Component
        {
            var lines = Obj("LineButtons");
            for (int i = 1; i <= 3; i++)
            {
                var b = Obj("Line" + i, lines);
                b.AddComponent<SpriteRenderer>().sprite = Blank("line" + i);
                var behavior = b.AddComponent<T>();
                // The normal sprite is the one the renderer shows, and the pressed sprite is
                // line1-pressed, line2-pressed and so on.
                Set(behavior, "normalSprite", b.GetComponent<SpriteRenderer>().sprite);
                Set(behavior, "pressedSprite", Blank("line" + i + "-pressed"));
            }
        }

        static T Panel<T>(GameObject parent) where T : Component
        {
            var panel = Obj("Panel", parent);
            panel.AddComponent<Image>();
            Add<Image>("Icon", panel);
            var helper = panel.AddComponent<T>();
            // The helper's color field receives a Color32.
            Set(helper, "color", new Color32(255, 200, 0, 255));
            return helper;
        }

        static void Toggle(MonoBehaviour simpleToggle)
        {
            // tBack is an Image on the toggle's own object, and tBase is a child Toggle named
            // Base.
            Set(simpleToggle, "tBack", simpleToggle.gameObject.AddComponent<Image>());
            Set(simpleToggle, "tBase", Add<Toggle>("Base", simpleToggle.gameObject));
            Set(simpleToggle, "imgOn", Blank("on"));
            Set(simpleToggle, "imgOff", Blank("off"));
        }
    }
}
