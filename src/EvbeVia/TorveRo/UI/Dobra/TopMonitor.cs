/*
 * Drives the top display of the card game: a background card, a result overlay with its own card
 * and a win or lose badge, and dimming through the CanvasGroup on the same object. SetCard shows a
 * new card and hides any earlier result, while ShowResult fills in the overlay and shows it.
 */
using EvbeVia.TorveRo.Gameplay.Dobra;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Dobra
{
    public class TopMonitor : MonoBehaviour
    {
        [SerializeField] private Card backgroundCard;
        [SerializeField] private GameObject resultRoot;
        [SerializeField] private Card resultCard;
        [SerializeField] private Image resultImage;
        [SerializeField] private Sprite resultWinSprite;
        [SerializeField] private Sprite resultLoseSprite;

        /// <summary>
        /// Null until SetCard has run once.
        /// </summary>
        public CardConfiguration CardConfiguration => backgroundCard.CurrentConfiguration;

        const float DIMMED_ALPHA = .5f;

        CanvasGroup canvasGroup;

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
            resultImage.sprite = !b ? resultLoseSprite : resultWinSprite;
            resultRoot.SetActive(true);
        }

        /// <summary>
        /// Write-only: true sets alpha to 0.5, false to fully opaque.
        /// </summary>
        public bool Dimmed { set => canvasGroup.alpha = !value ? 1f : DIMMED_ALPHA; }
    }
}
