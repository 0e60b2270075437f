/*
 * Loads the menu scene when OnClick is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EvbeVia {
    public class MenuButton : MonoBehaviour {
        public void OnClick() {
            SceneManager.LoadScene(SceneUtils.MenuSceneName);
        }
    }
}
