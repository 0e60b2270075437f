using UnityEngine;

/// <summary>
/// Cena "Start": cria uma vez os objetos centrais do gabinete (GlobalDatabase, Configs, SystemConfig, LockCheck),
/// que ficam entre as cenas, e abre o menu de jogos.
/// </summary>
public class Boot : MonoBehaviour
{
    [SerializeField]
    private GameObject corePrefab;

    void Awake()
    {
        if (GlobalDatabase.Instance == null)
            DontDestroyOnLoad(Instantiate(corePrefab));
    }

    void Start()
    {
        SceneUtils.LoadGameMenu(false);
    }
}
