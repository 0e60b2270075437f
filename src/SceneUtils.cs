using UnityEngine.SceneManagement;

/// <summary>
/// Nomes e carga das cenas do gabinete.
/// </summary>
public static class SceneUtils
{
    public const string MenuSceneName = "GameMenu";
    public const string MainSceneName = "Main";

    /// <summary>Abre o menu de jogos; lowMemory carrega pelo LowMemoryLoader.</summary>
    public static void LoadGameMenu(bool lowMemory)
    {
        if (lowMemory)
            LowMemoryLoader.Load(MenuSceneName);
        else
            SceneManager.LoadScene(MenuSceneName);
    }

    /// <summary>Volta a tela do kiosk.</summary>
    public static void LoadMainScene()
    {
        SceneManager.LoadScene(MainSceneName);
    }
}
