/*
 * Checks the TorveRo template's side scenes running over the cabinet core: booting into their main
 * menu, and the coin counter following the shared credits and the pay lock. It also covers the
 * store and ranking lists with dot-grouped numbers and tab switching, the debug log window, a logo
 * sprite merged from a sheet, canvas scaling, and that the core is created only once across boots.
 * A second class checks the slot game's sound player, covering spin sounds, end callbacks, stops
 * and loops. Because the template keeps per-run static flags, the constructor resets them by
 * reflection so that each test sees a first run. UI lookups go by hierarchy path and include
 * inactive objects, so hidden panels can be checked too.
 */
using System.Linq;
using System.Reflection;
using TorveRo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>The TorveRo template's side scenes (boot, main menu, store and ranking, debug log), the merged
    /// sprite and the sound player.</summary>
    public class SlotSideTests : EngineTest
    {
        public SlotSideTests()
        {
            // A new run of the program: the template's per-run statics start over.
            Static<CoreInitializer>("initialized", false);
            Static<ResolutionAdjuster>("NEW_SCALE", -1f);
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a renamed field fails here with a
        /// NullReferenceException.
        /// </summary>
        static void Static<T>(string field, object value) => typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        /// <summary>
        /// Matches the full hierarchy path, including inactive objects; First throws if no object
        /// has that path.
        /// </summary>
        static Transform Find(string path) => Object.FindObjectsOfType<Transform>(true).First(t => Player.SceneKit.PathOf(t) == path);
        static string Text(string path) => Find(path).GetComponent<Text>().text;
        static bool Active(string path) => Find(path).gameObject.activeSelf;
        /// <summary>
        /// Steps one frame after the click so that panel changes are applied before the caller
        /// checks them.
        /// </summary>
        static void Click(string path) { Find(path).GetComponent<Button>().onClick.Invoke(); Host.Step(1f / 30f); }

        static void Boot()
        {
            // The boot scene has to hand over to the menu within 0.2 s of run time.
            Host.LoadFirstScene(Player.TorveRoSideScenes.Boot);
            Run(0.2f);
            Assert.Equal(Player.TorveRoSideScenes.Menu, Host.ActiveSceneName);
        }

        [Fact]
        public void MenuShowsCoinsAndZeroesThemOnThePayLock()
        {
            Host.LoadFirstScene("Start");           // the cabinet's core, with its pay lock
            Run(0.2f);
            // Credits written to prefs before the template boots become its coins; external credit
            // adds to them, and the cabinet's Paga zeroes them.
            PlayerPrefs.SetInt(PlayerDatabase.IntKey.Credits, 1234);
            SceneManager.LoadScene(Player.TorveRoSideScenes.Boot);
            Run(0.2f);
            Assert.Equal("1234", Text("Canvas/Coins"));
            Databases.Player.IncreaseCreditsFromExternal(100);
            Assert.Equal("1334", Text("Canvas/Coins"));
            LockCheck.instance.Paga();
            Assert.Equal("0", Text("Canvas/Coins"));
        }

        [Fact]
        public void StoreAndRankingListFormattedNumbersAndSwitchTabs()
        {
            Boot();
            Click("Canvas/storeButton");
            const string items = "Canvas/Store/Panels/CoinsPanel/Items/";
            // Coin counts group thousands with dots, and prices use R$ with a decimal comma.
            Assert.Equal(new[] { "999", "R$ 10,00" }, new[] { Text(items + "coins999/Coins"), Text(items + "coins999/Price") });
            Assert.Equal(new[] { "15.000", "R$ 4,50" }, new[] { Text(items + "coins15000/Coins"), Text(items + "coins15000/Price") });
            Assert.Equal(new[] { "1.500.000", "R$ 19,99" }, new[] { Text(items + "coins1500000/Coins"), Text(items + "coins1500000/Price") });
            // The badges show on the 15000 and 1500000 packs, and neither shows on the 999 pack.
            Assert.True(Active(items + "coins15000/BestSeller") && Active(items + "coins1500000/BestPrice"));
            Assert.False(Active(items + "coins999/BestSeller") || Active(items + "coins999/BestPrice"));

            // Switching to Offers hides the coins panel and swaps the selected and unselected tab
            // sprites.
            Click("Canvas/Store/Tabs/Offers");
            Assert.False(Active("Canvas/Store/Panels/CoinsPanel"));
            Assert.Equal("250.000", Text("Canvas/Store/Panels/OffersPanel/Items/coins250000/Coins"));
            Assert.Equal("tab-selected", Find("Canvas/Store/Tabs/Offers").GetComponent<Image>().sprite.name);
            Assert.Equal("tab-unselected", Find("Canvas/Store/Tabs/Coins").GetComponent<Image>().sprite.name);
            Click("Canvas/Store/Exit");
            Assert.False(Active("Canvas/Store"));

            Click("Canvas/rankButton");
            const string rows = "Canvas/Rank/Panels/LevelPanel/Players/";
            Assert.Equal("12.500.000", Text(rows + "Ana/Coins"));
            // The first row carries Medal1, while the player's own row, at position 57, has
            // MyselfBackground and not Medal3.
            Assert.True(Active(rows + "Ana/Medal1") && !Active(rows + "Ana/MyselfBackground"));
            Assert.Equal(new[] { "57", "1.200" }, new[] { Text(rows + "Voce/Position"), Text(rows + "Voce/Coins") });
            Assert.True(Active(rows + "Voce/MyselfBackground") && !Active(rows + "Voce/Medal3"));
        }

        [Fact]
        public void DebugScreenListsEachLogTypeAndSendsTestMessages()
        {
            Host.LoadFirstScene(Player.TorveRoSideScenes.DebugLog);
            Host.Step(1f / 30f);
            // The debug window is drawn with the immediate-mode GUI, so its buttons are clicked by
            // label and results are read from what the next frames draw.
            GUI.Click("Debug.LogWarning()");
            GUI.Click("Debug.LogException()");
            Host.Step(1f / 30f);
            Host.Step(1f / 30f);
            // After one warning and one exception, each count appears in its colour, and the list
            // shows its first entry.
            Assert.Contains("Window: <color=#FFEB04FF>Warning Messages: 1</color>", GUI.Drawn);
            Assert.Contains("Window: <color=#FF00FFFF>Exception Messages: 1</color>", GUI.Drawn);
            Assert.Contains(GUI.Drawn, d => d.StartsWith("Label: 0: Log message at "));

            // Hiding warnings removes their header, and clearing resets the exception count to 0.
            GUI.Click("Show Warnings");
            GUI.Click("Clear Logs");
            Host.Step(1f / 30f);
            Host.Step(1f / 30f);
            Assert.DoesNotContain(GUI.Drawn, d => d.Contains("Warning Messages"));
            Assert.Contains("Window: <color=#FF00FFFF>Exception Messages: 0</color>", GUI.Drawn);
        }

        [Fact]
        public void LogoMergesRealPixelsAndCanvasScalesTo4By3()
        {
            Screen.SetResolution(1080, 1920, true);
            Boot();
            var merged = Find("Canvas/Logo").GetComponent<Image>().sprite;
            // Red in the lower rows and yellow from row 6 up show the two pieces joined into one
            // texture of 8 by 8 pixels, whose pivot (4, 4) is its centre.
            Assert.Equal(Color.red, merged.texture.GetPixel(0, 0));
            Assert.Equal(Color.red, merged.texture.GetPixel(7, 5));
            Assert.Equal(Color.yellow, merged.texture.GetPixel(0, 6));   // the ribbon, read from its place in the sheet
            Assert.Equal(Color.yellow, merged.texture.GetPixel(7, 7));
            Assert.Equal(new Vector2(4, 4), merged.pivot);                // centred
            Assert.Equal(0.421875f, Find("Canvas").localScale.x, 5);
        }

        [Fact]
        public void BootMakesTheCoreOnceAndSetsTheReturn()
        {
            // Booting twice keeps the single Databases object from the first boot, leaves no
            // CoreInitializer behind, and sets the return to 70.
            Boot();
            var core = Object.FindObjectOfType<Databases>();
            Assert.Equal(70, TorveRoCfg.retornoMilionario);
            SceneManager.LoadScene(Player.TorveRoSideScenes.Boot);
            Run(0.2f);
            Assert.Equal(Player.TorveRoSideScenes.Menu, Host.ActiveSceneName);
            Assert.Same(core, Object.FindObjectsOfType<Databases>().Single());
            Assert.Empty(Object.FindObjectsOfType<CoreInitializer>());
        }
    }

    /// <summary>The slot game's sound player (scene BELVAFEN).</summary>
    public class SlotSoundTests : EngineTest
    {
        public SlotSoundTests() : base(withServer: true) { }

        static SoundPlayer Open()
        {
            // Boots the core first and gives enough credits for a spin before loading the slot
            // scene.
            Host.LoadFirstScene("Start");
            Run(1);
            GlobalDatabase.Instance.Credits = 100000;
            SceneManager.LoadScene("BELVAFEN");
            Run(1);
            return Object.FindObjectOfType<SoundPlayer>();
        }

        [Fact]
        public void SpinPlaysItsSoundsAndStopsTheStartWhenTheReelsStop()
        {
            var sound = Open();
            // B starts a spin: spin-start plays, and it has stopped by the time the reels stop,
            // within 8 s, with some source having played spin-row-stop.
            Host.PressKey(KeyCode.B);
            Run(0.2f);
            Assert.True(sound.IsPlaying("spin-start"));
            Run(8);
            Assert.False(sound.IsPlaying("spin-start"));
            Assert.Contains(sound.GetComponents<AudioSource>(), s => s.History.Contains("Play(spin-row-stop)"));
        }

        [Fact]
        public void EndCallbacksFollowClipLengthsStopsAndLoops()
        {
            var sound = Open();
            // ends counts callbacks: a 0.2 s clip has not ended at 0.1 s but has by 0.3 s,
            // stopping a one-shot early still fires its callback, and playing a loop twice leaves
            // only one source playing.
            int ends = 0;
            sound.PlayOneShot("bet", () => ends++);             // 0.2 s
            Run(0.1f);
            Assert.Equal(0, ends);
            Run(0.2f);
            Assert.Equal(1, ends);

            sound.PlayOneShot("reward", () => ends++);          // 1 s, cut off
            sound.StopOneShot("reward");
            Run(0.1f);
            Assert.Equal(2, ends);

            sound.PlayLoop("cashout-loop");
            sound.PlayLoop("cashout-loop");                     // restarts, not layered
            Run(5);
            Assert.Single(sound.GetComponents<AudioSource>(), s => s.isPlaying);
            sound.StopLoop("cashout-loop");
            Assert.False(sound.IsPlaying("cashout-loop"));
        }
    }
}
