/*
 * Shows the auto-play panel by activating its GameObject, playing start and stop sounds, and
 * keeping the screen awake while it is open. Showing only enables or disables the Canvas, so
 * Activated stays true while the panel is hidden. AnimationEnd runs the callback passed to the
 * latest Open.
 */
using Beebyte.Obfuscator;
using System;
using UnityEngine;

namespace TorveRo.UI
{
    public class AutoPlay : MonoBehaviour
    {
        [SerializeField]
        private SoundPlayer soundPlayer;

        private Canvas canvas;

        private Action animationEndCallback;

        public bool Activated
        {
            get
            {
                return base.gameObject.activeSelf;
            }
        }

        public bool Showing
        {
            set
            {
                if (!this.canvas)
                {
                    this.canvas = base.GetComponent<Canvas>();
                }
                this.canvas.enabled = value;
            }
        }

        public void Open(Action a = null)
        {
            animationEndCallback = a;
            soundPlayer.PlayOneShot("autoPlay-start", null);
            // Close restores the system setting; until then the device stays awake.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            base.gameObject.SetActive(true);
        }

        public void Close()
        {
            soundPlayer.PlayOneShot("autoPlay-stop", null);
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Nothing in this class calls it. The stored callback stays set until the next Open
        /// replaces it, and passing null there clears it.
        /// </summary>
        [SkipRename]
        private void AnimationEnd()
        {
            if (animationEndCallback != null)
            {
                animationEndCallback();
            }
        }
    }
}
