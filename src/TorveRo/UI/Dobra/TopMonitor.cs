/*
 * Drives a monitor that shows one card, plus an optional result panel holding a second card and a
 * win or lose image. SetCard replaces the main card and hides the result, while ShowResult fills
 * in the panel and reveals it. Dimmed fades the whole monitor through its CanvasGroup.
 */
using TorveRo.Gameplay.Dobra;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.Dobra
{
    public class TopMonitor : MonoBehaviour
    {
        [SerializeField]
        private CardMilionario backgroundCard = null;

        [SerializeField]
        private GameObject resultRoot = null;

        [SerializeField]
        private CardMilionario resultCard = null;

        [SerializeField]
        private Image resultImage = null;

        [SerializeField]
        private Sprite resultWinSprite = null;

        [SerializeField]
        private Sprite resultLoseSprite = null;

        private CanvasGroup canvasGroup;

        private const float DIMMED_ALPHA = .5f;

        /// <summary>
        /// Half alpha when dimmed and full alpha otherwise. This needs Awake to have found the
        /// CanvasGroup first.
        /// </summary>
        public bool Dimmed { set { canvasGroup.alpha = value ? DIMMED_ALPHA : 1; } }

        public CardConfiguration CardConfiguration { get { return backgroundCard.CurrentConfiguration; } }

        private void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        public void SetCard(CardConfiguration a)
        {
            backgroundCard.Set(a);
            resultRoot.SetActive(false);
        }

        public void ShowResult(CardConfiguration a, bool b)
        {
            resultCard.Set(a);
            resultImage.sprite = b ? resultWinSprite : resultLoseSprite;
            resultRoot.SetActive(true);
        }
    }
}
