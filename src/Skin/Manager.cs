namespace Skin
{
    /// <summary>Os jogos de slot que tem skin propria.</summary>
    public enum GameName
    {
        BELVAFEN,
        Halloween,
        SlotSeven
    }

    /// <summary>
    /// Skin e linhas do slot que o menu abre.
    /// </summary>
    public class Manager
    {
        public static readonly Manager Instance = new Manager();

        public GameName CurrentGame;
        public int GameLines = 25;

        public static bool EhHalloween(GameName jogo)
        {
            return jogo == GameName.Halloween;
        }
    }
}
