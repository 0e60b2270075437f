/*
 * Animates an on-screen remote that turns to each queued slot and presses it. Show stores the
 * queue and callback and activates root. When root's end notifier fires, AnimationProcess runs
 * Rotate then Blink for each target, and Blink starts that slot's TV through SlotsController.
 * After the last target it hides root, starts the TV fade-outs and calls the finish callback once
 * they complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.FreeGame
{
    public class RemoteControl : MonoBehaviour
    {
        [SerializeField] private SlotsController slotsController;
        [SerializeField] private SoundPlayer soundPlayer;
        [SerializeField] private GameObject root;
        [SerializeField] private Image image;
        [SerializeField] private float rotateInterval;
        [SerializeField] private float blinkInterval;
        [SerializeField] private List<Orientation> orientations;

        /// <summary>
        /// Index into orientations of the row the remote points at; Blink also reads it to tell
        /// whether the remote has moved.
        /// </summary>
        int current;
        SlotInfo target;
        Queue<SlotInfo> targets;
        Action onFinish;

        private void Awake()
        {
            root.GetComponent<AnimationEndNotifier>().OnAnimationEnd += Remote_OnAnimationEnd;
        }

        public struct SlotInfo
        {
            public int line;
            public int row;
        }

        public void Show(Queue<SlotInfo> a, Action b = null)
        {
            targets = a;
            // The first target is taken here, so the queue must hold at least one entry or Dequeue
            // throws.
            target = targets.Dequeue();
            onFinish = b;
            root.SetActive(true);
            soundPlayer.PlayOneShot("freegame-remote-control-enter", null);
        }

        private void Remote_OnAnimationEnd()
        {
            StartCoroutine(AnimationProcess());
        }

        IEnumerator AnimationProcess()
        {
            // Every run starts from orientation 2, so the list needs at least three entries and
            // each target row must be a valid index.
            current = 2;
            image.sprite = orientations[current].off;

            while (true)
            {
                yield return StartCoroutine(Rotate());
                yield return StartCoroutine(Blink());

                if (targets.Count > 0)
                    target = targets.Dequeue();
                else
                {
                    yield return new WaitForSeconds(.6f);
                    StopAllCoroutines();
                    root.SetActive(false);
                    slotsController.StartFreeGameTVFadeOuts(() =>
                    {
                        // onFinish is cleared after it runs, so the same callback cannot be called
                        // twice.
                        onFinish?.Invoke();
                        onFinish = null;
                    });
                }
            }
        }

        IEnumerator Rotate()
        {
            if (target.row == current)
                yield break;
            while (true)
            {
                // Steps one row at a time toward the target. From 2 to 0 it shows 1, waits
                // rotateInterval, then shows 0 and stops without a final wait.
                current = target.row <= current ? current - 1 : current + 1;
                image.sprite = orientations[current].off;
                if (current == target.row)
                    break;
                yield return new WaitForSeconds(rotateInterval);
            }
        }

        IEnumerator Blink()
        {
            soundPlayer.PlayOneShot("freegame-remote-control-press", null);
            slotsController.StartFreeGameTV(target.line, target.row);

            // After the press, four toggles spaced blinkInterval apart switch the sprite on, off,
            // on, off. A press therefore takes five intervals (1 s at 0.2 s) and ends on the off
            // sprite.
            yield return new WaitForSeconds(blinkInterval);
            var toggleRemainder = 4;
            while (toggleRemainder > 0)
            {
                var timePassed = 0f;
                // Polls each frame instead of waiting a fixed time, so it can stop as soon as
                // current no longer matches the target row.
                while (timePassed < blinkInterval && current == target.row)
                {
                    yield return null;
                    timePassed += Time.deltaTime;
                }
                if (current != target.row)
                    yield break;
                var orientation = orientations[current];
                image.sprite = image.sprite != orientation.on ? orientation.on : orientation.off;
                toggleRemainder--;
            }
        }

        [Serializable]
        public class Orientation
        {
            public Sprite off;
            public Sprite on;
        }
    }
}
