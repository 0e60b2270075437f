/*
 * Plays a remote-control animation that points at a queue of slots one after another and switches
 * on each slot's TV. Show stores the queue and the callback, then activates the root. When the
 * root's entry animation reports its end, AnimationProcess takes over: it rotates the remote row
 * by row toward each target, presses and blinks, then dequeues the next target. After the last
 * target it hides the root, starts the TV fade-outs and calls the finish callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.FreeGame
{
    public class RemoteControl : MonoBehaviour
    {
        [SerializeField]
        private SlotsController slotsController = null;

        [SerializeField]
        private SoundPlayer soundPlayer = null;

        [SerializeField]
        private GameObject root = null;

        [SerializeField]
        private Image image = null;

        [SerializeField]
        private float rotateInterval;

        [SerializeField]
        private float blinkInterval;

        [SerializeField]
        private List<Orientation> orientations = null;

        /// <summary>
        /// Index into orientations for the row the remote currently points at. Rotate moves it and
        /// Blink watches it.
        /// </summary>
        private int current;

        private SlotInfo target;

        private Queue<SlotInfo> targets;

        private Action onFinish;

        private void Awake()
        {
            root.GetComponent<AnimationEndNotifier>().OnAnimationEnd += Remote_OnAnimationEnd;
        }

        public void Show(Queue<SlotInfo> a, Action b = null)
        {
            targets = a;
            // The first target is taken here, so the queue must hold at least one entry. Dequeue
            // on an empty Queue throws InvalidOperationException.
            target = targets.Dequeue();
            onFinish = b;
            root.SetActive(true);
            soundPlayer.PlayOneShot("freegame-remote-control-enter", null);
        }

        private void Remote_OnAnimationEnd()
        {
            StartCoroutine(AnimationProcess());
        }

        private IEnumerator AnimationProcess()
        {
            // Every run starts pointing at orientation 2, showing its off sprite.
            current = 2;
            image.sprite = orientations[current].off;

            for (; ; )
            {
                yield return StartCoroutine(Rotate());
                yield return StartCoroutine(Blink());

                if (targets.Count > 0)
                {
                    target = targets.Dequeue();
                }
                else
                {
                    yield return new WaitForSeconds(.6f);
                    // This also stops the current coroutine, but only at its next yield. The
                    // statements below still run, and the loop never resumes.
                    StopAllCoroutines();
                    root.SetActive(false);

                    slotsController.StartFreeGameTVFadeOuts(() =>
                        {
                            if (onFinish != null)
                            {
                                onFinish();
                            }

                            // Cleared after the call so the callback runs at most once per Show.
                            onFinish = null;
                        });
                }
            }
        }

        private IEnumerator Rotate()
        {
            if (target.row == current)
            {
                yield break;
            }

            for (; ; )
            {
                // Moves one index per iteration toward the target. From 2 to target 0, it shows 1,
                // waits rotateInterval, then shows 0 and stops without waiting.
                current = target.row <= current ? current - 1 : current + 1;
                image.sprite = orientations[current].off;

                if (current == target.row)
                {
                    break;
                }

                yield return new WaitForSeconds(rotateInterval);
            }
        }

        private IEnumerator Blink()
        {
            soundPlayer.PlayOneShot("freegame-remote-control-press", null);
            slotsController.StartFreeGameTV(target.line, target.row);

            yield return new WaitForSeconds(blinkInterval);

            // pisca 2x
            for (int toggleRemainder = 2 * 2; toggleRemainder > 0;)
            {
                // espera um tempo, checando se o botao foi mudado durante a espera
                float timePassed = 0;
                while (timePassed < blinkInterval && current == target.row)
                {
                    yield return null;
                    timePassed += Time.deltaTime;
                }

                // se o botao foi mudado, sai da corotina
                if (current != target.row)
                {
                    yield break;
                }

                var orientation = orientations[current];
                // Four toggles starting from the off sprite go on, off, on, off, so the button
                // ends in its off state.
                image.sprite = image.sprite == orientation.on ? orientation.off : orientation.on;
                --toggleRemainder;
            }
        }

        [Serializable]
        public class Orientation
        {
            public Sprite off;
            public Sprite on;
        }

        public struct SlotInfo
        {
            public int line;
            /// <summary>
            /// Row selects both the orientation sprite and the rotation target; line and row
            /// together are passed to StartFreeGameTV.
            /// </summary>
            public int row;
        }
    }
}
