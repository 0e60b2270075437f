/*
 * Runs the pre-spin setup state of a slot game. The player cycles the bet per line and the
 * prize-line count, sees the jackpot tiers for the resulting total stake (Aumento), and starts a
 * round by paying that stake before control passes to the ChoosingState component on the same
 * GameObject. Changes cascade through the setters: setting Bet or the line index recomputes
 * Aumento, and Aumento's setter recomputes the jackpot values, so the controller and the on-screen
 * fields move together. The first enable restores credits and the last bet and lines from the
 * databases and fills the reels at random. Later enables redraw the reels from the start raffler's
 * figures and clear earned prizes. Credits follow the player database through a listener that is
 * registered in Awake and removed in OnDestroy.
 */
using DG.Tweening;
using System;
using System.Collections;
using EvbeVia.TorveRo.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.Gameplay
{
    public class ConfigureState : State
    {
        [SerializeField]
        private GameObject storePopup;
        [SerializeField]
        private Integrator integrator;
        private State choosingState;
        [SerializeField]
        private int insertCreditsValue = 500;
        [SerializeField]
        private float timeToAutoPlay = 1.0f;
        private bool firstRound = true;
        private int lastCredits = -1;
        private const int MIN_BET = 5;
        private const int MAX_BET = 40;

        public int JackpotMax { get; set; }

        /// <summary>
        /// Reads come from the controller, while writes go to both the controller and the credits
        /// display, so one assignment keeps the two in step.
        /// </summary>
        private int Credits
        {
            get { return references.controller.Credits; }
            set
            {
                references.controller.Credits = value;
                references.creditsValue.Value = value;
            }
        }
        /// <summary>
        /// The setter saves the value as "LastBet", updates the label, then recomputes Aumento, so
        /// any bet change also refreshes the jackpot tiers.
        /// </summary>
        private int Bet
        {
            get { return references.controller.Bet; }
            set
            {
                Databases.TorveRo.SetInt("LastBet", value);
                references.controller.Bet = value;
                references.betText.text = value.ToString();
                UpdateAumento();
            }
        }
        private int PrizeLinesBetIndex { get { return references.controller.PrizeLinesBetIndex; } }
        private int PrizeLinesBet { get { return references.controller.PrizeLinesBet; } }
        private int Aumento
        {
            get { return references.controller.Aumento; }
            set
            {
                references.controller.Aumento = value;
                references.aumentoValue.Value = value;
                UpdateJackpot();
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // Button7Click hands this component to ChangeState once the stake is paid.
            choosingState = GetComponent<ChoosingState>();

            Databases.Player.RegisterIntUpdateListener("EvbeVia-Credits", PlayerDatabase_OnCreditsUpdate);
        }

        private void OnDestroy()
        {
            Databases.Player.UnregisterIntUpdateListener("EvbeVia-Credits", PlayerDatabase_OnCreditsUpdate);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            StartCoroutine(MessageProcess());

            references.leds.SetRunning();

            references.soundPlayer.StopAll();

            references.buttons.button2.SetSprite("Empty");
            references.buttons.button3.SetSprite("Help");
            references.buttons.button4.SetSprite("Lines");
            references.buttons.button7.SetSprite("Init");

            EnableAllButtons();

            // Stored values are only loaded once; after a finished round the state keeps the
            // in-memory bet and lines and just redraws the board.
            if (firstRound)
            {
                StartValues();
                SimulateLastRaffle();

                firstRound = false;
            }
            else
            {
                ResetAll();
            }

            if (references.autoPlay.Activated)
            {
                if (Credits >= Aumento)
                {
                    // AutoInit is invoked by name after the delay and checks again that the state
                    // is still enabled and auto-play is still on, because either may change during
                    // the wait.
                    Invoke("AutoInit", timeToAutoPlay);
                }
                else
                {
                    references.autoPlay.Close();
                    OnNoCredits();
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            references.message.StopToggle();
        }

        private IEnumerator MessageProcess()
        {
            // lastCredits is recorded right after the stake is paid, so equal credits on return
            // mean nothing was credited since and "Pierde" shows for a second. Because lastCredits
            // starts at -1, the first enable skips this.
            if (Credits == lastCredits)
            {
                references.message.CurrentText = Message.Text.Pierde;
                yield return new WaitForSeconds(1.0f);
            }

            references.message.StartToggle(new[] { Message.Text.PressInit, Message.Text.LineOrBet });
        }

        private void StartValues()
        {
            Credits = Databases.Player.GetInt("EvbeVia-Credits");

            var lastBet = Databases.TorveRo.GetInt("LastBet");
            // A stored zero is treated as no saved bet, so the bet falls back to MIN_BET (5).
            if (lastBet == 0) lastBet = MIN_BET;
            Bet = lastBet;

            var lastPrizeLinesIndex = Databases.TorveRo.GetInt("LastPrizeLinesBet");
            // Zero means nothing was saved. The default of 5 is the top of the 1 to 5 range that
            // Button4Click cycles through and the value Button6Click uses for maximum lines.
            if (lastPrizeLinesIndex == 0) lastPrizeLinesIndex = 5;
            // Passing false restores the value without showing the prize-line overlay at startup.
            SetPrizeLinesBetIndex(lastPrizeLinesIndex, false);
        }

        private void SimulateLastRaffle()
        {
            // The int overload of Random.Range excludes its upper bound, so indexes run from 0 to
            // count-1 and are cast straight to Figure for each of the 3 by 5 slots.
            var lengh = Enum.GetValues(typeof(Figure)).Length;
            var slotUpdates = new List<SlotUpdate>();
            for (int line = 0; line < 3; line++)
            {
                for (int row = 0; row < 5; row++)
                {
                    slotUpdates.Add(new SlotUpdate
                    {
                        line = line,
                        row = row,
                        newState = Slot.State.Chosen,
                        figure = (Figure)UnityEngine.Random.Range(0, lengh)
                    });
                }
            }
            references.slotsController.UpdateSlots(slotUpdates);
        }

        private void SetPrizeLinesBetIndex(int a, bool showLines)
        {
            // The index is saved and set on the controller first, because PrizeLinesBet is read
            // back from the controller on the next line and in UpdateAumento.
            Databases.TorveRo.SetInt("LastPrizeLinesBet", a);
            references.controller.PrizeLinesBetIndex = a;
            references.prizeLinesBetText.text = PrizeLinesBet.ToString();
            UpdateAumento();
            if (showLines)
            {
                references.prizeLinesController.Show(a);
                UpdatePrizeLineNumbers();
            }
        }

        private void UpdateAumento()
        {
            // For example, a bet of 10 with PrizeLinesBet 9 gives a stake of 90.
            Aumento = Bet * PrizeLinesBet;
        }

        private void UpdateJackpot()
        {
            // A JackpotMax of 0 falls back to 160000. Stakes under 50 give 0, 50 to 179 give half,
            // 180 to 259 give three quarters, and 260 or more give the full amount. Major is half
            // of grand and minor is half of major. For example, a stake of 200 gives 120000, 60000
            // and 30000.
            var grand = (float)(JackpotMax != 0 ? JackpotMax : 160000);

            if (Aumento < 50) grand = 0;
            else if (Aumento >= 50 && Aumento < 180) grand *= 0.5f;
            else if (Aumento >= 180 && Aumento < 260) grand *= 0.75f;

            var major = grand * 0.5f;
            var miner = major * 0.5f;

            // The casts to int truncate any fraction.
            references.controller.Grand = (int)grand;
            references.controller.Major = (int)major;
            references.controller.Minor = (int)miner;

            // With a stake under 50 there is no jackpot, so all three labels are hidden instead of
            // showing zeros.
            if (grand == 0)
            {
                references.grand.enabled = false;
                references.major.enabled = false;
                references.minor.enabled = false;
            }
            else
            {
                references.grand.enabled = true;
                references.major.enabled = true;
                references.minor.enabled = true;
                references.grand.text = grand.ToString();
                references.major.text = major.ToString();
                references.minor.text = miner.ToString();
            }
        }

        private void ResetAll()
        {
            ResetSlots();
            UpdatePrizeLineNumbers();
            references.controller.ClearEarnedPrizes();
        }

        private void ResetSlots()
        {
            // Figures are indexed [line, row], matching the 3 by 5 loop below.
            var figures = references.startRaffler.Current;
            var slotUpdates = new List<SlotUpdate>();
            for (int line = 0; line < 3; line++)
            {
                for (int row = 0; row < 5; row++)
                {
                    slotUpdates.Add(new SlotUpdate
                    {
                        line = line,
                        row = row,
                        newState = Slot.State.Chosen,
                        figure = figures[line, row]
                    });
                }
            }
            references.slotsController.UpdateSlots(slotUpdates);
        }

        private void UpdatePrizeLineNumbers()
        {
            var prizeLinesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            var prizeLineNumbersUpdates = new List<PrizeLineNumberUpdate>();
            // Line numbers 1 to 25 are shown only up to the current count. For example, with 9
            // lines, 1 to 9 are visible and 10 to 25 are hidden.
            for (int number = 1; number <= 25; number++)
            {
                prizeLineNumbersUpdates.Add(new PrizeLineNumberUpdate
                {
                    number = number,
                    newState = number > prizeLinesBet ? PrizeLineNumber.State.Hidden : PrizeLineNumber.State.Visible
                });
            }
            references.prizeLineNumbersController.UpdateState(prizeLineNumbersUpdates);
        }

        /// <summary>
        /// Returns true when it closed the screen, and the button handlers then use up that press
        /// without acting on it.
        /// </summary>
        private bool CloseCashOutScreen()
        {
            if (references.cashOutScreen.activeSelf)
            {
                references.cashOutScreen.SetActive(false);
                return true;
            }
            return false;
        }

        protected override void Button1Click()
        {
            base.Button1Click();

            integrator.CashOut();
        }

        protected override void Button3Click()
        {
            base.Button3Click();

            if (CloseCashOutScreen()) return;

            references.helpScreen.SetActive(true);
        }

        protected override void Button4Click()
        {
            base.Button4Click();

            if (CloseCashOutScreen()) return;

            // Cycles the index through 1 to 5: for example 3 becomes 4, and 5 wraps to 1.
            var next = PrizeLinesBetIndex % 5 + 1;
            SetPrizeLinesBetIndex(next, true);

            references.soundPlayer.PlayOneShot("selectLines");
        }

        protected override void Button5Click()
        {
            base.Button5Click();

            if (CloseCashOutScreen()) return;

            // The bet steps by 5 and wraps after MAX_BET, so 40 becomes 45 and then 5. The setter
            // runs twice on a wrap, and 5 is the value left stored.
            Bet += 5;
            if (Bet > MAX_BET) Bet = 5;

            references.soundPlayer.PlayOneShot("bet");
        }

        protected override void Button6Click()
        {
            base.Button6Click();

            if (CloseCashOutScreen()) return;

            // Sets the maximum bet and maximum lines together, showing the lines.
            Bet = MAX_BET;
            SetPrizeLinesBetIndex(5, true);
        }

        protected override void Button7Click()
        {
            base.Button7Click();

            if (CloseCashOutScreen()) return;

            if (Aumento > Credits)
            {
                OnNoCredits();
                return;
            }

            // The stake is taken from credits, added to both stake counters, and the remaining
            // credits are recorded for MessageProcess's "Pierde" check on the next enable.
            Credits -= Aumento;
            Databases.TorveRo.IncreaseInt("Apostado", Aumento);
            Databases.TorveRo.IncreaseInt("ApostadoVirtual", Aumento);
            lastCredits = Credits;

            references.prizeLinesController.Hide();

            ChangeState(choosingState);
        }

        protected override void Button7LongPress()
        {
            base.Button7LongPress();

            // Auto-play receives AutoInit as its callback, so each automatic start goes through
            // the same checks as a manual press.
            references.autoPlay.Open(AutoInit);
        }

        private void AutoInit()
        {
            if (enabled && references.autoPlay.Activated) Button7Click();
        }

        private void PlayerDatabase_OnCreditsUpdate(int a)
        {
            // Writing through the Credits setter makes changes from the player database update
            // both the controller and the display.
            Credits = a;
        }

        private void OnNoCredits()
        {
        }
    }
}
