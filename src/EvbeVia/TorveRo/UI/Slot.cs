/*
 * Shows one cell of a slot grid. The cell can show a cycling figure animation, a fixed figure
 * sprite with an animated border, a fixed sprite with no border, or a dimmed sprite, plus a
 * looping TV overlay that can later fade out. SetState stores the requested state and figure, then
 * calls the helper for that state, which starts or stops the figure and border coroutines as
 * needed. Because the state is stored, setting ShowFreeGameSprites can apply it again with the
 * free-game sprites. The sprite lists must be assigned through the setters before the first
 * SetState, and the TV overlay runs on its own coroutine with a phase value that other cells can
 * copy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TorveRo.Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class SlotMilionario : MonoBehaviour
    {
        /// <summary>
        /// Values are implicit from Choosing = 0 to Dimmed = 4, so Normal equals Chosen (1) and
        /// Shadowed equals Blinking (2), and SetState handles each alias in the same case as the
        /// state it equals.
        /// </summary>
        public enum State
        {
            Choosing,
            Chosen,
            Blinking,
            BlinkingAnimating,
            Dimmed,
            // Names the TorveRo states use: a plain figure, and a figure of an earned prize (bordered).
            Normal = Chosen,
            Shadowed = Blinking
        }

        /// <summary>
        /// Indexed by the Figure value cast to int, so the list order must match the Figure enum's
        /// underlying values.
        /// </summary>
        public List<SlotsController.FigureSprites> FiguresSprites { private get; set; }
        public List<Sprite> ChoosingSprites { private get; set; }
        public List<Sprite> ChoosingFreeGameSprites { private get; set; }
        public List<Sprite> BorderSprites { private get; set; }
        public List<Sprite> FreeGameTVAnimatingSprites { private get; set; }
        public List<Sprite> FreeGameTVFadeOutSprites { private get; set; }

        public bool ShowFreeGameSprites
        {
            get { return showFreeGameSprites; }
            set
            {
                // Applying the state again repeats its helper: a Choosing cell restarts on a new
                // random frame of the other choosing list, and a Chosen or Blinking cell switches
                // between chosen and chosenFreeGame.
                showFreeGameSprites = value;

                // If boards are updated during FreeGame Click, it needs to change the state 
                SetState(currentState, currentFigure); 
            }
        }

        /// <summary>
        /// Phase of the TV loop, kept between 0 and 1; the controller reads it from one cell and
        /// passes it to another so their overlays run in step.
        /// </summary>
        public float FreeGameTVAnimatingTime
        {
            get
            {
                return freeGameTVAnimatingTime;
            }
            set
            {
                freeGameTVAnimatingTime = value;
            }
        }

        private Image image;
        private Image borderImage;
        private Image freeGameTVImage;
        /// <summary>
        /// Each coroutine handle is null whenever its animation is not running, which the Stop
        /// methods use to do nothing when called twice.
        /// </summary>
        private Coroutine figureAnimationCoroutine;
        /// <summary>
        /// AnimateFigure reads this list and index on every frame, so StartFigureAnimation can
        /// redirect a running animation without restarting it.
        /// </summary>
        private List<Sprite> figureAnimationSprites;
        private int figureAnimationSpriteIndex;
        private Coroutine borderAnimationCoroutine;
        private Coroutine freeGameTVCoroutine;
        private bool showFreeGameSprites;
        private State currentState;
        private Figure currentFigure;
        private float freeGameTVAnimatingTime;

        private void Awake()
        {
            image = GetComponent<Image>();
            // Relies on the hierarchy order: child 0 holds the border image and child 1 holds the
            // TV overlay image.
            borderImage = transform.GetChild(0).GetComponent<Image>();
            // The border stays hidden until a Blinking state starts its animation.
            borderImage.enabled = false;
            freeGameTVImage = transform.GetChild(1).GetComponent<Image>();
        }

        private void StopAllAnimations()
        {
            StopFigureAnimation();
            StopBorderAnimation();
        }

        private void StartFigureAnimation(List<Sprite> sprites, int spriteIndex = 0)
        {
            figureAnimationSprites = sprites;
            figureAnimationSpriteIndex = spriteIndex;
            // If the coroutine is already running, only the list and index change, and the running
            // loop shows the new frames from its next step, so there is never a second figure
            // coroutine.
            if (figureAnimationCoroutine == null)
                figureAnimationCoroutine = StartCoroutine(AnimateFigure());
        }

        private void StopFigureAnimation()
        {
            if (figureAnimationCoroutine == null)
                return;
            StopCoroutine(figureAnimationCoroutine);
            figureAnimationCoroutine = null;
        }

        private IEnumerator AnimateFigure()
        {
            while (true)
            {
                image.sprite = figureAnimationSprites[figureAnimationSpriteIndex];
                yield return new WaitForSeconds(0.03f);
                // Advances about every 0.03 seconds and wraps with modulo; for example, with 8
                // sprites, index 7 goes back to 0.
                figureAnimationSpriteIndex = (figureAnimationSpriteIndex + 1) % figureAnimationSprites.Count;
            }
        }

        private void StartBorderAnimation()
        {
            // Restarting means every call to Blinking shows the border from its first frame again.
            if (borderAnimationCoroutine != null)
                StopBorderAnimation();
            borderImage.enabled = true;
            borderAnimationCoroutine = StartCoroutine(AnimateBorder());
        }

        private void StopBorderAnimation()
        {
            if (borderAnimationCoroutine == null)
                return;
            StopCoroutine(borderAnimationCoroutine);
            borderAnimationCoroutine = null;
            // The border is hidden only when an animation was running; otherwise it keeps whatever
            // enabled state it already had.
            borderImage.enabled = false;
        }

        private IEnumerator AnimateBorder()
        {
            var index = 0;
            while (true)
            {
                borderImage.sprite = BorderSprites[index];
                yield return new WaitForSeconds(0.03f);
                index = (index + 1) % BorderSprites.Count;
            }
        }

        /// <summary>
        /// The figure defaults to GameShow, and the Choosing state ignores it.
        /// </summary>
        public void SetState(State state, Figure figure = Figure.GameShow)
        {
            currentState = state;
            currentFigure = figure;

            switch (currentState)
            {
                case State.Choosing:
                    SetChoosing();
                    break;

                case State.Chosen:
                    SetChosen((int) figure);
                    break;
                
                case State.Blinking:
                    SetBlinking((int) figure);
                    break;
                
                case State.BlinkingAnimating:
                    SetBlinkingAnimating((int) figure);
                    break;
                
                case State.Dimmed:
                    SetDimmed((int) figure);
                    break;
            }
        }

        private void SetChoosing()
        {
            StopBorderAnimation();

            List<Sprite> choosingSprites = ShowFreeGameSprites ? ChoosingFreeGameSprites : ChoosingSprites;
            // Gives each cell a random starting frame so the cells do not spin in unison; with 10
            // sprites and a random value of 0.37, the animation starts at frame 3.
            var startIndex = (int) (choosingSprites.Count * Random.Range(0f, 1f));
            StartFigureAnimation(choosingSprites, startIndex);
        }

        private void SetChosen(int figureIndex)
        {
            StopAllAnimations();
            // Stops the border as well, so a cell leaving Blinking shows the plain chosen sprite.
            image.sprite = GetChosenSprite(figureIndex);
        }

        private void SetBlinking(int figureIndex)
        {
            StopFigureAnimation();
            StartBorderAnimation();
            image.sprite = GetChosenSprite(figureIndex);
        }

        private void SetBlinkingAnimating(int figureIndex)
        {
            StopBorderAnimation();
            // Shows the figure's own animating frames from frame 0 and hides the border.
            StartFigureAnimation(FiguresSprites[figureIndex].animating);
        }

        private void SetDimmed(int figureIndex)
        {
            StopAllAnimations();
            image.sprite = FiguresSprites[figureIndex].dimmed;
        }

        public void StartFreeGameTV(float startTime)
        {
            StopFreeGameTVCoroutine();
            // Any running overlay loop is stopped first, so each cell runs at most one tracked
            // loop.
            freeGameTVCoroutine = StartCoroutine(AnimateFreeGameTV(startTime));
        }

        IEnumerator AnimateFreeGameTV(float startTime)
        {
            freeGameTVImage.gameObject.SetActive(true);
            freeGameTVAnimatingTime = startTime;
            const float animationSpeed = 1.52f;
            while (true)
            {
                // Maps the phase to a frame; with 20 sprites, a phase of 0.5 shows frame 10.
                var frame = (int) Mathf.Lerp(0f, FreeGameTVAnimatingSprites.Count, freeGameTVAnimatingTime);
                freeGameTVImage.sprite = FreeGameTVAnimatingSprites[frame];
                // At 1.52 phase units per second, one full cycle takes about 0.66 seconds, and
                // subtracting 1 keeps the phase continuous across the wrap.
                freeGameTVAnimatingTime += Time.deltaTime * animationSpeed;
                if (freeGameTVAnimatingTime > 1f)
                    freeGameTVAnimatingTime -= 1f;
                yield return null;
            }
        }

        public void StartFreeGameTVFadeOut(System.Action onFinish)
        {
            StopFreeGameTVCoroutine();
            StartCoroutine(FadeOutFreeGameTV(onFinish));
        }

        IEnumerator FadeOutFreeGameTV(System.Action onFinish)
        {
            // Plays each fade-out frame once, 0.047 seconds apart; the modulo never wraps because
            // the loop ends on the last frame.
            for (var i = 0; ; i = (i + 1) % FreeGameTVFadeOutSprites.Count)
            {
                freeGameTVImage.sprite = FreeGameTVFadeOutSprites[i];
                if (i == FreeGameTVFadeOutSprites.Count - 1)
                {
                    // On the last frame the overlay is hidden at once and the callback runs, with
                    // no further wait.
                    freeGameTVImage.gameObject.SetActive(false);
                    if (onFinish != null)
                        onFinish();
                    yield break;
                }
                yield return new WaitForSeconds(0.047f);
            }
        }

        private void StopFreeGameTVCoroutine()
        {
            if (freeGameTVCoroutine == null)
                return;
            StopCoroutine(freeGameTVCoroutine);
            freeGameTVCoroutine = null;
        }

        private Sprite GetChosenSprite(int figureIndex)
        {
            // Picks the free-game version of the figure while ShowFreeGameSprites is set.
            return ShowFreeGameSprites
                ? FiguresSprites[figureIndex].chosenFreeGame
                : FiguresSprites[figureIndex].chosen;
        }
    }
}
