/*
 * Drives one selectable monitor that starts empty and, when given a result, plays the empty
 * monitor's opening animation before swapping to the result card. ShowResultMonitor sets Opened at
 * once, while the swap and the caller's callback wait for EmptyMonitor's OnOpenAnimationEnd event,
 * subscribed in Awake. RaiseOnClick passes this monitor to listeners so one handler can serve
 * several monitors.
 */
using System;
using UnityEngine;
using Beebyte.Obfuscator;
using TorveRo.Gameplay.Dobra;

namespace TorveRo.UI.Dobra
{
    public class BottomMonitor : MonoBehaviour
    {
        public event Action<BottomMonitor> OnClick;

        [SerializeField]
        private EmptyMonitor emptyMonitor;

        [SerializeField]
        private GameObject border;

        [SerializeField]
        private GameObject resultMonitor;

        [SerializeField]
        private CardMilionario resultCard;

        private Action onOpenAnimationEnd;

        public bool Opened { get; private set; }

        public bool Blinking
        {
            get { return border.activeSelf; }
            set { border.SetActive(value); }
        }

        private void Awake()
        {
            emptyMonitor.OnOpenAnimationEnd += OnOpenAnimationEnd;
        }

        public void ShowEmptyMonitor()
        {
            emptyMonitor.gameObject.SetActive(true);
            resultMonitor.SetActive(false);
            Opened = false;
        }

        /// <summary>
        /// The card is set before the animation starts so it is ready when revealed. The new
        /// callback replaces any earlier one.
        /// </summary>
        public void ShowResultMonitor(CardConfiguration cardType, Action onOpenAnimationEnd)
        {
            this.onOpenAnimationEnd = onOpenAnimationEnd;
            resultCard.Set(cardType);
            emptyMonitor.StartOpenAnimation();
            Opened = true;
        }

        private void OnOpenAnimationEnd()
        {
            // The callback runs only after the result monitor is active, so it sees the revealed
            // card.
            emptyMonitor.gameObject.SetActive(false);
            resultMonitor.SetActive(true);
            if (onOpenAnimationEnd != null)
            {
                onOpenAnimationEnd();
            }
        }

        [SkipRename]
        public void RaiseOnClick()
        {			
            if (OnClick != null)
			{
				OnClick(this);
			}
        }
    }
}
