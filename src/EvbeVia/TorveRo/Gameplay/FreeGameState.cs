/*
 * Runs the free-game bonus screen. When the state is entered it resets both selection panels and
 * both value displays, then lets the open/close animator's events drive the flow. SelectionProcess
 * moves a marker over the repetition positions and then the multiplication positions on a timer.
 * Button 7 or an expiring countdown picks the current panel, and each pick draws a value from the
 * free-game raffler and plays a short blink. When both panels are picked, FinishProcess starts the
 * free-game controller and plays "Close", and the next animation-end event switches to the
 * show-prizes state. currentSelection is shared by the coroutine, Button7Click and Select, and
 * null means no pick is possible.
 */
using System.Collections;
using System.Collections.Generic;
using EvbeVia.TorveRo.Gameplay.FreeGame;
using EvbeVia.TorveRo.UI;
using EvbeVia.TorveRo.UI.FreeGame;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.Gameplay
{
    public class FreeGameState : State
    {
        /// <summary>
        /// State of one selectable panel: marker positions read from child transforms, the index
        /// the marker sits on, whether the panel has been picked, and the drawn value stored as an
        /// int.
        /// </summary>
        [System.Serializable]
        public abstract class Selection
        {
            [System.Serializable]
            public class Result
            {
                public GameObject gameObject;
            }

            public Canvas backgroundCanvas;
            public RectTransform marker;
            public Transform markerPositionsRoot;

            /// <summary>
            /// Filled once in Reset from the world positions of markerPositionsRoot's children.
            /// SelectionProcess indexes it with current, so it needs at least one entry.
            /// </summary>
            [HideInInspector]
            public List<Vector3> markerPositions;
            [HideInInspector]
            public bool selected;
            /// <summary>
            /// Index into markerPositions. SelectionProcess advances it and wraps it to 0 after the
            /// last position.
            /// </summary>
            [HideInInspector]
            public int current;
            /// <summary>
            /// The drawn Repetition or Multiplication cast to int. FinishProcess passes it to
            /// freeGameController.Start.
            /// </summary>
            [HideInInspector]
            public int selectedValue;

            public virtual void Reset()
            {
                // Positions are collected only while the list is empty, so later Resets on
                // re-entry keep the first set instead of appending duplicates. The positions are
                // world positions at the moment of that first call.
                if (markerPositions.Count == 0)
                {
                    for (int i = 0; i < markerPositionsRoot.childCount; i++)
                    {
                        markerPositions.Add(markerPositionsRoot.GetChild(i).position);
                    }
                }

                selected = false;
                current = 0;
                // FinishProcess turns overrideSorting on, and clearing it here undoes that before
                // the next round.
                backgroundCanvas.overrideSorting = false;
                marker.gameObject.SetActive(false);
            }
        }

        [System.Serializable]
        public class RepetitionSelection : Selection
        {
            [System.Serializable]
            public class RepetitionResult : Result
            {
                public Repetition repetition;
            }

            public List<RepetitionResult> results;

            public override void Reset()
            {
                base.Reset();
                // Hides every result object so that only the one for the next draw is shown.
                results.ForEach(result => result.gameObject.SetActive(false));
            }

            /// <summary>
            /// Returns the object of the first result whose repetition equals value. If none
            /// matches, List.Find returns null and reading gameObject throws.
            /// </summary>
            public GameObject GetResult(Repetition value)
            {
                Repetition repetition = value;
                return results.Find(result => result.repetition == repetition).gameObject;
            }
        }

        [System.Serializable]
        public class MultiplicationSelection : Selection
        {
            [System.Serializable]
            public class MultiplicationResult : Result
            {
                public Multiplication multiplication;
            }

            public List<MultiplicationResult> results;

            public override void Reset()
            {
                base.Reset();
                results.ForEach(result => result.gameObject.SetActive(false));
            }

            /// <summary>
            /// Same lookup as in RepetitionSelection, keyed by Multiplication; throws if no result
            /// matches.
            /// </summary>
            public GameObject GetResult(Multiplication value)
            {
                Multiplication multiplication = value;
                return results.Find(result => result.multiplication == multiplication).gameObject;
            }
        }

        /// <summary>
        /// Display of the drawn repetition count: a question-mark object shown until the pick, then
        /// text that blinks between two fonts.
        /// </summary>
        [System.Serializable]
        public class RepetitionsValue
        {
            public GameObject interrogations;
            public Text text;
            public Font mainFont;
            public Font secondaryFont;

            public void Reset()
            {
                interrogations.SetActive(true);
                text.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Display of the drawn multiplier. sprites is indexed by the value minus one, so
        /// sprites[0] belongs to value 1.
        /// </summary>
        [System.Serializable]
        public class MultiplicationsValue
        {
            public GameObject interrogations;
            public Image image;
            public Sprite[] sprites;

            public void Reset()
            {
                interrogations.SetActive(true);
                image.gameObject.SetActive(false);
            }
        }

        [SerializeField]
        private PresentationAnimationNotifier openClose;

        [SerializeField]
        private RepetitionSelection repetitions;
        [SerializeField]
        private MultiplicationSelection multiplications;
        [SerializeField]
        private RepetitionsValue repetitionsValue;
        [SerializeField]
        private MultiplicationsValue multiplicationsValue;

        /// <summary>
        /// Seconds the marker stays on each position before it advances. With 0.8 and five
        /// positions, one sweep of a panel takes about 4 seconds.
        /// </summary>
        [SerializeField]
        private float selectionInterval = 0.8f;

        private Selection currentSelection;
        private State showPrizesState;

        /// <summary>
        /// Subscribes once to the presentation's events. showPrizesState is the ShowPrizesState on
        /// the same GameObject and becomes the next state.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            openClose.OnChangeBackground += Presentation_OnChangeBackground;
            openClose.OnStartReveal += Presentation_OnStartReveal;
            openClose.OnAnimationEnd += Presentation_OnAnimationEnd;
            showPrizesState = GetComponent<ShowPrizesState>();
        }

        /// <summary>
        /// Runs on every entry into the state. It re-enables the open/close animator so its events
        /// can drive the flow, and keeps the title animator off until selection starts.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            DisableAllButtons();
            references.freeGameRoot.SetActive(true);
            references.freeGameCurrentRepetitions.text = "0";
            openClose.GetComponent<Animator>().enabled = true;
            references.freeGameTitleAnimator.enabled = false;
            currentSelection = null;
            UpdatePrizeLineNumbers();
            repetitions.Reset();
            multiplications.Reset();
            repetitionsValue.Reset();
            multiplicationsValue.Reset();
        }

        /// <summary>
        /// Enables line numbers 1–25 up to the current line bet and disables the rest. For example,
        /// index 3 gives 10 lines, so numbers 1–10 are enabled and 11–25 disabled; an unknown index
        /// gives 0, which disables all 25.
        /// </summary>
        private void UpdatePrizeLineNumbers()
        {
            int prizeLinesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            List<PrizeLineNumberUpdate> list = new List<PrizeLineNumberUpdate>();
            for (int i = 1; i <= 25; i++)
            {
                list.Add(new PrizeLineNumberUpdate { number = i, newState = (i > prizeLinesBet) ? PrizeLineNumber.State.Disabled : PrizeLineNumber.State.Enabled });
            }
            references.prizeLineNumbersController.UpdateState(list);
        }

        /// <summary>
        /// Called when the presentation changes the background; it shows button 7 above the other
        /// elements and makes it usable for picking.
        /// </summary>
        private void Presentation_OnChangeBackground()
        {
            references.bottomElements.ShowButton7Above = true;
            references.buttons.button7.Interactable = true;
        }

        private void Presentation_OnStartReveal()
        {
            references.soundPlayer.PlayLoop("freegame-selection-loop");
        }

        /// <summary>
        /// This event fires both after the opening animation and after the "Close" played by
        /// FinishProcess, and the two selected flags tell the two apart. Until both panels are
        /// picked, it starts selection with a countdown of 10 whose callback is Select. Once both
        /// are picked, it moves on to the show-prizes state.
        /// </summary>
        private void Presentation_OnAnimationEnd()
        {
            if (!repetitions.selected || !multiplications.selected)
            {
                openClose.GetComponent<Animator>().enabled = false;
                references.freeGameTitleAnimator.enabled = true;
                references.message.StartCountDown(Message.Text.SelectOne, 10, Select);
                StartCoroutine(SelectionProcess());
            }
            else
            {
                ChangeState(showPrizesState);
            }
        }

        /// <summary>
        /// Starts on the repetitions panel. Each pass places the marker, plays a tick, then waits
        /// selectionInterval.
        /// </summary>
        private IEnumerator SelectionProcess()
        {
            currentSelection = repetitions;
            currentSelection.marker.gameObject.SetActive(true);

            while (true)
            {
                currentSelection.marker.position = currentSelection.markerPositions[currentSelection.current];
                references.soundPlayer.PlayOneShot("freegame-selection");

                // The wait is polled frame by frame instead of using WaitForSeconds, so a pick
                // made mid-interval ends the wait on the next frame.
                for (float timePassed = 0f; timePassed < selectionInterval; timePassed += Time.deltaTime)
                {
                    if (currentSelection.selected)
                    {
                        break;
                    }
                    yield return null;
                }

                if (currentSelection.selected)
                {
                    references.soundPlayer.PlayOneShot("freegame-select-beep");
                    // After a pick the loop turns to the other panel. If that panel is already
                    // picked, both are done and the loop ends. Otherwise a countdown of 3 starts
                    // for it, and the picked panel's marker stays visible on its chosen position.
                    Selection selection = currentSelection == multiplications ? repetitions : (Selection)multiplications;
                    if (selection.selected)
                    {
                        break;
                    }
                    currentSelection = selection;
                    currentSelection.marker.gameObject.SetActive(true);
                    references.message.StartCountDown(Message.Text.SelectOne, 3, Select);
                }
                else
                {
                    // With no pick, the marker advances. Past the last position it wraps to 0 and
                    // hands over to the other panel if that one is unpicked. For example, with
                    // four positions the index runs 0,1,2,3, wraps to 0, and the marker moves to
                    // the other panel.
                    currentSelection.current++;
                    if (currentSelection.current > currentSelection.markerPositions.Count - 1)
                    {
                        currentSelection.current = 0;
                        Selection selection = currentSelection == multiplications ? repetitions : (Selection)multiplications;
                        if (!selection.selected)
                        {
                            currentSelection.marker.gameObject.SetActive(false);
                            currentSelection = selection;
                            currentSelection.marker.gameObject.SetActive(true);
                        }
                    }
                }
            }

            StartCoroutine(FinishProcess());
        }

        /// <summary>
        /// Hands both drawn values to the free-game controller and turns on the free-game sprites
        /// and prizes. Clearing currentSelection stops button 7 from picking. After one second it
        /// raises both panels' sorting, hides the markers and plays "Close", whose end event leads
        /// to the show-prizes state.
        /// </summary>
        private IEnumerator FinishProcess()
        {
            references.freeGameController.Start(repetitions.selectedValue, multiplications.selectedValue);
            references.slotsController.ShowFreeGameSprites = true;
            UpdateFreeGamePrizes();
            references.buttons.button7.Interactable = false;
            currentSelection = null;
            references.message.TextVisible = false;
            yield return new WaitForSeconds(1f);
            repetitions.backgroundCanvas.overrideSorting = true;
            multiplications.backgroundCanvas.overrideSorting = true;
            repetitions.marker.gameObject.SetActive(false);
            multiplications.marker.gameObject.SetActive(false);
            Animator animator = openClose.GetComponent<Animator>();
            animator.enabled = true;
            animator.Play("Close");
        }

        /// <summary>
        /// Button 7 picks only while SelectionProcess has a current panel. currentSelection is null
        /// before the presentation ends and after FinishProcess.
        /// </summary>
        protected override void Button7Click()
        {
            base.Button7Click();
            if (currentSelection != null)
            {
                Select();
            }
        }

        /// <summary>
        /// Called from button 7 or when the countdown expires. Setting selected is what
        /// SelectionProcess sees on its next frame, and the reveal coroutine chosen matches the
        /// panel being picked.
        /// </summary>
        private void Select()
        {
            references.message.StopCountDown();
            currentSelection.selected = true;
            StartCoroutine((currentSelection == repetitions) ? SelectRepetitionProcess() : SelectMultiplicationProcess());
        }

        /// <summary>
        /// Draws a Repetition, stores it, and shows its result object. After 0.05 s the text
        /// blinks: the value in secondaryFont, then "0" in mainFont, four times. The last pass
        /// skips the "0", so the text ends on the value in mainFont.
        /// </summary>
        private IEnumerator SelectRepetitionProcess()
        {
            float startInterval = 0.05f;
            float toggleInterval = 0.15f;
            Repetition repetition = references.freeGameRaffler.GetRepetition();
            repetitions.selectedValue = (int)repetition;
            // The local shadows the field. The cast holds because Select starts this coroutine
            // only when currentSelection is repetitions.
            RepetitionSelection currentSelection = (RepetitionSelection)this.currentSelection;
            currentSelection.GetResult(repetition).SetActive(true);
            yield return new WaitForSeconds(startInterval);
            repetitionsValue.interrogations.SetActive(false);
            repetitionsValue.text.gameObject.SetActive(true);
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

        /// <summary>
        /// Draws a Multiplication and picks its sprite by value minus one; for example, value 3
        /// uses sprites[2]. The image and the question marks then swap three times at 0.15 s, and
        /// the break at i == 3 leaves the image shown.
        /// </summary>
        private IEnumerator SelectMultiplicationProcess()
        {
            float toggleInterval = 0.15f;
            Multiplication multiplication = references.freeGameRaffler.GetMultiplication();
            multiplications.selectedValue = (int)multiplication;
            MultiplicationSelection currentSelection = (MultiplicationSelection)this.currentSelection;
            currentSelection.GetResult(multiplication).SetActive(true);
            multiplicationsValue.image.sprite = multiplicationsValue.sprites[multiplications.selectedValue - 1];
            for (int i = 0; i < 4; i++)
            {
                multiplicationsValue.interrogations.SetActive(false);
                multiplicationsValue.image.gameObject.SetActive(true);
                if (i == 3)
                {
                    break;
                }
                yield return new WaitForSeconds(toggleInterval);
                multiplicationsValue.interrogations.SetActive(true);
                multiplicationsValue.image.gameObject.SetActive(false);
                yield return new WaitForSeconds(toggleInterval);
            }
        }
    }
}
