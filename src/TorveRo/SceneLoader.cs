/*
 * Loads the scene named by sceneToLoad on Start, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TorveRo
{
    public class SceneLoader : MonoBehaviour
    {
        [SerializeField]
        private string sceneToLoad;

        void Start()
        {
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
