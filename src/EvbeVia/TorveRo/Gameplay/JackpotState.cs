using DG.Tweening;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using EvbeVia.TorveRo.Gameplay;
using UnityEngine;
using UnityEngine.UI;
using EvbeVia.TorveRo.UI.Jackpot;

namespace EvbeVia.TorveRo.Gameplay {
    /// <summary>
    /// Bonus round: a presentation plays, then closed cards are highlighted in turn until one is
    /// picked by the start button or by the countdown, and each result restarts focusing until Exit
    /// leads to ShowPrizesState.
    /// </summary>
    public class JackpotState : State {
        // Cinema exibindo o resultado do jackpot
        [SerializeField]
        private GameObject presentationJackpot;

        [SerializeField]
        private GameObject commonRoot;

        [SerializeField]
        private GameObject gameRoot;

        [SerializeField]
        private Image shadow;

        [SerializeField]
        private float focusInterval = 0.5f;

        [SerializeField]
        private float fadeOutSpeed = 5;

        [SerializeField]
        private float blackScreenInterval = 1;

        /// <summary>
        /// Evento chamado quando: 
        /// Botão de iniciar é clicado e algum 
        /// Card que ainda não foi aberto é selecionado 
        /// ou seja, se um Card foi selecionado automaticamente (por falta de input), esse evento não é ativado
        /// </summary>
        public event Action OnInitButtonClick;

        /// <summary>
        /// Usado para ativar/desativar o botão de iniciar, quando está desativado tem uma imagem transparente em cima com raycast, para nenhum clique passar para o botão
        /// </summary>
        [SerializeField]
        private GameObject disabledButtonImage;

        /// <summary>
        /// The start button counts as enabled exactly while the blocking overlay is hidden, so the
        /// overlay's active flag is the only state kept.
        /// </summary>
        private bool InitButtonEnabled { get { return !disabledButtonImage.activeSelf; } set { disabledButtonImage.SetActive(!value); } }

        [SerializeField]
        private GameObject root;

        [SerializeField]
        private GameObject cardsRoot;

        [SerializeField]
        private EvbeVia.TorveRo.UI.Jackpot.Woman woman;

        private ShowPrizesState showPrizesState;

        private List<Card> cards;
        private Card focusedCard;
        private int focusedCardIndex;

        [SerializeField]
        private GameObject restartImage;

        private bool CardBackgroundBlinking {
            set {
                cards.ForEach(a => a.BackgroundBlinking = value);
            }
        }

        private Coroutine focusProcess;
        private Coroutine messageCountdownProcess;

        private int gain;
        [SerializeField]
        private UI.CreditsValue gainValue;
        private int Gain {
            get { return gain; }
            set {
                gain = value;
                gainValue.Value = gain;
            }
        }

        private int grand;
        [SerializeField]
        private Text grandText;
        /// <summary>
        /// Each jackpot label hides itself when its value is zero or negative.
        /// </summary>
        private int Grand {
            get { return grand; }
            set {
                grand = value;
                grandText.text = grand.ToString();
                grandText.enabled = grand > 0;
            }
        }

        private int major;
        [SerializeField]
        private Text majorText;
        private int Major {
            get { return major; }
            set {
                major = value;
                majorText.text = major.ToString();
                majorText.enabled = major > 0;
            }
        }

        private int minor;
        [SerializeField]
        private Text minorText;
        private int Minor {
            get { return minor; }
            set {
                minor = value;
                minorText.text = minor.ToString();
                minorText.enabled = minor > 0;
            }
        }



        protected override void Awake() {
            base.Awake();

            showPrizesState = GetComponent<ShowPrizesState>();
            woman.OnStateAnimationEnd += Woman_OnStateAnimationEnd;

            cards = cardsRoot.GetComponentsInChildren<Card>().ToList();
            EvbeVia.TorveRo.UI.Jackpot.PresentationAnimationNotifier presentationJackpotAnimNotifier = presentationJackpot.GetComponent<EvbeVia.TorveRo.UI.Jackpot.PresentationAnimationNotifier>();
            presentationJackpotAnimNotifier.OnCurtainClose += Presentation_OnCurtainClose;
            presentationJackpotAnimNotifier.OnAnimationEnd += Presentation_OnAnimationEnd;
            // Handlers are attached once in Awake and never removed, so they stay attached while
            // the state is disabled and re-enabled.
            cards.ForEach(a => a.OnStateAnimationStart += Card_OnStateAnimationStart);
            cards.ForEach(a => a.OnResultRevealed += Card_OnResultRevealed);
            cards.ForEach(a => a.OnStateAnimationEnd += Card_OnStateAnimationEnd);
        }

        protected override void OnEnable() {
            base.OnEnable();
            root.SetActive(true);

            references.bottomElements.ShowOnlyTextsAbove = true;

            // Quando habilitado, desabilito elementos de free game se estiverem ativos
            if(references.freeGameController.Enabled) {
                DisableFreeGameElements();
            }

            // Exibe todas as coisas relacionadas ao jackpot
            presentationJackpot.SetActive(true);
            gameRoot.SetActive(false);
            commonRoot.SetActive(false);
            shadow.gameObject.SetActive(false);

            // A new raffle is prepared on each entry, before any card can be picked.
            references.jackpotRaffler.StartNew();
        }

        protected override void OnDisable() {
            base.OnDisable();

            root.SetActive(false);
            references.bottomElements.ShowOnlyTextsAbove = false;

            references.autoPlay.Showing = true;

            // Only the reference is cleared; the coroutine itself stops with the component when it
            // is disabled.
            focusProcess = null;

            // Habilito elementos de free game novamente se o controlador do free game estiver ativo
            if(references.freeGameController.Enabled) {
                EnableFreeGameElements();
            }

            // Para o som
            if(!references.freeGameController.Enabled) {
                references.soundPlayer.StopLoop("jackpot-background");
            }
        }

        private void Presentation_OnCurtainClose() {
            gameRoot.SetActive(true);
            commonRoot.SetActive(true);
            references.autoPlay.Showing = false;

            // Cards are reset while the curtain hides the board, so a previous round's results are
            // never seen.
            CloseAllCards();

            Gain = references.controller.Gain;
            Grand = references.controller.Grand;
            Major = references.controller.Major;
            Minor = references.controller.Minor;

            // Som
            if(!references.freeGameController.Enabled) {
                references.soundPlayer.PlayLoop("jackpot-background");
            }
        }

        private void CloseAllCards() {
            cards.ForEach(a => a.CurrentState = Card.State.Closed);
        }

        private void Presentation_OnAnimationEnd() {
            presentationJackpot.SetActive(false);

            // Starting at -1 makes the first FocusNextCard highlight card 0, or the first closed
            // card after it.
            focusedCardIndex = -1;
            focusProcess = StartCoroutine(FocusProcess());
        }

        // Corotina que itera nos Cards de um em um repetidamente e dá um TryOpen (que abre se for o mesmo que o Card da iteração anterior, se não, volta a piscar)
        private IEnumerator FocusProcess() {
            // Every pass through here reopens input, blinking and the countdown, since Select
            // turns all three off.
            InitButtonEnabled = true;

            // Faz os Card darem um fade no background repetidamente
            CardBackgroundBlinking = true;

            // Mostra mensagem e espera o click, se passar um tempo sem clique, foca em um botão aleatório para clique automático
            references.message.StartCountDown(UI.Message.Text.SelectOne, 10, Select);

            // Repetidamente iteramente os Cards mudando os mesmos de Closed para Focused
            while(true) {
                FocusNextCard();
                // Espero a quantidade de intervalo para próxima iteração
                yield return new WaitForSeconds(focusInterval);
            }
        }

        private void FocusNextCard() {
            // Pega o próximo Card fechado
            do {
                // The index wraps, so with 4 cards it goes 3 to 0; if no card were Closed this
                // loop would never end, so at least one must stay closed whenever focusing runs.
                focusedCardIndex++; focusedCardIndex %= cards.Count;
            } while(cards[focusedCardIndex].CurrentState != Card.State.Closed);

            // Fecha o Card em foco caso esteja focado
            if(focusedCard != null && focusedCard.CurrentState == Card.State.Focused) {
                focusedCard.CurrentState = Card.State.Closed;
            }

            // Foca no próximo Card fechado
            focusedCard = cards[focusedCardIndex];
            focusedCard.CurrentState = Card.State.Focused;
            references.soundPlayer.PlayOneShot("jackpot-select-card");
        }

        public void InitButtonClick() {
            // Requires focusing to have started and the overlay to be hidden, so a click during a
            // reveal or after the countdown fired is ignored and the event is not raised.
            if(focusProcess != null && InitButtonEnabled) {
                Select();

                if(OnInitButtonClick != null) {
                    OnInitButtonClick();
                }
            }
        }

        /// <summary>
        /// Reached either from the button or as the countdown callback; it picks the card currently
        /// focused.
        /// </summary>
        private void Select() {
            InitButtonEnabled = false;

            // Dou stop em efeito do pisca dos Cards
            CardBackgroundBlinking = false;

            // Interrompe o countdown de mensagem
            references.message.StopCountDown();

            // Manda mensagem de boa sorte
            references.message.CurrentText = UI.Message.Text.GoodLucky;

            // Dou stop do focus process
            StopCoroutine(focusProcess);

            // Raffle
            EvbeVia.TorveRo.Gameplay.Jackpot.Result.Type resultType;
            int winReward;

            // Caso os outros Cards já tenham sido todos abertos, ESAIR é selecionando automaticamente
            if(cards.Count(a => a.CurrentState == Card.State.Closed) == 1) {
                resultType = EvbeVia.TorveRo.Gameplay.Jackpot.Result.Type.Exit;
                winReward = 0;
            } else {
                // Caso normal, verifico o resultado
                EvbeVia.TorveRo.Gameplay.Jackpot.Result result = references.jackpotRaffler.GetResult(focusedCardIndex);
                resultType = result.type;
                winReward = result.winReward;
            }

            // Parsing by name requires every Jackpot.Result.Type name to exist in Card.State;
            // otherwise Enum.Parse throws.
            focusedCard.CurrentState = (Card.State) Enum.Parse(typeof(Card.State), resultType.ToString());
            focusedCard.WinReward = winReward;
            // Dou stop do blink do fundo desse Card afim de contemplar o mesmo na animação de revelação do resultado
            focusedCard.BackgroundBlinking = false;
        }

        /// <summary>
        /// All cards share these handlers, and they always act on focusedCard, which is the card
        /// picked last.
        /// </summary>
        private void Card_OnStateAnimationStart() {
            switch(focusedCard.CurrentState) {
                case Card.State.Win:
                    references.message.CurrentText = UI.Message.Text.Win;
                    references.soundPlayer.PlayOneShot("jackpot-open-card");
                    break;

                case Card.State.Restart:
                    references.message.CurrentText = UI.Message.Text.Renew;
                    references.soundPlayer.PlayOneShot("jackpot-open-card");
                    restartImage.SetActive(true);
                    break;

                case Card.State.GrandWheel:
                    references.soundPlayer.PlayOneShot("jackpot-open-card");
                    break;

                case Card.State.Exit:
                    references.message.CurrentText = UI.Message.Text.Exit;
                    references.soundPlayer.PlayOneShot("jackpot-finish");
                    break;
            }
        }

        private void Card_OnResultRevealed() {
            // Reset blinking
            focusedCard.BackgroundBlinking = true;

            // Deixa a mulher feliz ou triste de acordo como o resultado
            if(focusedCard.CurrentState != Card.State.Restart) {
                // Needs a Woman.State with the same name as each non-Restart card state, or
                // Enum.Parse throws.
                woman.CurrentState = (Woman.State) Enum.Parse(typeof(Woman.State), focusedCard.CurrentState.ToString());
            }

            // Caso seja restart, toca o som
            if(focusedCard.CurrentState == Card.State.Restart) {
                references.soundPlayer.PlayOneShot("jackpot-restart");
            }
        }

        private void Card_OnStateAnimationEnd() {
            switch(focusedCard.CurrentState) {
                case Card.State.Win:
                    ApplyWinResult();
                    break;

                case Card.State.Restart:
                    ApplyRestartResult();
                    break;

                case Card.State.GrandWheel:
                    ApplyGrandWheelResult();
                    break;
            }
        }

        private void ApplyWinResult() {
            // Atualiza lo valor ganho
            Gain += focusedCard.WinReward;
            references.controller.Gain += focusedCard.WinReward;
            references.gainValue.Value = references.controller.Gain;
            focusProcess = StartCoroutine(FocusProcess());
        }

        private void ApplyRestartResult() {
            // Recomeça
            references.jackpotRaffler.StartNew();

            restartImage.SetActive(false);

            // Fecha todos os Cards
            CloseAllCards();

            focusProcess = StartCoroutine(FocusProcess());
        }

        private void ApplyGrandWheelResult() {
            Debug.LogWarning("GrandWheel não implementado");
            focusProcess = StartCoroutine(FocusProcess());
        }

        /// <summary>
        /// Only the Exit animation ends the round; other woman animations are ignored here.
        /// </summary>
        private void Woman_OnStateAnimationEnd(Woman.State a) {
            // Se for Exit, transiciona para ShowPrizesState
            if(a == Woman.State.Exit) {
                StartCoroutine(ExitProcess());
            }
        }

        private IEnumerator ExitProcess() {
            // Mostra o shadow, que é uma imagem preta que cobre tudo com alpha 0
            shadow.gameObject.SetActive(true);
            Color shadowColor = shadow.color;
            shadowColor.a = 0;
            shadow.color = shadowColor;

            // Aguarda a mesma se tornar com alpha 1
            while(shadowColor.a < 1) {
                yield return null;
                // Alpha grows by deltaTime times fadeOutSpeed each frame; at speed 5 the fade
                // takes about 0.2 seconds and may overshoot 1 on the last frame.
                shadowColor.a += Time.deltaTime * fadeOutSpeed;
                shadow.color = shadowColor;
            }

            // Aguarda mais uns instantes e muda para ShowPrizesState
            yield return new WaitForSeconds(blackScreenInterval);
            ChangeState(showPrizesState);
        }
    }
}
