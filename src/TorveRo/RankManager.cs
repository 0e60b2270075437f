/*
 * Handles tab switching in the rank window. The i-th child of tabButtonsContainer shows the i-th
 * child of panelsContainer, so both containers must list their tabs and panels in the same order.
 * Clicking a tab resets every tab sprite and hides every panel, then marks the chosen tab and
 * shows its panel. The exit button hides the whole window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class RankManager : MonoBehaviour
    {
        [Space]
        [Header("References")]
        [SerializeField] protected Transform tabButtonsContainer;
        [SerializeField] protected Transform panelsContainer;
        [SerializeField] protected Sprite tabButtonSelected;
        [SerializeField] protected Sprite tabButtonUnselected;
        [SerializeField] protected Button exitButton;

        private void Awake()
        {
            registerButtonsListeners();
        }

        private void registerButtonsListeners()
        {
            for (int i = 0; i < tabButtonsContainer.childCount; i++)
            {
                // Takes a per-pass copy of i. Capturing i itself would leave every listener
                // holding the final count, an out-of-range index.
                int index = i;
                tabButtonsContainer.GetChild(i).GetComponent<Button>().onClick.AddListener(() => {
                    onClickTabButton(index);
                });
            }

            exitButton.onClick.AddListener(() => {
                gameObject.SetActive(false);
            });
        }

        private void onClickTabButton(int index)
        {
            // Unselect all
            foreach(Transform child in tabButtonsContainer)
            {
                child.GetComponent<Button>().image.sprite = tabButtonUnselected;
            }

            // Hide all panels
            foreach(Transform child in panelsContainer)
            {
                child.gameObject.SetActive(false);
            }

            // Show selected panel and sprite
            tabButtonsContainer.GetChild(index).GetComponent<Button>().image.sprite = tabButtonSelected;
            panelsContainer.GetChild(index).gameObject.SetActive(true);
        }
    }
}
