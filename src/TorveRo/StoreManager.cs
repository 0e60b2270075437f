/*
 * Runs a tabbed store. Clicking the tab button at child index i gives that button the selected
 * sprite and shows the panel at the same child index. All other buttons get the unselected sprite
 * and all other panels are hidden. The exit button deactivates the store's whole GameObject.
 * Listeners are wired once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class StoreManager : MonoBehaviour
    {
        [Header("Configs")]
        [Range(1,4)]
        [SerializeField] protected int tabs;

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
                // Each pass makes its own copy, so each lambda captures its own index instead of
                // the shared loop variable.
                int index = i;

                tabButtonsContainer.GetChild(i).GetComponent<Button>().onClick.AddListener(() => { onClickTabButton(index); });
            }

            exitButton.onClick.AddListener(() => { gameObject.SetActive(false); });
        }

        private void onClickTabButton(int index) {
        
            foreach (Transform btn in tabButtonsContainer)
                btn.GetComponent<Button>().image.sprite = tabButtonUnselected;

            foreach (Transform panel in panelsContainer)
                panel.gameObject.SetActive(false);

            // panelsContainer needs a child at every index that has a tab button, in the same
            // order.
            tabButtonsContainer.GetChild(index).GetComponent<Button>().image.sprite = tabButtonSelected;
            panelsContainer.GetChild(index).gameObject.SetActive(true);
        }
    }
}
