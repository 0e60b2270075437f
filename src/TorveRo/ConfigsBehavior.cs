/*
 * Hides this object when exitButton is clicked. The listener is added once in Awake, so exitButton
 * must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class ConfigsBehavior : MonoBehaviour
    {
        [Header("References")]
        [SerializeField] protected Button exitButton;

        private void Awake()
        {
            exitButton.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
