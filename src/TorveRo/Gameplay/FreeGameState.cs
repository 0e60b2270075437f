/*
 * Runs the free-game setup. An opening animation plays, then a marker steps through the repetition
 * and multiplier choices until the player presses button 7 or the countdown for that panel
 * expires. Each selection raffles its value through references.freeGameRaffler and plays a short
 * reveal. Once both values are chosen, FinishProcess starts references.freeGameController and
 * plays the closing animation. The same animation-end event handles both opening and closing, and
 * with both panels selected it hands over to ShowPrizesState. currentSelection is shared by the
 * coroutines and the button handler, and is null whenever button 7 must do nothing.
 */
using TorveRo.UI;
using TorveRo.UI.FreeGame;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay
{
    public class FreeGameState : State
    {
        [SerializeField] private PresentationAnimationNotifier openClose;
        [SerializeField] private RepetitionSelection repetitions;
        [SerializeField] private MultiplicationSelection multiplications;
        [SerializeField] private RepetitionsValue repetitionsValue;
        [SerializeField] private MultiplicationsValue multiplicationsValue;

        /// <summary>
        /// Seconds the marker rests on each position before moving on.
        /// </summary>
        [SerializeField] private float selectionInterval = 0.8f;

        private Selection currentSelection;
        /// <summary>
        /// Taken from the ShowPrizesState on the same GameObject, and entered after the closing
        /// animation ends.
        /// </summary>
        private State showPrizesState;

        protected override void Awake()
        {
            base.Awake();
            openClose.OnChangeBackground += Presentation_OnChangeBackground;
            openClose.OnStartReveal += Presentation_OnStartReveal;
            openClose.OnAnimationEnd += Presentation_OnAnimationEnd;

            showPrizesState = GetComponent<ShowPrizesState>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            DisableAllButtons();

            references.freeGameRoot.SetActive(true);
            references.freeGameCurrentRepetitions.text = "0";

            var animator = openClose.GetComponent<Animator>();
            animator.enabled = true;

            references.freeGameTitleAnimator.enabled = false;

            // With no current selection, button 7 is ignored until SelectionProcess starts.
            currentSelection = null;

            UpdatePrizeLineNumbers();

            repetitions.Reset();
            multiplications.Reset();
            repetitionsValue.Reset();
            multiplicationsValue.Reset();
        }

        private void UpdatePrizeLineNumbers()
        {
            var numberOfLines = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            var updates = new List<PrizeLineNumberUpdate>();

            for (int i = 1; i <= 25; i++)
            {
                updates.Add(new PrizeLineNumberUpdate { number = i, newState = i > numberOfLines ? PrizeLineNumber.State.Deactivated : PrizeLineNumber.State.Selected });
            }

            references.prizeLineNumbersController.UpdateState(updates);
        }

        private void Presentation_OnChangeBackground()
        {
            references.bottomElements.ShowButton7Above = true;
            references.buttons.button7.Interactable = true;
        }

        private void Presentation_OnStartReveal()
        {
            references.soundPlayer.PlayLoop("freegame-selection-loop");
        }

        private void Presentation_OnAnimationEnd()
        {
            // This handler runs after the opening animation and again after FinishProcess plays
            // Close. Only the second run finds both panels selected.
            if (!repetitions.selected || !multiplications.selected)
            {
                var animator = openClose.GetComponent<Animator>();
                animator.enabled = false;

                references.freeGameTitleAnimator.enabled = true;

                // Gives the player a 10-count to stop the marker on the first panel, with Select
                // passed as the countdown's callback.
                references.message.StartCountDown(Message.Text.SelectOne, 10, Select);

                StartCoroutine(SelectionProcess());
            }
            else
            {
                ChangeState(showPrizesState);
            }
        }

        private IEnumerator SelectionProcess()
        {
            currentSelection = repetitions;
            currentSelection.marker.gameObject.SetActive(true);

            // Each pass places the marker and then waits up to selectionInterval, checking every
            // frame whether Select has marked the panel, so a press takes effect on the next
            // frame.
            while (true)
            {
                currentSelection.marker.position = currentSelection.markerPositions[currentSelection.current];

                references.soundPlayer.PlayOneShot("freegame-selection");

                var timePassed = 0f;

                while (timePassed < selectionInterval)
                {
                    if (currentSelection.selected)
                        break;

                    yield return null;

                    timePassed += Time.deltaTime;
                }

                if (currentSelection.selected)
                {
                    references.soundPlayer.PlayOneShot("freegame-select-beep");

                    // After one panel is chosen, the marker moves to the other panel, which gets a
                    // shorter 3-count. The chosen panel's marker stays on its position until
                    // FinishProcess hides both.
                    Selection otherSelection = currentSelection == repetitions ? multiplications : repetitions;

                    if (otherSelection.selected)
                        break;

                    currentSelection = otherSelection;
                    currentSelection.marker.gameObject.SetActive(true);

                    references.message.StartCountDown(Message.Text.SelectOne, 3, Select);
                }
                else
                {
                    currentSelection.current++;

                    // Wrapping past the last position returns to 0 and, while the other panel is
                    // unselected, hands the marker over to it. With four positions, index 3 steps
                    // to 4, wraps to 0 and switches panels.
                    if (currentSelection.current > currentSelection.markerPositions.Count - 1)
                    {
                        currentSelection.current = 0;

                        Selection otherSelection = currentSelection == repetitions ? multiplications : repetitions;

                        if (!otherSelection.selected)
                        {
                            currentSelection.marker.gameObject.SetActive(false);
                            currentSelection = otherSelection;
                            currentSelection.marker.gameObject.SetActive(true);
                        }
                    }
                }
            }

            StartCoroutine(FinishProcess());
        }

        private IEnumerator FinishProcess()
        {
            // Starts the run with the raffled values; repetitions.selectedValue and
            // multiplications.selectedValue were set by the reveal coroutines.
            references.freeGameController.Start(repetitions.selectedValue, multiplications.selectedValue);
            references.slotsController.ShowFreeGameSprites = true;

            UpdateFreeGamePrizes();

            // Turning off button 7 and clearing currentSelection stop further presses from
            // reaching Select.
            references.buttons.button7.Interactable = false;
            currentSelection = null;
            references.message.TextVisible = false;

            yield return new WaitForSeconds(1);

            repetitions.backgroundCanvas.overrideSorting = true;
            multiplications.backgroundCanvas.overrideSorting = true;
            repetitions.marker.gameObject.SetActive(false);
            multiplications.marker.gameObject.SetActive(false);

            var animator = openClose.GetComponent<Animator>();
            animator.enabled = true;
            // When Close ends, Presentation_OnAnimationEnd sees both panels selected and changes
            // to showPrizesState.
            animator.Play("Close");
        }

        protected override void Button7Click()
        {
            base.Button7Click();

            if (currentSelection != null)
            {
                Select();
            }
        }

        private void Select()
        {
            references.message.StopCountDown();
            // Setting selected is what SelectionProcess polls to stop the marker and switch
            // panels.
            currentSelection.selected = true;

            // The reveal coroutine runs up to its first yield during this call, so it casts
            // currentSelection before SelectionProcess can switch panels.
            StartCoroutine(currentSelection == repetitions ? SelectRepetitionProcess() : SelectMultiplicationProcess());
        }

        private IEnumerator SelectRepetitionProcess()
        {
            float startInterval = 0.05f;
            float toggleInterval = 0.15f;

            var repetition = references.freeGameRaffler.GetRepetition();
            // The raffled value is stored as an int for FreeGameController.Start.
            repetitions.selectedValue = (int)repetition;

            var selection = (RepetitionSelection)currentSelection;
            selection.GetResult(repetition).SetActive(true);
            
            yield return new WaitForSeconds(startInterval);

            repetitionsValue.interrogations.SetActive(false);
            repetitionsValue.text.gameObject.SetActive(true);

            // The value flashes four times in the secondary font, with "0" in the main font
            // between flashes; the final pass skips the "0", so the value ends shown in the main
            // font.
            for (int i = 0; i < 4; i++)
            {
                repetitionsValue.text.font = repetitionsValue.secondaryFont;
                repetitionsValue.text.text = repetitions.selectedValue.ToString();
                yield return new WaitForSeconds(toggleInterval);

                repetitionsValue.text.font = repetitionsValue.mainFont;

                if (i != 3)
                {
                    repetitionsValue.text.text = "0";
                    yield return new WaitForSeconds(toggleInterval);
                }
            }
        }

        private IEnumerator SelectMultiplicationProcess()
        {
            float toggleInterval = 0.15f;

            var multiplication = references.freeGameRaffler.GetMultiplication();
            multiplications.selectedValue = (int)multiplication;

            var selection = (MultiplicationSelection)currentSelection;
            selection.GetResult(multiplication).SetActive(true);
            // Sprites are indexed from value 1, so a multiplier of 1 uses sprites[0].
            multiplicationsValue.image.sprite = multiplicationsValue.sprites[multiplications.selectedValue - 1];

            // The image alternates with the question marks, and the fourth pass breaks before
            // hiding it, so the image stays visible.
            for (int i = 0; i < 4; i++)
            {
                multiplicationsValue.interrogations.SetActive(false);
                multiplicationsValue.image.gameObject.SetActive(true);

                if (i == 3)
                    break;

                yield return new WaitForSeconds(toggleInterval);
                multiplicationsValue.interrogations.SetActive(true);
                multiplicationsValue.image.gameObject.SetActive(false);

                yield return new WaitForSeconds(toggleInterval);
            }
        }

        [Serializable]
        public abstract class Selection
        {
            [Serializable]
            public class Result
            {
                public GameObject gameObject;
            }

            public Canvas backgroundCanvas;
            public RectTransform marker;
            public Transform markerPositionsRoot;

            /// <summary>
            /// Filled from the children of markerPositionsRoot on the first Reset only, so repeated
            /// enables do not duplicate positions.
            /// </summary>
            [HideInInspector] public List<Vector3> markerPositions;
            [HideInInspector] public bool selected;
            [HideInInspector] public int current;
            [HideInInspector] public int selectedValue;

            public virtual void Reset()
            {
                if (markerPositions.Count == 0)
                {
                    for (int i = 0; i < markerPositionsRoot.childCount; i++)
                    {
                        markerPositions.Add(markerPositionsRoot.GetChild(i).position);
                    }
                }

                selected = false;
                current = 0;
                // FinishProcess turns sorting override on, so Reset turns it off again for the
                // next run.
                backgroundCanvas.overrideSorting = false;
                marker.gameObject.SetActive(false);
            }
        }

        [Serializable]
        public class RepetitionSelection : Selection
        {
            [Serializable]
            public class RepetitionResult : Result
            {
                public Gameplay.FreeGame.Repetition repetition;
            }

            public List<RepetitionResult> results;

            public override void Reset()
            {
                base.Reset();

                results.ForEach(a => a.gameObject.SetActive(false));
            }

            public GameObject GetResult(Gameplay.FreeGame.Repetition repetition)
            {
                // Find returns null when no entry matches, so every value the raffler can return
                // needs an entry in results.
                return results.Find(a => a.repetition == repetition).gameObject;
            }
        }

        [Serializable]
        public class MultiplicationSelection : Selection
        {
            [Serializable]
            public class MultiplicationResult : Result
            {
                public Gameplay.FreeGame.Multiplication multiplication;
            }

            public List<MultiplicationResult> results;

            public override void Reset()
            {
                base.Reset();
                results.ForEach(a => a.gameObject.SetActive(false));
            }

            public GameObject GetResult(Gameplay.FreeGame.Multiplication multiplication)
            {
                return results.Find(a => a.multiplication == multiplication).gameObject;
            }
        }

        [Serializable]
        public class RepetitionsValue
        {
            public GameObject interrogations;
            public Text text;
            public Font mainFont;
            public Font secondaryFont;

            /// <summary>
            /// Shows the question marks and hides the number until SelectRepetitionProcess reveals
            /// it.
            /// </summary>
            public void Reset()
            {
                interrogations.SetActive(true);
                text.gameObject.SetActive(false);
            }
        }

        [Serializable]
        public class MultiplicationsValue
        {
            public GameObject interrogations;
            public Image image;
            public Sprite[] sprites;

            /// <summary>
            /// Shows the question marks and hides the multiplier image until
            /// SelectMultiplicationProcess reveals it.
            /// </summary>
            public void Reset()
            {
                interrogations.SetActive(true);
                image.gameObject.SetActive(false);
            }
        }
    }
}
