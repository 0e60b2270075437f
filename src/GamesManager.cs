/*
 * Maps each game of the cabinet to its scene through one shared Instance that holds a fixed list.
 * GetGameByName scans that list and returns the first Game whose Name matches, or null if none
 * does. Every one of the thirteen enum values has exactly one entry. Scene names match the enum
 * names except for Copa2002, whose scene is Copa2002U17.
 */
using System.Collections.Generic;

/// <summary>
/// Os jogos deste gabinete com a cena de cada um.
/// </summary>
public class GamesManager
{
    public enum GameName
    {
        BELVAFEN,
        Halloween,
        SlotSeven,
        Bahiti,
        ShowBall,
        BigBingo,
        HotBingo,
        Turbo90,
        Champion2,
        Copa2002,
        Copa2022,
        CopaMexico,
        RoletaB
    }

    public class Game
    {
        public GameName Name;
        public string SceneName;
        /// <summary>Slot com skin (Skin.GameName do mesmo nome).</summary>
        public bool SlotGame;

        public Game(GameName name, string sceneName, bool slotGame = false)
        {
            Name = name;
            SceneName = sceneName;
            SlotGame = slotGame;
        }
    }

    public static readonly GamesManager Instance = new GamesManager();

    /// <summary>
    /// Only BELVAFEN, Halloween and SlotSeven pass slotGame as true; every other game takes the
    /// default false.
    /// </summary>
    readonly List<Game> games = new List<Game>
    {
        new Game(GameName.BELVAFEN, "BELVAFEN", true),
        new Game(GameName.Halloween, "Halloween", true),
        new Game(GameName.SlotSeven, "SlotSeven", true),
        new Game(GameName.Bahiti, "Bahiti"),
        new Game(GameName.ShowBall, "ShowBall"),
        new Game(GameName.BigBingo, "BigBingo"),
        new Game(GameName.HotBingo, "HotBingo"),
        new Game(GameName.Turbo90, "Turbo90"),
        new Game(GameName.Champion2, "Champion2"),
        new Game(GameName.Copa2002, "Copa2002U17"),
        new Game(GameName.Copa2022, "Copa2022"),
        new Game(GameName.CopaMexico, "CopaMexico"),
        new Game(GameName.RoletaB, "RoletaB"),
    };

    public Game GetGameByName(GameName name)
    {
        return games.Find(g => g.Name == name);
    }
}
