/*
 * Runs a double-or-nothing gamble on a win. Five top monitors form a ladder of multipliers (2, 4,
 * 8, 16, 50), and the player picks one of five bottom monitors and bids greater or smaller than
 * the current top card. SetBid disables the buttons, asks the raffler for the revealed card and
 * decides the result. Once the reveal animation ends, Gain becomes the entry gain times the rung's
 * multiplier, or zero on a loss. A loss, or a win on the last rung, moves to rewardingState after
 * a delay; any other win climbs one rung and re-enables the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EvbeVia.TorveRo.UI;
using EvbeVia.TorveRo.UI.Dobra;
using Suit = EvbeVia.TorveRo.Gameplay.Dobra.Suit;
using CardConfiguration = EvbeVia.TorveRo.Gameplay.Dobra.CardConfiguration;

namespace EvbeVia.TorveRo.Gameplay
{
    public class DobraState : State
    {
        public enum Bid { Smaller, Greater }
        /// <summary>
        /// The enum values are the actual multipliers and are cast to int when the gain is
        /// computed.
        /// </summary>
        public enum Multiplication { Two = 2, Four = 4, Eight = 8, Sixteen = 16, Fifty = 50 }

        [SerializeField]
        private GameObject root;
        [SerializeField]
        private List<TopMonitor> topMonitors;
        [SerializeField]
        private List<BottomMonitor> bottomMonitors;

        private int topIndex;
        private int bottomIndex;

        /// <summary>
        /// Set to true on each bid and cleared when the player clicks a bottom monitor. If the
        /// player picks a monitor before the reveal ends, the cursor stays there instead of moving
        /// on automatically.
        /// </summary>
        private bool changeBottomMonitor;
        /// <summary>
        /// Carries the bid result from SetBid to the animation callback.
        /// </summary>
        private bool win;
        
        /// <summary>
        /// The gain at entry. Multipliers apply to this base and do not compound, so 100 won on
        /// rung 2 becomes 800, not 100×2×4×8.
        /// </summary>
        private int startGain;
        private string currentLoopSound;

        [SerializeField]
        private float timeToFinish = 1.0f;
        [SerializeField]
        private float timeToFinishAfterMax = 7.0f;

        /// <summary>
        /// The setter dims the monitors above the current rung and switches the loop sound, and it
        /// expects at least five top monitors.
        /// </summary>
        private int TopIndex
        {
            get { return topIndex; }
            set
            {
                topIndex = value;
                for (var i = 0; i < 5; i++) topMonitors[i].Dimmed = i > topIndex;
                UpdateSoundLoop();
            }
        }
        private int BottomIndex
        {
            get { return bottomIndex; }
            set
            {
                bottomIndex = value;
                for (int i = 0; i < 5; i++) bottomMonitors[i].Blinking = i == bottomIndex;
            }
        }

        /// <summary>
        /// An index outside 0 to 4 falls back to Two.
        /// </summary>
        private Multiplication CurrentMultiplication
        {
            get
            {
                switch (TopIndex)
                {
                    case 0: return Multiplication.Two;
                    case 1: return Multiplication.Four;
                    case 2: return Multiplication.Eight;
                    case 3: return Multiplication.Sixteen;
                    case 4: return Multiplication.Fifty;
                    default: return Multiplication.Two;
                }
            }
        }

        private int Gain
        {
            get { return references.controller.Gain; }
            set
            {
                references.controller.Gain = value;
                references.gainValue.Value = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            foreach (var bottomMonitor in bottomMonitors) bottomMonitor.OnClick += BottomMonitor_OnClick;
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();

            root.SetActive(true);
            references.soundPlayer.StopAll();
            // Cleared after StopAll so that UpdateSoundLoop does not try to stop a loop that has
            // already ended. Setting TopIndex to 0 below then starts "dobra-loop1".
            currentLoopSound = string.Empty;

            references.message.StartToggle(new[] { Message.Text.Double, Message.Text.MajorMinor });

            references.buttons.button2.SetSprite("Greater");
            references.buttons.button3.SetSprite("Double");
            references.buttons.button4.SetSprite("Smaller");

            TopIndex = 0;
            BottomIndex = 0;

            // Captured once, after the previous state set Gain, and used as the base for every
            // rung.
            startGain = Gain;

            EnableGameButtons();
            InitializeMonitors();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            references.message.StopToggle();
            root.SetActive(false);
        }

        private void BottomMonitor_OnClick(BottomMonitor a)
        {
            var clickedBottomMonitor = a;
            // Monitors that are already opened cannot be selected.
            if (clickedBottomMonitor.Opened) return;

            BottomIndex = bottomMonitors.FindIndex(b => b == clickedBottomMonitor);

            changeBottomMonitor = false;
        }

        private void EnableGameButtons()
        {
            var buttons = references.buttons;
            // TopIndex only rises after a win, so the collect button (7) is offered only once
            // there is a won amount to take.
            if (TopIndex == 0)
            {
                DisableAllButtonsExcept(buttons.button2, buttons.button3, buttons.button4);
            }
            else
            {
                DisableAllButtonsExcept(buttons.button2, buttons.button3, buttons.button4, buttons.button7);
            }
        }

        private void InitializeMonitors()
        {
            var cardConfigurations = Enum.GetValues(typeof(Suit));
            foreach (var topMonitor in topMonitors)
            {
                var suit = (Suit)cardConfigurations.GetValue(UnityEngine.Random.Range(0, cardConfigurations.Length));
                // The int Range excludes 13, so top card numbers run from 2 to 12.
                var number = UnityEngine.Random.Range(2, 13);
                topMonitor.SetCard(new CardConfiguration { suit = suit, number = number });
            }

            foreach (var bottomMonitor in bottomMonitors) bottomMonitor.ShowEmptyMonitor();
        }

        private void UpdateSoundLoop()
        {
            if (!string.IsNullOrEmpty(currentLoopSound)) references.soundPlayer.StopLoop(currentLoopSound);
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

        private void GoToNextBottomMonitor()
        {
            var configuration = BottomIndex;
            // Moves to the next unopened monitor, wrapping around. For example, from 4 with
            // monitor 0 opened, the cursor lands on 1.
            do configuration = (configuration + 1) % 5; while (bottomMonitors[configuration].Opened);
            BottomIndex = configuration;
        }

        private void SetBid(Bid a)
        {
            references.soundPlayer.PlayOneShot("dobra-open");

            DisableAllButtons();

            var topMonitor = topMonitors[TopIndex];
            var bottomMonitor = bottomMonitors[BottomIndex];
            var topMonitorConfig = topMonitor.CardConfiguration;

            var bottomMonitorConfig = references.dobraRaffler.GetConfiguration(topMonitorConfig, a, CurrentMultiplication);
            // Equal numbers count as a win for either bid.
            win = bottomMonitorConfig.number == topMonitorConfig.number || (a == Bid.Greater && bottomMonitorConfig.number > topMonitorConfig.number) || (a == Bid.Smaller && bottomMonitorConfig.number < topMonitorConfig.number);

            topMonitor.ShowResult(bottomMonitorConfig, win);
            changeBottomMonitor = true;
            // The result is applied only after the reveal animation finishes, through
            // OnBottomMonitorOpenAnimationEnd.
            bottomMonitor.ShowResultMonitor(bottomMonitorConfig, OnBottomMonitorOpenAnimationEnd);
        }

        private void OnBottomMonitorOpenAnimationEnd()
        {
            Gain = !win ? 0 : startGain * (int)CurrentMultiplication;

            // A win on the last rung (×50) stops the loop, shows the win message and uses the
            // longer finishing delay.
            if (win && TopIndex == 4)
            {
                references.message.StopToggle();
                references.message.CurrentText = Message.Text.Win;
                references.soundPlayer.StopLoop(currentLoopSound);
                references.soundPlayer.PlayOneShot("dobra-max");
                ChangeState(rewardingState, timeToFinishAfterMax);
            }
            else
            {
                references.soundPlayer.PlayOneShot(!win ? "dobra-lose" : "dobra-win");
                if (!win || TopIndex == 4)
                {
                    ChangeState(rewardingState, timeToFinish);
                }
                else
                {
                    // The player climbs one rung and the cursor moves on automatically unless they
                    // already chose a monitor during the reveal.
                    TopIndex++;
                    if (changeBottomMonitor) GoToNextBottomMonitor();
                    EnableGameButtons();
                }
            }
        }
    }
}
