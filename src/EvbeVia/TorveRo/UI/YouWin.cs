/*
 * Shows one of two prize panels, a woman variant or a man variant, each with its own root object
 * and reward text, and plays or stops the sounds that go with it. The panel last passed to Show is
 * kept in currentReferences, which Opened, Reward and Close all read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class YouWin : MonoBehaviour
    {
        private const string SOUND_WOMAN_START = "youwin-woman-start";
        private const string SOUND_MAN_START = "youwin-man-start";
        private const string SOUND_MAN_LOOP = "youwin-man-loop";

        [Serializable]
        public class References
        {
            public GameObject root;
            public Text rewardText;
        }

        public bool Opened
        {
            // This is false before any panel has been shown, and false after Close hides the
            // current root.
            get { return currentReferences != null && currentReferences.root.activeSelf; }
        }

        public int Reward
        {
            set
            {
                // A reward set while no panel is open is dropped and is not kept for later.
                if (Opened)
                    currentReferences.rewardText.text = value.ToString();
            }
        }

        [SerializeField] private References woman;
        [SerializeField] private References man;
        [SerializeField] private SoundPlayer soundPlayer;
        private References currentReferences;

        public void ShowWoman()
        {
            Show(woman);
            // Any great prize sound still playing is cut off before the panel's own sound starts.
            StopGreatPrizeSound();
            soundPlayer.PlayOneShot(SOUND_WOMAN_START, null);
        }

        public void ShowMan()
        {
            Show(man);
            StopGreatPrizeSound();
            soundPlayer.PlayOneShot(SOUND_MAN_START, delegate
            {
                // The loop starts only if the panel is still open when the start sound's callback
                // runs, so closing during the start sound prevents it.
                if (Opened)
                {
                    soundPlayer.PlayLoop(SOUND_MAN_LOOP);
                }
            });
        }

        private void StopGreatPrizeSound()
        {
            soundPlayer.StopOneShot("greatPrize-start");
            soundPlayer.StopLoop("greatPrize-loop");
        }

        public void Close()
        {
            if (!Opened)
                return;
            currentReferences.root.SetActive(false);
            // Only the woman panel has a single start sound; the man panel also needs its loop
            // stopped.
            if (currentReferences == woman)
                soundPlayer.StopOneShot(SOUND_WOMAN_START);
            else
            {
                soundPlayer.StopOneShot(SOUND_MAN_START);
                soundPlayer.StopLoop(SOUND_MAN_LOOP);
            }
        }

        private void Show(References references)
        {
            currentReferences = references;
            currentReferences.root.SetActive(true);
        }
    }
}
