/*
 * Launches a legacy-menu game when its poster is clicked. Lancar refuses "coming soon" posters, a
 * launch already in progress, a poster that is not centred or a carousel still moving, and an
 * active LockCheck sPgt. It then sets the database base name, server address, slot skin and coin
 * value from the inspector fields. It confirms the scene is in the build, marks variaveis dirty
 * and loads the scene, using LowMemoryLoader on devices with 1500 MB of memory or less.
 */
using OPS.Obfuscator.Attribute;
using UnityEngine;
using UnityEngine.SceneManagement;

// Cartaz do menu legado: um GameObject por jogo, clicado no centro do carrossel lanca a cena.
[DoNotObfuscateClass]
public class MenuLegadoJogo : MonoBehaviour
{
    [Tooltip("Nome da cena do jogo (GameButtonCtl.GameScene).")]
    public string cena;

    [Tooltip("GameButtonCtl.gameType: 0 = Slot, 1 = Bingo, 2 = Outros, 3 = OutrosSlots.")]
    public int tipoJogo;

    [Tooltip("GameButtonCtl.skinIndex. -1 desliga a troca de skin.")]
    public int skinIndex;

    [Tooltip("GameButtonCtl.slotName, indice do enum Skin.GameName.")]
    public int slotName;

    [Tooltip("GameButtonCtl.UseRouletteServer.")]
    public bool usaServidorRoleta;

    [Tooltip("Jogo ainda nao lancado: aparece no menu com a faixa EM BREVE e o clique nao faz nada. Desmarque quando a cena entrar no Build Settings.")]
    public bool emBreve;

    [Tooltip("GameButtonCtl.GameLines.")]
    public int linhas = 1;

    [Tooltip("GameButtonCtl.CredVal. Menor que 1 vira 10, igual ao menu novo.")]
    public int credVal = 1;

    [Tooltip("GameButtonCtl.AlternateDB. Vazio = base padrao.")]
    public string alternateDB = string.Empty;

    /// <summary>
    /// Static, so one launch in progress blocks clicks on every poster.
    /// </summary>
    static bool lancando = false;

    /// <summary>Verdadeiro quando o jogo mostrado pertence ao cartaz central do LevelMenu2D.</summary>
    public static bool ItemCentral(GameObject jogo)
    {
        LevelMenu2D menu = LevelMenu2D.I;
        // Without a carousel, any poster counts as centred and may launch.
        if (menu == null || menu.itemsList == null) return true;
        if (menu.isMoving) return false;
        int item = menu.CurrentItem;
        if (item < 0 || item >= menu.itemsList.Count) return false;
        return menu.itemsList[item] == jogo;
    }

    void OnEnable()
    {
        // A flag e estatica; volta a zero quando o cartaz e reativado.
        lancando = false;
    }

    public void Lancar()
    {
        if (emBreve) return;
        if (lancando || !ItemCentral(gameObject)) return;
        if (LockCheck.instance != null && LockCheck.instance.sPgt) return;

        if (string.IsNullOrEmpty(cena))
        {
            Debug.LogError("[MenuLegadoJogo] " + name + " sem cena configurada.");
            return;
        }

        lancando = true;

        // Both "roulette" and an empty value select the default base, shown by an empty baseName.
        if (!string.IsNullOrEmpty(alternateDB) && alternateDB != "roulette")
            GlobalDatabase.Instance.baseName = alternateDB;
        else
            GlobalDatabase.Instance.baseName = string.Empty;

        // usaServidorRoleta switches between the roulette and the kiosk server address.
        Configs.Instance.Server.address = usaServidorRoleta ? Configs.Instance.Server.rServer : Configs.Instance.Server.kServer;

        // The skin changes only for slot games with more than one line and skinIndex 0 or above.
        // Otherwise Skin.Manager keeps its previous values.
        if (tipoJogo == 0 && linhas > 1 && skinIndex > -1)
        {
            Skin.Manager.Instance.GameLines = linhas;
            Skin.Manager.Instance.CurrentGame = (Skin.GameName)slotName;
        }

        // Zero or negative values become 10.
        variaveis.CurrentGameCoin = credVal < 1 ? 10 : credVal;

        // The base name, server address and coin value set above stay changed when the scene is
        // missing. Resetting lancando lets a later click try again.
        if (!Application.CanStreamedLevelBeLoaded(cena))
        {
            Debug.LogError("[MenuLegadoJogo] cena \"" + cena + "\" nao esta no build settings; " + name + " ignorado.");
            lancando = false;
            return;
        }

        variaveis.isDirty = true;

        // systemMemorySize is in megabytes.
        if (SystemInfo.systemMemorySize > 1500)
            SceneManager.LoadScene(cena);
        else
            LowMemoryLoader.Load(cena);
    }
}
