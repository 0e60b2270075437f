using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Carga de cena para aparelhos com pouca memoria: libera o que a cena anterior deixou antes de abrir a nova.
/// </summary>
public static class LowMemoryLoader
{
    public static void Load(string cena)
    {
        GC.Collect();
        SceneManager.LoadScene(cena);
    }
}
