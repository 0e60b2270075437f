/*
 * Builds the TorveRo template's side scenes in code, with one static method per scene, each tagged
 * with the Scene attribute and one of the name constants. Each method creates objects through the
 * SceneKit helpers and hands values to Set together with a field name written as a string. The
 * boot scene builds the core object with its two databases, gives it to CoreInitializer, and
 * points SceneLoader at the Menu name. The menu scene builds its popups, and the store and ranking
 * popups share their layout through the Tabs helper.
 */
using System.Collections.Generic;
using TorveRo;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>The TorveRo template's side scenes: its boot (CoreInitializer makes the core once, SceneLoader opens the
    /// main menu, TorveRoCfg), the main menu template (coins, config, store and ranking popups, merged logo, 4:3
    /// adjuster) and the on-screen debug log with its test buttons.</summary>
    public static class TorveRoSideScenes
    {
        /// <summary>
        /// Both the Scene attributes below and the boot scene's SceneLoader use these names, so the
        /// loader always targets the scene that MainMenu builds.
        /// </summary>
        public const string Boot = "TorveRoStart", Menu = "TorveRoMenu", DebugLog = "TorveRoDebug";

        [Scene(Boot)]
        static void Start()
        {
            // The core prefab: the databases that the menu reads, kept across scenes.
            var core = Obj("TorveRoCore");
            // Both databases are added to the core object itself, so they travel with it wherever
            // CoreInitializer places it.
            var dbs = core.AddComponent<Databases>();
            Set(dbs, "player", Add<PlayerDatabase>("Player", core));
            Set(dbs, "torveRo", Add<TorveRo.Database>("TorveRo", core));
            Host.Prefab(core);

            Set(Add<CoreInitializer>("CoreInitializer"), "corePrefab", core);
            Set(Add<SceneLoader>("SceneLoader"), "sceneToLoad", Menu);
            Add<TorveRoCfg>("TorveRoCfg").RetencaoEmPorcentagem = 30;
        }

        [Scene(Menu)]
        static void MainMenu()
        {
            var canvas = Obj("Canvas");
            canvas.AddComponent<ResolutionAdjuster>();

            // Logo: the base art with its ribbon (cut from a sheet) merged on top.
            var logo = Add<Image>("Logo", canvas);
            // spriteA covers the whole 8x8 texture, while spriteB is an 8x2 strip starting at
            // (8,2) of a 16x4 sheet, which is the right half's top two rows.
            var merge = logo.gameObject.AddComponent<MergeSprites>();
            merge.image = logo;
            merge.spriteA = Paint("logo", new Texture2D(8, 8), new Rect(0, 0, 8, 8), Color.red);
            var sheet = new Texture2D(16, 4);
            merge.spriteB = Paint("ribbon", sheet, new Rect(8, 2, 8, 2), Color.yellow);

            var menu = canvas.AddComponent<MainMenuManager>();
            Set(menu, "coinsText", Label("Coins", canvas));
            Set(menu, "WheelCanvas", Obj("Wheel", canvas, false));
            Set(menu, "dailyRewardPopup", Obj("DailyReward", canvas, false));
            // Each name gives both the button object and the field name by appending Button; for
            // example, config becomes configButton.
            foreach (var b in new[] { "config", "store", "rank", "dailyReward", "timeReward" })
                Set(menu, b + "Button", Btn(b + "Button", canvas));

            var config = Obj("Config", canvas, false);
            Set(config.AddComponent<ConfigsBehavior>(), "exitButton", Btn("Exit", config));
            foreach (var s in new[] { "Sound", "Music" })
            {
                // Each switch is a button that also gets an Animator and a SwitcherBehavior, whose
                // switcherForeGround is a Foreground child of that same switch.
                var sw = Btn(s, config).gameObject;
                sw.AddComponent<Animator>();
                Set(sw.AddComponent<SwitcherBehavior>(), "switcherForeGround", Obj("Foreground", sw).transform);
            }
            Set(menu, "configPopup", config);

            // The lambda runs once per tab with its panel and index: tab 0 (Coins) lists three
            // coin packs and tab 1 (Offers) lists one.
            Set(menu, "storePopup", Tabs<StoreManager>("Store", canvas, new[] { "Coins", "Offers" }, (panel, i) =>
            {
                var w = panel.AddComponent<StoreWindowManager>();
                var offers = i == 0
                    ? new List<Offer> { Offer(999, 10f), Offer(15000, 4.5f), Offer(1500000, 19.99f) }
                    : new List<Offer> { Offer(250000, 29.9f) };
                var container = Obj("Items", panel);
                foreach (var o in offers)
                {
                    // Offer codes come from the coin amount, so Offer(15000, 4.5f) gets the code
                    // coins15000, which also names its item object.
                    var item = Obj(o.code, container);
                    var h = item.AddComponent<OfferPrefabHelper>();
                    h.coinsText = Label("Coins", item);
                    h.priceText = Label("Price", item);
                    h.bestSellerIcon = Obj("BestSeller", item, false);
                    h.bestPriceIcon = Obj("BestPrice", item, false);
                    // The item's texts and icons go to the OfferPrefabHelper, but the Buy button
                    // is stored on the Offer itself.
                    o.buyButton = Btn("Buy", item);
                }
                Set(w, "offerList", offers);
                Set(w, "offerContainer", container.transform);
                Set(w, "bestSellerIndex", 1);
                // bestSellerIndex 1 is the second offer in each list, and bestPriceIndex 2 in the
                // Coins tab is the 1500000 pack.
                Set(w, "bestPriceIndex", i == 0 ? 2 : -1);
                Set(w, "priceValuePrefix", "R$ ");
                Set(w, "thousandSeparator", ".");
            }));

            // Both tabs, Level and Coins, receive the same four players, because the lambda
            // ignores i.
            Set(menu, "rankPopup", Tabs<RankManager>("Rank", canvas, new[] { "Level", "Coins" }, (panel, i) =>
            {
                var w = panel.AddComponent<RankWindowManager>();
                // Positions jump from 3 to 57 because the last entry is the player's own row,
                // shown apart from the top three.
                var players = new List<PlayerMilionario>
                {
                    new PlayerMilionario { position = 1, name = "Ana", level = 42, coins = 12500000 },
                    new PlayerMilionario { position = 2, name = "Bruno", level = 37, coins = 980000 },
                    new PlayerMilionario { position = 3, name = "Carla", level = 30, coins = 45000 },
                    new PlayerMilionario { position = 57, name = "Voce", level = 5, coins = 1200 },
                };
                var container = Obj("Players", panel);
                foreach (var p in players)
                {
                    // The blank photo sprite is stored on the player data, while the row gets its
                    // own separate Photo Image child.
                    p.photo = Blank(p.name);
                    var row = Obj(p.name, container).AddComponent<RankPlayerPrefabHelper>();
                    row.defaultBackground = Obj("Background", row.gameObject);
                    row.myselfBackground = Obj("MyselfBackground", row.gameObject, false);
                    row.positionText = Label("Position", row.gameObject);
                    row.medalFirst = Obj("Medal1", row.gameObject, false);
                    row.medalSecond = Obj("Medal2", row.gameObject, false);
                    row.medalThird = Obj("Medal3", row.gameObject, false);
                    row.photoImage = Add<Image>("Photo", row.gameObject);
                    row.nameText = Label("Name", row.gameObject);
                    row.levelText = Label("Level", row.gameObject);
                    row.coinsText = Label("Coins", row.gameObject);
                }
                Set(w, "playersList", players);
                // Index 3 is the fourth list entry, position 57, which is the player's own row.
                Set(w, "myselfIndex", 3);
                Set(w, "playersContainer", container.transform);
                Set(w, "thousandSeparator", ".");
            }));
        }

        /// <summary>The on-screen log windows and the buttons that send test messages.</summary>
        [Scene(DebugLog)]
        static void DebugScreen()
        {
            var log = Add<ShowDebugOnScreen>("DebugOnScreen");
            // The four 400x200 windows tile an 800x400 block from y 100 to y 500, in two rows of
            // two.
            log.logWindowRect = new Rect(0, 100, 400, 200);
            log.warningWindowRect = new Rect(400, 100, 400, 200);
            log.errorWindowRect = new Rect(0, 300, 400, 200);
            log.exceptionWindowRect = new Rect(400, 300, 400, 200);
            log.enableDragWindowFromTitle = true;
            // SimulateMessages receives the on-screen log component as its logHandler.
            Add<SimulateMessages>("SimulateMessages").logHandler = log;
        }

        /// <summary>A popup with tab buttons and their panels (the first selected), closed.</summary>
        static GameObject Tabs<T>(string name, GameObject parent, string[] tabs, System.Action<GameObject, int> fill) where T : Component
        {
            var popup = Obj(name, parent, false);
            var manager = popup.AddComponent<T>();
            // Buttons go under Tabs and panels go under Panels in the same loop order, so button i
            // and panel i hold the same child index.
            var buttons = Obj("Tabs", popup);
            var panels = Obj("Panels", popup);
            Sprite selected = Blank("tab-selected"), unselected = Blank("tab-unselected");
            for (int i = 0; i < tabs.Length; i++)
            {
                var tab = Btn(tabs[i], buttons);
                // The button's own Image is assigned so that the selected or unselected sprite can
                // be set through tab.image.
                tab.image = tab.GetComponent<Image>();
                tab.image.sprite = i == 0 ? selected : unselected;
                // fill runs once the panel exists and receives its index; in the store, for
                // example, the Coins panel gets 0 and the Offers panel gets 1.
                fill(Obj(tabs[i] + "Panel", panels, i == 0), i);
            }
            // Only a StoreManager is given the tab count, while a RankManager gets just the
            // containers, sprites and exit button.
            if (manager is StoreManager) Set(manager, "tabs", tabs.Length);
            Set(manager, "tabButtonsContainer", buttons.transform);
            Set(manager, "panelsContainer", panels.transform);
            Set(manager, "tabButtonSelected", selected);
            Set(manager, "tabButtonUnselected", unselected);
            Set(manager, "exitButton", Btn("Exit", popup));
            return popup;
        }

        /// <summary>
        /// The code is coins followed by the amount, so Offer(999, 10f) has the code coins999.
        /// </summary>
        static Offer Offer(int coins, float price) => new Offer { coins = coins, price = price, code = "coins" + coins };

        /// <summary>A placeholder sprite of one colour, cut from texture at rect.</summary>
        static Sprite Paint(string name, Texture2D texture, Rect rect, Color color)
        {
            // Painting runs from the start of rect up to but not including xMax and yMax, so
            // (8,2,8,2) paints x 8 to 15 and y 2 to 3; Apply then sends the pixels before the
            // sprite is cut.
            for (int x = (int)rect.x; x < rect.xMax; x++)
                for (int y = (int)rect.y; y < rect.yMax; y++)
                    texture.SetPixel(x, y, color);
            texture.Apply();
            // A pivot of (0.5, 0.5) centres the sprite on its rect.
            var s = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }
}
