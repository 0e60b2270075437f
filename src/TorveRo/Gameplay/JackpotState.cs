/*
 * Runs the jackpot bonus round in three parts: a curtain presentation, a card-picking loop, and an
 * optional grand wheel spin. The picking loop moves focus across the closed cards until the
 * player, or a 10-second countdown, selects one. Unity events drive the flow: the presentation
 * notifier reveals the game, the card animation callbacks apply a win, restart or grand-wheel
 * result, and the woman's Exit animation starts the fade to ShowPrizesState. Gain, Grand, Major
 * and Minor hold raw units and display values divided by CurrentGameCoin. Wins are added both here
 * and to references.controller.Gain.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorveRo.UI.Jackpot;
using UnityEngine;
using UnityEngine.UI;
using System;
using TorveRo.UI;
using EvbeVia;
using TorveRo.Gameplay.Jackpot;
using TorveRo;
 
namespace TorveRo.Gameplay
{
    /// <summary>
    /// OnEnable and OnDisable set up and tear down each entry to the round, while Awake wires the
    /// card and presentation events only once.
    /// </summary>
    public class JackpotState : State {
        public GrandWheelAnim GW;
        public GameObject GrandWheel;
        public GameObject ManStart;
        public GameObject ManIdle;
        public GameObject ManHappy;
        public GameObject ManEnd;
        public GameObject ManVictory;
        public GameObject PresentationGW;
        /// <summary>
        /// Holds the stops the grand wheel may land on. starGrandWheel rebuilds it each time the
        /// wheel is entered, and GwSteps2 draws one stop from it per spin.
        /// </summary>
        private List<int> stopPos = new List<int>();
        [SerializeField] private GameObject root;
        [SerializeField] private GameObject presentationJackpot;
        [SerializeField] private GameObject commonRoot;
        [SerializeField] private GameObject gameRoot;
        [SerializeField] private Image shadow;
        [SerializeField] private CreditsValue gainValue;
        [SerializeField] private Text grandText;
        [SerializeField] private Text majorText;
        [SerializeField] private Text minorText;
        [SerializeField] private GameObject cardsRoot;
        [SerializeField] private Woman woman;
        [SerializeField] private GameObject disabledButtonImage;
        [SerializeField] private GameObject restartImage;

        /// <summary>
        /// Seconds between focus moves in FocusProcess.
        /// </summary>
        [SerializeField] private float focusInterval = 0.5f;
        /// <summary>
        /// Alpha added per second during the ExitProcess fade; at 5 the shadow goes from clear to
        /// black in about 0.2 s.
        /// </summary>
        [SerializeField] private float fadeOutSpeed = 5.0f;
        /// <summary>
        /// Seconds the screen stays black before the switch to ShowPrizesState.
        /// </summary>
        [SerializeField] private float blackScreenInterval = 1.0f;

        private ShowPrizesState showPrizesState;
        private List<CardMilionario> cards;
        private CardMilionario focusedCard;
        /// <summary>
        /// Index into cards of the focused card. It is set to -1 before each fresh loop so the
        /// first FocusNextCard lands on index 0.
        /// </summary>
        private int focusedCardIndex;
        /// <summary>
        /// Handle of the running FocusProcess. InitButtonClick only selects a card while this is
        /// non-null.
        /// </summary>
        private Coroutine focusProcess;
        private Coroutine messageCountdownProcess;
        private int gain;
        private int grand;
        private int major;
        private int minor;
        /// <summary>
        /// Set when a GrandWheel card is applied. While true, the init button goes to runGrandWheel
        /// instead of Select.
        /// </summary>
        private bool isGrandWheel;

        /// <summary>
        /// Raised only for selections made with the init button, not for those made when the
        /// countdown runs out.
        /// </summary>
        public event Action OnInitButtonClick;

        /// <summary>The jackpot pool (it counts credits) in raw units, as Gain and the tiers.</summary>
        private float GetIncJackpot()
        {
            return references.jackpotRaffler.GetIncJackpot2() * variaveis.CurrentGameCoin;
        }

        /// <summary>
        /// Maps a wheel stop to a prize in raw units: 44 gives Grand, 24 or 56 Major, and 8, 16 or
        /// 32 Minor. The other listed stops multiply the current Gain, and any unlisted stop, such
        /// as 12, falls through to Gain × 10. Example: with Gain 200, stop 20 returns 6000.
        /// OnStopGranWheel calls this before it overwrites Gain, so the multiplier uses the
        /// pre-spin gain.
        /// </summary>
        private int getGWPrize(int a)
        {
            if (a == 44)
                return Grand;
            if (a == 24 || a == 56)
                return Major;
            if (a == 8 || a == 16 || a == 32)
                return Minor;
            if (a == 52)
                return Gain * 39;
            if (a == 20)
                return Gain * 30;
            if (a == 4)
                return Gain * 28;
            if (a == 36)
                return Gain * 26;
            if (a == 48)
                return Gain * 12;
            if (a == 28)
                return Gain * 17;
            if (a == 40)
                return Gain * 13;
            return Gain * 10;
        }

        /// <summary>
        /// Prepares a spin: it hides the card game, starts the wheel presentation, and fills
        /// stopPos with only the stop groups whose prize fits under the jackpot pool. GwSteps first
        /// waits 0.5 s, so the list is filled in this same frame, before the wheel can be spun.
        /// </summary>
        private void starGrandWheel()
        {
            stopPos.Clear();
            int[] stop = { 44 };
            int[] stop2 = { 56, 24 };
            int[] stop3 = { 8, 16, 32 };
            int[] stop4 = { 12, 48, 40, 28 };
            int[] stop5 = { 36, 4 };
            int[] stop6 = { 20, 52 };
            gameRoot.SetActive(false);
            // Set before GwSteps re-enables the button, so a press reaches runGrandWheel rather
            // than Select.
            isGrandWheel = true;
            StartCoroutine(GwSteps());

            int qtdEntrada = GlobalDatabase.Instance.Entrada;
            int qtdPremiodeSaida = GlobalDatabase.Instance.Saida;
            int qtdPremiodeSaidaVirtual = GlobalDatabase.Instance.SaidaVirtual;
            int DiferencaEntradaSaida = qtdEntrada - qtdPremiodeSaida - qtdPremiodeSaidaVirtual;

            // Example: pool 5000, Gain 100, Grand 6000, Major 3000. Here 6100 is not below 5000
            // but 3100 is, so the Major branch runs and stop 44 cannot be drawn. Each lower branch
            // drops the highest remaining group, and the final else still adds stop4, so the list
            // never ends up empty.
            if (((float)Gain + Grand) < GetIncJackpot())
            {
                stopPos.AddRange(stop);
                stopPos.AddRange(stop2);
                stopPos.AddRange(stop3);
                stopPos.AddRange(stop4);
                stopPos.AddRange(stop5);
                stopPos.AddRange(stop6);
            }
            else if (((float)Gain + Major) < GetIncJackpot())
            {
                stopPos.AddRange(stop2);
                stopPos.AddRange(stop3);
                stopPos.AddRange(stop4);
                stopPos.AddRange(stop5);
                stopPos.AddRange(stop6);
            }
            else if (((float)Gain + Minor) < GetIncJackpot())
            {
                stopPos.AddRange(stop3);
                stopPos.AddRange(stop4);
                stopPos.AddRange(stop5);
                stopPos.AddRange(stop6);
            }
            else if ((float)Gain * 39 < GetIncJackpot())
            {
                stopPos.AddRange(stop4);
                stopPos.AddRange(stop5);
                stopPos.AddRange(stop6);
            }
            else if ((float)Gain * 28 < GetIncJackpot())
            {
                stopPos.AddRange(stop4);
                stopPos.AddRange(stop5);
            }
            else
            {
                stopPos.AddRange(stop4);
            }
        }
        /// <summary>
        /// Shows the transition for 0.5 s, then the wheel and idle pose. It re-enables the init
        /// button and starts a 10-second countdown that calls runGrandWheel if nobody presses
        /// first.
        /// </summary>
        IEnumerator GwSteps()
        {
            PresentationGW.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PresentationGW.SetActive(false);      //Tela de transição
            GrandWheel.SetActive(true);
            ManIdle.SetActive(true);
            InitButtonEnabled = true;
            references.message.StartCountDown(UI.Message.Text.SelectOne, 10, runGrandWheel);
        }
        /// <summary>
        /// Plays the brief start pose, then picks one stop from stopPos at random and spins to it.
        /// </summary>
        IEnumerator GwSteps2()
        {
            ManIdle.SetActive(false);
            ManStart.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            ManStart.SetActive(false);
            ManIdle.SetActive(true);

            // Unity's integer Random.Range excludes the upper bound, so with Count every stop
            // added can be chosen. With a single-stop list this gives Range(0, 1),
            // which returns 0.
            int sPos = stopPos[UnityEngine.Random.Range(0, stopPos.Count)];
            // Removing the handler before adding it keeps a single OnStopGranWheel subscription
            // even if spins repeat; removing a handler that isn't attached does nothing.
            GW.stopGW -= OnStopGranWheel;
            GW.stopGW += OnStopGranWheel;

            // The wheel's slot in bonusMilionario is zeroed before the spin and filled in
            // OnStopGranWheel.
            LogJogada.instance.bonusMilionario[1] = 0;
            GW.doSpin(sPos);
           
        }
        /// <summary>
        /// Replaces Gain with the wheel prize rather than adding to it, then adds that prize to the
        /// controller total. Example: with Gain 200, stop 4 sets Gain to 5600, and controller.Gain
        /// grows by 5600.
        /// </summary>
        void OnStopGranWheel(int a)
        {
            Gain = getGWPrize(a);
            references.controller.Gain += Gain;
            // The Gain setter has just updated the local gainValue; this line updates the shared
            // references.gainValue with the controller's full total in credits.
            references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;

            LogJogada.instance.bonusMilionario[1] += Gain;


            ManIdle.SetActive(false);
            ManHappy.SetActive(true);
            StartCoroutine(finishGw());
        }

        /// <summary>
        /// Holds the happy pose for 1 s and the victory pose for 4 s, then starts the fade to
        /// ShowPrizesState and hides every wheel object. The fade keeps running in its own
        /// coroutine after this one ends.
        /// </summary>
        IEnumerator finishGw()
        {
            yield return new WaitForSeconds(1f);
            ManHappy.SetActive(false);
            ManVictory.SetActive(true);
            yield return new WaitForSeconds(4f);
            StartCoroutine(ExitProcess());
            GrandWheel.SetActive(false);
            ManStart.SetActive(false);
            ManIdle.SetActive(false);
            ManHappy.SetActive(false);
            ManEnd.SetActive(false);
            ManVictory.SetActive(false);
            PresentationGW.SetActive(false);
        }
        /// <summary>
        /// Reached either from the countdown callback or from InitButtonClick. Turning the button
        /// off first stops a later press from spinning again.
        /// </summary>
        void runGrandWheel()
        {
            InitButtonEnabled = false;
            references.message.StopCountDown();
            references.message.CurrentText = UI.Message.Text.GoodLucky;
            StartCoroutine(GwSteps2());
        }

        /// <summary>
        /// No field backs this: the button counts as enabled whenever disabledButtonImage is
        /// inactive.
        /// </summary>
        private bool InitButtonEnabled
        {
            get
            {
                return (disabledButtonImage.activeSelf == false);
            }
            set
            {
                disabledButtonImage.SetActive(!value);
            }
        }

        /// <summary>
        /// Write-only; it applies the same blinking flag to every card.
        /// </summary>
        private bool CardBackgroundBlinking
        {
            set
            {
                cards.ForEach(a => a.BackgroundBlinking = value);
            }
        }

        /// <summary>
        /// Round gain in raw units. Each set refreshes the local display in credits; for example,
        /// 500 raw with coin 10 shows 50.
        /// </summary>
        private int Gain
        {
            get
            {
                return gain;
            }
            set
            {
                gain = value;
                gainValue.Value = gain / variaveis.CurrentGameCoin;
            }
        }

        /// <summary>
        /// Tier value in raw units. The setter writes the value in credits and hides the text when
        /// the value is zero or below; Major and Minor follow the same rule.
        /// </summary>
        private int Grand
        {
            get
            {
                return grand;
            }
            set
            {
                grand = value;
                grandText.text = (grand / variaveis.CurrentGameCoin).ToString();
                grandText.enabled = grand > 0;
            }
        }

        private int Major
        {
            get
            {
                return major;
            }
            set
            {
                major = value;
                majorText.text = (major / variaveis.CurrentGameCoin).ToString();
                majorText.enabled = major > 0;
            }
        }

        private int Minor
        {
            get
            {
                return minor;
            }
            set
            {
                minor = value;
                minorText.text = (minor / variaveis.CurrentGameCoin).ToString();
                minorText.enabled = minor > 0;
            }
        }

        /// <summary>
        /// Runs once per component lifetime, not once per round. The order that
        /// GetComponentsInChildren returns the cards in fixes the index passed to
        /// jackpotRaffler.GetResult.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            showPrizesState = GetComponent<ShowPrizesState>();
            woman.OnStateAnimationEnd += Woman_OnStateAnimationEnd;
            cards = cardsRoot.GetComponentsInChildren<CardMilionario>().ToList();

            var presentationAnimationNotifier = presentationJackpot.GetComponent<PresentationAnimationNotifier>();
            presentationAnimationNotifier.OnCurtainClose += Presentation_OnCurtainClose;
            presentationAnimationNotifier.OnAnimationEnd += Presentation_OnAnimationEnd;

            // All cards share these three handlers, which act on focusedCard rather than on
            // whichever card raised the event.
            cards.ForEach(a => a.OnStateAnimationStart += Card_OnStateAnimationStart);
            cards.ForEach(a => a.OnResultRevealed += Card_OnResultRevealed);
            cards.ForEach(a => a.OnStateAnimationEnd += Card_OnStateAnimationEnd);
        }

        /// <summary>
        /// Each entry starts with the presentation visible and the game hidden until the curtain
        /// closes. Clearing isGrandWheel returns the button to card selection.
        /// </summary>
        protected override void OnEnable()
        { 
            isGrandWheel = false;
            base.OnEnable();
            root.SetActive(true);
            references.bottomElements.ShowOnlyTextsAbove = true;
            
            // Free-game elements are hidden for the round and restored in OnDisable under the same
            // check.
            if (references.freeGameController.Enabled)
                DisableFreeGameElements();

            presentationJackpot.SetActive(true);
            gameRoot.SetActive(false);
            commonRoot.SetActive(false);
            shadow.gameObject.SetActive(false);
            // Starts a new raffle on each entry; ApplyRestartResult starts another one mid-round.
            references.jackpotRaffler.StartNew();
        }

        /// <summary>
        /// Clearing focusProcess makes InitButtonClick ignore card-selection presses until a new
        /// focus loop starts.
        /// </summary>
        protected override void OnDisable()
        {
            isGrandWheel = false;
            base.OnDisable();
            root.SetActive(false);
            references.bottomElements.ShowOnlyTextsAbove = false;
            references.autoPlay.Showing = true;
            focusProcess = null;

            if (references.freeGameController.Enabled)
                EnableFreeGameElements();

            // Uses the same condition as the PlayLoop call in Presentation_OnCurtainClose.
            if (!references.freeGameController.Enabled)
                references.soundPlayer.StopLoop("jackpot-background");
        }

        /// <summary>
        /// Runs while the curtain covers the screen. It shows the game, closes every card, and
        /// copies the controller's gain and tiers so the setters refresh their texts.
        /// </summary>
        private void Presentation_OnCurtainClose()
        {
            gameRoot.SetActive(true);
            commonRoot.SetActive(true);
            references.autoPlay.Showing = false;

            CloseAllCards();

            Gain = references.controller.Gain;
            Grand = references.controller.Grand;
            Major = references.controller.Major;
            Minor = references.controller.Minor;

            if (!references.freeGameController.Enabled)
                references.soundPlayer.PlayLoop("jackpot-background");
        }

        private void CloseAllCards()
        {
            cards.ForEach(a => a.CurrentState = CardMilionario.State.Closed);
        }

        /// <summary>
        /// The presentation is over, so the focus loop starts from index -1.
        /// </summary>
        private void Presentation_OnAnimationEnd()
        {
            presentationJackpot.SetActive(false);
            focusedCardIndex = -1;
            focusProcess = StartCoroutine(FocusProcess());
        }

        /// <summary>
        /// Enables selection and starts a 10-second countdown that calls Select. The endless loop
        /// moves focus every focusInterval seconds and ends only through StopCoroutine in Select.
        /// </summary>
        private IEnumerator FocusProcess()
        {
            InitButtonEnabled = true;
            CardBackgroundBlinking = true;
            references.message.StartCountDown(UI.Message.Text.SelectOne, 10, Select);

            while (true)
            {
                FocusNextCard();
                yield return new WaitForSeconds(focusInterval);
            }
        }

        /// <summary>
        /// Advances the index with wrap-around and skips cards that aren't Closed, which keeps
        /// revealed cards out of the rotation. Example: with 4 cards, index 0 and card 1 revealed,
        /// focus moves to card 2. At least one card must be Closed, or the loop never exits.
        /// </summary>
        private void FocusNextCard()
        {
            do
            {
                focusedCardIndex = (focusedCardIndex + 1) % cards.Count;
            }
            while (cards[focusedCardIndex].CurrentState != CardMilionario.State.Closed);

            // Only a card that is still Focused goes back to Closed; a card just revealed keeps
            // its result state.
            if (focusedCard != null && focusedCard.CurrentState == CardMilionario.State.Focused)
                focusedCard.CurrentState = CardMilionario.State.Closed;

            focusedCard = cards[focusedCardIndex];
            focusedCard.CurrentState = CardMilionario.State.Focused;

            references.soundPlayer.PlayOneShot("jackpot-select-card");
        }

        /// <summary>
        /// During card focus a press selects a card and raises OnInitButtonClick; during the grand
        /// wheel it spins the wheel. Presses while the button is disabled do nothing.
        /// </summary>
        public void InitButtonClick()
        {
            if (focusProcess != null && InitButtonEnabled && !isGrandWheel)
            {
                Select();
                if (OnInitButtonClick != null)
                    OnInitButtonClick();
            }
            else if (InitButtonEnabled && isGrandWheel)
            {
                runGrandWheel();
            }
        }

        /// <summary>
        /// Stops the countdown and the focus loop, then settles the focused card's result. If the
        /// focused card is the last Closed one, the result is Exit with reward 0 and the raffler is
        /// not consulted.
        /// </summary>
        private void Select()
        {
            InitButtonEnabled = false;
            CardBackgroundBlinking = false;
            references.message.StopCountDown();
            references.message.CurrentText = UI.Message.Text.GoodLucky;
            StopCoroutine(focusProcess);

            Result.Type resultType;
            int winReward;

            if (cards.Count(a => a.CurrentState == CardMilionario.State.Closed) == 1)
            {
                resultType = Result.Type.Exit;
                winReward = 0;
            }
            else
            {
                var result = references.jackpotRaffler.GetResult(focusedCardIndex);
                resultType = result.type;
                winReward = result.winReward;
            }

            // Converts Result.Type to CardMilionario.State by name. Enum.Parse throws
            // ArgumentException if a result name has no matching state.
            focusedCard.CurrentState = (CardMilionario.State)System.Enum.Parse(typeof(CardMilionario.State), resultType.ToString());
            focusedCard.WinReward = winReward;
            focusedCard.BackgroundBlinking = false;
        }

        /// <summary>
        /// Chooses the message and sound for the state being revealed. The Restart image stays
        /// visible until ApplyRestartResult hides it.
        /// </summary>
        private void Card_OnStateAnimationStart()
        {
            switch (focusedCard.CurrentState)
            {
                case CardMilionario.State.Win:
                    references.message.CurrentText = UI.Message.Text.Win;
                    references.soundPlayer.PlayOneShot("jackpot-open-card");
                    break;
                case CardMilionario.State.Restart:
                    references.message.CurrentText = UI.Message.Text.Renew;
                    references.soundPlayer.PlayOneShot("jackpot-open-card");
                    restartImage.SetActive(true);

                    break;
                case CardMilionario.State.GrandWheel:
                    references.soundPlayer.PlayOneShot("jackpot-open-card");
                    break;
                case CardMilionario.State.Exit:
                    references.message.CurrentText = UI.Message.Text.Exit;
                    references.soundPlayer.PlayOneShot("jackpot-finish");
                    break;
            }
        }

        /// <summary>
        /// Every result except Restart is mirrored on the woman by name, so her Exit animation is
        /// what ends the round, through Woman_OnStateAnimationEnd.
        /// </summary>
        private void Card_OnResultRevealed()
        {
            focusedCard.BackgroundBlinking = true;

            if (focusedCard.CurrentState != CardMilionario.State.Restart)
                woman.CurrentState = (Woman.State)System.Enum.Parse(typeof(Woman.State), focusedCard.CurrentState.ToString());

            if (focusedCard.CurrentState == CardMilionario.State.Restart)
            {
                references.soundPlayer.PlayOneShot("jackpot-restart");
            }
        }

        /// <summary>
        /// Applies the revealed result once its animation ends. Exit has no case here because the
        /// woman's Exit animation handles leaving.
        /// </summary>
        private void Card_OnStateAnimationEnd()
        {
            switch (focusedCard.CurrentState)
            {
                case CardMilionario.State.Win:
                    ApplyWinResult();
                    break;

                case CardMilionario.State.Restart:
                    ApplyRestartResult();
                    break;

                case CardMilionario.State.GrandWheel:
                    ApplyGrandWheelResult();
                    break;
            }
        }

        /// <summary>
        /// Adds the same amount to the round gain and to the controller total, then resumes focus
        /// on the cards still closed. Example: WinReward 5 with coin 10 adds 50 to both.
        /// </summary>
        private void ApplyWinResult()
        {
            // WinReward is in credits (the card shows it); Gain is in raw units.
            Gain += focusedCard.WinReward * variaveis.CurrentGameCoin;
            references.controller.Gain += focusedCard.WinReward * variaveis.CurrentGameCoin;
            references.gainValue.Value = references.controller.Gain / variaveis.CurrentGameCoin;
            focusProcess = StartCoroutine(FocusProcess());
        }

        /// <summary>
        /// Starts a new raffle, closes every card and resumes the focus loop. focusedCardIndex is
        /// kept, so focus continues from its last position.
        /// </summary>
        private void ApplyRestartResult()
        {
            references.jackpotRaffler.StartNew();
            restartImage.SetActive(false);
            CloseAllCards();
            focusProcess = StartCoroutine(FocusProcess());
        }

        private void ApplyGrandWheelResult()
        {           
            starGrandWheel();          
        }

        /// <summary>
        /// Only the Exit pose ends the round; every other woman animation is ignored.
        /// </summary>
        private void Woman_OnStateAnimationEnd(Woman.State a)
        {
            if (a == Woman.State.Exit)
                StartCoroutine(ExitProcess());
        }

        /// <summary>
        /// Fades the shadow from transparent to opaque at fadeOutSpeed per second, holds black for
        /// blackScreenInterval, then changes to ShowPrizesState. Alpha may pass 1 on the last
        /// frame, which simply ends the loop.
        /// </summary>
        private IEnumerator ExitProcess()
        {
            // Animação de Saida de Jack é aqui

            shadow.gameObject.SetActive(true);
            var color = shadow.color;
            color.a = 0;
            shadow.color = color;

            while (color.a < 1)
            {
                yield return null;
                color.a += Time.deltaTime * fadeOutSpeed;
                shadow.color = color;
            }

            yield return new WaitForSeconds(blackScreenInterval);

            ChangeState(showPrizesState);
        }
    }
}
