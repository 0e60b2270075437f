/*
 * Keeps the menu's coin display in step with the player's stored Credits and opens a popup for
 * each menu button. Awake reads Credits and subscribes to its updates and to LockCheck.onPay.
 * OnDestroy removes both subscriptions, so the listeners live only as long as this object. The
 * Coins setter writes straight into coinsText, which makes it the one place the display changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class MainMenuManager : MonoBehaviour
    {
        private int _selectReward;
        private int _coins;
        private int count = 0;
        private int cost;

        [Header("References")]
        [SerializeField] protected Button configButton;
        [SerializeField] protected Button storeButton;
        [SerializeField] protected Button rankButton;
        [SerializeField] protected Button dailyRewardButton;
        [SerializeField] protected Button timeRewardButton;
        [Space]
        [SerializeField] protected GameObject configPopup;
        [SerializeField] protected GameObject storePopup;
        [SerializeField] protected GameObject rankPopup;
        [SerializeField] protected GameObject dailyRewardPopup;
        [SerializeField] protected GameObject WheelCanvas;
        [Space]
        [SerializeField] protected Text coinsText;
        public int Coins
        {
            get { return _coins; }
            set
            {
                this._coins = value;

                coinsText.text = _coins.ToString();
            }
        }

        private void Awake()
        {
            // Databases.Player must exist here. Player returns null when no Databases object is
            // found, and this call would then throw.
            Coins = Databases.Player.GetInt(PlayerDatabase.IntKey.Credits);
            Databases.Player.RegisterIntUpdateListener(PlayerDatabase.IntKey.Credits, OnCreditsUpdate);
            registerListeners();

            if (LockCheck.instance != null)
            {
                // Removing before adding leaves exactly one onPaga subscription. Removing a
                // handler that was never added does nothing.
                LockCheck.instance.onPay -= onPaga;
                LockCheck.instance.onPay += onPaga;
            }
                
        }

        private void onPaga()
        {
            OnCreditsUpdate(0);
            Debug.LogError("sahahvghcfg");
        }

        private void OnDestroy()
        {
            if (LockCheck.instance != null)
            {
                LockCheck.instance.onPay -= onPaga;
            }
                
            Databases.Player.UnregisterIntUpdateListener(PlayerDatabase.IntKey.Credits, OnCreditsUpdate);
        }

        private void OnCreditsUpdate(int value)
        {
            Coins = value;
        }

        /// <summary>
        /// Each button only activates its popup. Closing is left to the popups themselves, such as
        /// the exit buttons in ConfigsBehavior and RankManager.
        /// </summary>
        private void registerListeners()
        {
            configButton.onClick.AddListener(() => {
                configPopup.SetActive(true);
            });

            storeButton.onClick.AddListener(() => {
                storePopup.SetActive(true);
            });

            rankButton.onClick.AddListener(() => {
                rankPopup.SetActive(true);
            });

            dailyRewardButton.onClick.AddListener(() => {
                dailyRewardPopup.SetActive(true);
            });

            timeRewardButton.onClick.AddListener(() => {
                WheelCanvas.SetActive(true);
            });
        }
    }
}
