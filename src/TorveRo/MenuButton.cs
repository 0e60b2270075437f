/*
 * Loads the scene named by SceneUtils.MenuSceneName when the Button on this same object is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TorveRo
{
	public class MenuButton : MonoBehaviour
	{
		private void Awake()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		public void OnClick()
		{
			SceneManager.LoadScene(SceneUtils.MenuSceneName);
		}
	}
}
