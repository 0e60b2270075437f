/*
 * Maps keyboard keys to the game's on-screen buttons, invoking a button's onClick only when that
 * button is interactable. Start collects buttons 1 to 7 from the controller's references, the
 * long-press component of button 7, and the scene's ConfigureState and JackpotState. Update then
 * reads keys every frame, and does nothing while PixManager.PixAberto is true. In credits mode, P
 * and X start a coroutine that adds up quick presses and passes the total to
 * Databases.Player.IncreaseCreditsFromExternal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.Gameplay {
    public class KeyboardInput : MonoBehaviour {
        [SerializeField]
        GameController controller;
        List<Button> buttons;
        ButtonLongPress button7LongPress;
        State configureState;
        JackpotState jackpotState;

        public bool CreditsEnabled { get; set; }

        private void Start() {
            buttons = new List<Button> {
                controller.References.buttons.button1.GetComponent<Button>(),
                controller.References.buttons.button2.GetComponent<Button>(),
                controller.References.buttons.button3.GetComponent<Button>(),
                controller.References.buttons.button4.GetComponent<Button>(),
                controller.References.buttons.button5.GetComponent<Button>(),
                controller.References.buttons.button6.GetComponent<Button>(),
                controller.References.buttons.button7.GetComponent<Button>(),
            };

            button7LongPress = controller.References.buttons.button7.GetComponent<ButtonLongPress>();
            configureState = FindObjectOfType<ConfigureState>();
            jackpotState = FindObjectOfType<JackpotState>();
        }

        /// <summary>
        /// Takes a 1-based button number: 7 becomes index 6, which is button7. A number outside 1
        /// to 7 throws.
        /// </summary>
        void ClickOnButton(int i) {
            i--;
            Button button = buttons[i];
            if(button.interactable) {
                button.onClick.Invoke();
            }
        }

        void Button7LongPress() {
            if(buttons[6].interactable) {
                button7LongPress.onLongPress.Invoke();
            }
        }

        private void Update() {
            // Play (sempre habilitado - exceto se Pix estiver aberto)
            if(Input.GetKeyDown(KeyCode.R) && !PixManager.PixAberto) {
                ClickOnButton(1);
                // Returning here means one R press clicks button 1 only once in this frame, and
                // every later key check is skipped.
                return;
            }

            // Se Pix estiver aberto, ignorar todos os outros inputs
            if(PixManager.PixAberto) {
                return;
            }

            // Se estiver habilitado e no estado de Credits, vai interpretar para aumentar os créditos
            if(CreditsEnabled) {
                if(Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.X)) {
                    // The increasingCredits flag keeps a second collecting coroutine from starting
                    // while one is already running.
                    if(!increasingCredits) {
                        StartCoroutine(IncreaseCredits());
                    }
                }
            }

            // Play
            if(Input.GetKeyDown(KeyCode.R)) {
                ClickOnButton(1);
            }

            // Select
            if(Input.GetKeyDown(KeyCode.T)) {
                ClickOnButton(3);
            }

            // Change Bat
            if(Input.GetKeyDown(KeyCode.Y)) {
                ClickOnButton(4);
            }

            // Bet
            if(Input.GetKeyDown(KeyCode.G)) {
                ClickOnButton(5);
            }

            // Prize
            if(Input.GetKeyDown(KeyCode.F)) {
                ClickOnButton(6);
            }

            // Auto Play
            if(Input.GetKeyDown(KeyCode.V)) {
                // V toggles auto play: an active auto play is closed, otherwise it is opened
                // through button 7's long-press event.
                if(controller.References.autoPlay.Activated) {
                    controller.References.autoPlay.Close();
                } else {
                    if(buttons[6].interactable) {
                        Button7LongPress();
                    }
                }
            }

            // Bank
            if(Input.GetKeyDown(KeyCode.B)) {
                // Caso seja Jackpot (engine usa B para jogar no jackpot)
                if(jackpotState.enabled) {
                    // While the jackpot state component is enabled, B goes to its start-button
                    // handler instead of button 7.
                    jackpotState.InitButtonClick();
                } else {
                    ClickOnButton(7);
                }
            }
        }

        bool increasingCredits;

        IEnumerator IncreaseCredits() {
            // Credits are only added while the configure state is enabled.
            if(!configureState.enabled) {
                yield break;
            }

            increasingCredits = true;

            // StartCoroutine runs this body at once in the same frame, so the press that started
            // it is counted on the first pass. With lastPressTime at 0, the first check of the
            // while condition then uses that press's time.
            float lastPressTime = 0; // Variável para rastrear o último tempo de pressionamento
            int amount = 0;

            // Continua enquanto não há interrupções por mais de 0,7 segundos
            do {
                if(Input.GetKeyDown(KeyCode.P)) {
                    amount += 100;
                    lastPressTime = Time.time; // Atualiza o tempo de última pressão
                }
                if(Input.GetKeyDown(KeyCode.X)) {
                    amount += 50;
                    lastPressTime = Time.time; // Atualiza o tempo de última pressão
                }
                yield return null;
            } while(Time.time - lastPressTime < 0.7f && configureState.enabled);

            Databases.Player.IncreaseCreditsFromExternal(amount);

            increasingCredits = false;
        }
    }
}
