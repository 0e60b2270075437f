/*
 * Runs the double-or-nothing round. Five top monitors each show a random card, and the player bets
 * whether a hidden card will be greater or smaller than the card at TopIndex. SetBid gets the
 * result card from references.dobraRaffler and opens it on the blinking bottom monitor;
 * OnBottomMonitorOpenAnimationEnd settles the bet once that animation ends. A win multiplies the
 * gain captured on enable by the current step's factor and moves TopIndex up. A loss zeroes the
 * gain and leaves for rewardingState, as do collecting with button 7 and winning the fifth step.
 */
using TorveRo.Gameplay.Dobra;
using TorveRo.UI;
using TorveRo.UI.Dobra;
using System.Collections.Generic;
using UnityEngine;

namespace TorveRo.Gameplay
{
    public class DobraState : State
    {
        public enum Bid
        {
            Smaller,
            Greater
        }

        /// <summary>
        /// Factors are applied to the starting gain, not compounded on earlier winnings;
        /// CurrentMultiplication picks one per step.
        /// </summary>
        public enum Multiplication
        {
            Two = 2,
            Four = 4,
            Eight = 8,
            Sixteen = 16,
            Fifty = 50
        }

        [SerializeField] private GameObject root;
        [SerializeField] private List<TopMonitor> topMonitors;
        [SerializeField] private List<BottomMonitor> bottomMonitors;
        /// <summary>
        /// Delays in seconds passed to ChangeState: the first after a loss, the second after
        /// winning the last step while dobra-max plays.
        /// </summary>
        [SerializeField] private float timeToFinish = 1;
        [SerializeField] private float timeToFinishAfterMax = 7;

        private int topIndex = 0;
        /// <summary>
        /// Setting it dims every top monitor past the new step and restarts the loop sound for that
        /// step; the loop assumes at least five top monitors.
        /// </summary>
        private int TopIndex { get => topIndex; set
            {
                topIndex = value;

                for (int i = 0; i < 5; i++)
                {
                    topMonitors[i].Dimmed = i > topIndex;
                }

                UpdateSoundLoop();
            }
        }

        private int bottomIndex = 0;
        /// <summary>
        /// Setting it makes only the monitor at the new index blink, and the bid is opened on that
        /// monitor.
        /// </summary>
        private int BottomIndex { get => bottomIndex; set
            {
                bottomIndex = value;

                for (int i = 0; i < 5; i++)
                {
                    bottomMonitors[i].Blinking = i == bottomIndex;
                }
            }
        }

        /// <summary>
        /// True from a bid until its result animation ends. A click on an unopened bottom monitor
        /// clears it, so after a win that monitor is kept instead of advancing to the next one.
        /// </summary>
        private bool changeBottomMonitor;
        /// <summary>
        /// Outcome of the last bid, stored for OnBottomMonitorOpenAnimationEnd to read once the
        /// animation finishes.
        /// </summary>
        private bool win;
        /// <summary>
        /// Maps TopIndex 0 to 4 onto 2, 4, 8, 16 and 50; any other index falls back to Two.
        /// </summary>
        private Multiplication CurrentMultiplication
        {
            get
            {
                switch (TopIndex)
                {
                    case 0:
                        return Multiplication.Two;
                    case 1:
                        return Multiplication.Four;
                    case 2:
                        return Multiplication.Eight;
                    case 3:
                        return Multiplication.Sixteen;
                    case 4:
                        return Multiplication.Fifty;
                    default:
                        return Multiplication.Two;
                }
            }
        }

        /// <summary>
        /// Gain when the round opened. Each win multiplies this value, not the previous winnings.
        /// </summary>
        private int startGain;

        private int Gain
        {
            get
            {
                return references.controller.Gain;
            }
            set
            {
                references.controller.Gain = value;
                // The displayed value is the gain divided by variaveis.CurrentGameCoin, so it
                // shows coin units.
                references.gainValue.Value = value / variaveis.CurrentGameCoin;
            }
        }

        private string currentLoopSound;

        protected override void Awake()
        {
            base.Awake();

            // Subscribed once in Awake rather than in OnEnable, so repeated enables do not stack
            // handlers.
            foreach (var bottomMonitor in bottomMonitors)
                bottomMonitor.OnClick += BottomMonitor_OnClick;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            root.SetActive(true);
            references.soundPlayer.StopAll();

            // Cleared after StopAll so that the first UpdateSoundLoop, fired by setting TopIndex
            // below, has no old loop to stop.
            currentLoopSound = string.Empty;

            references.message.StartToggle(Message.Text.Double, Message.Text.MajorMinor);

            references.buttons.button2.SetSprite("Greater");
            references.buttons.button3.SetSprite("Double");
            references.buttons.button4.SetSprite("Smaller");

            TopIndex = 0;
            BottomIndex = 0;
            // Read before any bid can change Gain, because every win is computed from this value.
            startGain = Gain;

            EnableGameButtonMilionarios();

            InitializeMonitors();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            references.message.StopToggle();

            root.SetActive(false);
        }

        private void BottomMonitor_OnClick(BottomMonitor monitor)
        {
            // An opened monitor already holds a result and cannot be chosen again.
            if (monitor.Opened)
                return;

            BottomIndex = bottomMonitors.FindIndex(b => b == monitor);
            changeBottomMonitor = false;
        }

        private void EnableGameButtonMilionarios()
        {
            var buttons = references.buttons;

            // Button 7 (collect) is offered only after at least one win, that is, when TopIndex is
            // above 0.
            if (TopIndex == 0)
                DisableAllButtonsExcept(buttons.button2, buttons.button3, buttons.button4);
            else
                DisableAllButtonsExcept(buttons.button2, buttons.button3, buttons.button4, buttons.button7);
        }

        private void InitializeMonitors()
        {
            // Each top card gets a random suit and a number from 2 to 12, because the integer
            // Random.Range excludes its upper bound.
            var suits = System.Enum.GetValues(typeof(SuitMilionario));

            foreach (var topMonitor in topMonitors)
            {
                var suit = (SuitMilionario)suits.GetValue(Random.Range(0, suits.Length));
                var number = Random.Range(2, 13);

                topMonitor.SetCard(new CardConfiguration { suit = suit, number = number });
            }

            foreach (var bottomMonitor in bottomMonitors)
            {
                bottomMonitor.ShowEmptyMonitor();
            }
        }

        private void UpdateSoundLoop()
        {
            if (!string.IsNullOrEmpty(currentLoopSound))
            {
                references.soundPlayer.StopLoop(currentLoopSound);
            }

            // Loop names run from dobra-loop1 for step 0 to dobra-loop5 for step 4.
            currentLoopSound = "dobra-loop" + (TopIndex + 1);
            references.soundPlayer.PlayLoop(currentLoopSound);
        }

        protected override void Button3Click()
        {
            base.Button3Click();
            
            GoToNextBottomMonitor();

            references.soundPlayer.PlayOneShot("dobra-change");
        }

        protected override void Button2Click()
        {
            base.Button2Click();

            SetBid(Bid.Greater);
        }

        protected override void Button4Click()
        {
            base.Button4Click();
            
            SetBid(Bid.Smaller);
        }

        protected override void Button7Click()
        {
            base.Button7Click();

            ChangeState(rewardingState);
        }

        /// <summary>
        /// Steps forward modulo 5, past opened monitors, and ends only on an unopened one. For
        /// example, from 3 with monitor 4 opened it lands on 0.
        /// </summary>
        private void GoToNextBottomMonitor()
        {
            var index = BottomIndex;

            do
            {
                index = (index + 1) % 5;
            } while (bottomMonitors[index].Opened);

            BottomIndex = index;
        }

        private void SetBid(Bid bid)
        {
            references.soundPlayer.PlayOneShot("dobra-open");
            // Buttons stay off until the animation callback re-enables them or the state changes.
            DisableAllButtons();

            var topMonitor = topMonitors[TopIndex];
            var bottomMonitor = bottomMonitors[BottomIndex];
            var cardOrigin = topMonitor.CardConfiguration;
            var cardResult = references.dobraRaffler.GetConfiguration(cardOrigin, bid, CurrentMultiplication);
            // A tie counts as a win. With an origin of 7 and a Greater bid, results 7 and 9 win
            // and 5 loses.
            win = cardResult.number == cardOrigin.number || (bid == Bid.Greater && cardResult.number > cardOrigin.number) || (bid == Bid.Smaller && cardResult.number < cardOrigin.number);

            topMonitor.ShowResult(cardResult, win);

            // Set before the animation starts, so that a bottom-monitor click during it can clear
            // the flag.
            changeBottomMonitor = true;
            bottomMonitor.ShowResultMonitor(cardResult, OnBottomMonitorOpenAnimationEnd);
        }

        private void OnBottomMonitorOpenAnimationEnd()
        {
            // For example, startGain 10 and a win at TopIndex 2 give 10 * 8 = 80; any loss gives
            // 0.
            Gain = win ? startGain * (int)CurrentMultiplication : 0;
            
            // Winning the fifth step ends the round at the top factor, with the Win text and the
            // longer delay.
            if (win && TopIndex == 4)
            {
                references.message.StopToggle();
                references.message.CurrentText = Message.Text.Win;
                references.soundPlayer.StopLoop(currentLoopSound);
                references.soundPlayer.PlayOneShot("dobra-max");

                ChangeState(rewardingState, timeToFinishAfterMax);
                return;
            }

            references.soundPlayer.PlayOneShot(win ? "dobra-win" : "dobra-lose");
            
            if (!win || TopIndex == 4)
            {
                ChangeState(rewardingState, timeToFinish);
                return;
            }

            // Moving up a step dims the monitors and switches the loop.
            // EnableGameButtonMilionarios then also offers button 7, because TopIndex is now above
            // 0.
            TopIndex++;

            if (changeBottomMonitor)
                GoToNextBottomMonitor();

            EnableGameButtonMilionarios();
        }
    }
}
