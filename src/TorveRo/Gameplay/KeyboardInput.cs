/*
 * Maps keyboard keys to the game's on-screen buttons, credit entry and bonus actions, polled once
 * per frame in Update. Start caches the seven buttons from the controller's references and looks
 * up the configure, jackpot and bonus states in the scene. All input is ignored while
 * PixManager.PixAberto is set. Credit keys add fixed amounts that depend on
 * SystemConfig.Instance.InterfaceMode and add to a running total in PlayerPrefs under
 * lastReceived. Letter keys press buttons only when those buttons are interactable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorveRo;
using TorveRo.Gameplay;


namespace TorveRo.Gameplay

#region
{
    public class KeyboardInput : MonoBehaviour
        {
            #endregion

            public MenuButton menu;
            /// <summary>
            /// nDown and yDown track whether N and Y are held, for the N+Y chord that opens the
            /// menu.
            /// </summary>
            private bool nDown = false;
            private bool yDown = false;
      [SerializeField] private GameController controller;
            /// <summary>
            /// True while IncreaseCredits is collecting presses.
            /// </summary>
            private bool increasingCredits;
            private List<Button> buttons;
            private ButtonLongPress button7LongPress;
            private State configureState;
            private JackpotState jackpotState;
            private CaldeiraoHM caldState;
            private FakeJackpotHM fkState;
            private BonusTigreST BonusTigreState;

            /// <summary>
            /// Gate for the credit keys. Key 4 in mode 0 also checks it to decide which branch
            /// opens the admin screen.
            /// </summary>
            public bool CreditsEnabled { get; set; }

            /// <summary>
            /// Caches buttons 1 to 7 in order, so ClickOnButton(n) maps to buttons[n - 1]. Any
            /// bonus state not found in the scene stays null.
            /// </summary>
            private void Start()
            {
                buttons = new List<Button>
            {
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
                caldState = FindObjectOfType<CaldeiraoHM>();
                fkState = FindObjectOfType<FakeJackpotHM>();
                BonusTigreState = FindObjectOfType<BonusTigreST>();
            }

            /// <summary>
            /// Takes a 1-based button number and skips buttons that aren't interactable, so keys
            /// follow the same enable rules as the screen. Example: ClickOnButton(7) invokes
            /// buttons[6].onClick.
            /// </summary>
            private void ClickOnButton(int a)
            {
                a--;
                var b = buttons[a];

                if (b.interactable)
                    b.onClick.Invoke();
            }

            /// <summary>
            /// Triggers button 7's long-press action, again only when button 7 is interactable.
            /// </summary>
            private void Button7LongPress()
            {
                if (buttons[6].interactable)
                    button7LongPress.onLongPress.Invoke();
            }

            private void Update()
            {
                #region
                // Every key is ignored while this flag is set, including the key-ups for the menu
                // chord.
                if (PixManager.PixAberto)
                {
                    return;
                }
                #endregion


                // Credit keys work only when credits are enabled and the cash-out screen is
                // hidden. In mode 0 only P, X and key 4 act here. Modes 1 and 2 map keys 1 to 7 to
                // rising amounts; for example, key 3 adds 500 in mode 1 and 1000 in mode 2.
                if (CreditsEnabled && !controller.References.cashOutScreen.activeInHierarchy)
                {
                    if (Input.GetKeyDown(KeyCode.P) && SystemConfig.Instance.InterfaceMode == 0)
                    {
                        poeCredito(100);
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(100);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(100);
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(200);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(500);
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(500);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(1000);
                    }
                    // In mode 0 this key calls AdmScreen.Instance.showAdm instead of adding
                    // credits.
                    if (Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha4))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 0)
                            AdmScreen.Instance.showAdm();
                        else if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(1000);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(2000);
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.Alpha5))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(2000);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(5000);
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.Alpha6))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(5000);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(10000);
                    }
                    if (Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.Alpha7))
                    {
                        if (SystemConfig.Instance.InterfaceMode == 1)
                            poeCredito(10000);
                        else if (SystemConfig.Instance.InterfaceMode == 2)
                            poeCredito(20000);
                    }
                    // X adds 50 in every mode.
                    if (Input.GetKeyDown(KeyCode.X))
                    {                
                            poeCredito(50);
                    }
                }

                // Covers mode 0 when credits are disabled. Together with the check above, a single
                // key 4 press in mode 0 calls showAdm at most once. With credits enabled and the
                // cash-out screen showing, neither check fires.
                if (Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha4))
                {                    
                        if (SystemConfig.Instance.InterfaceMode == 0 && !CreditsEnabled)
                            AdmScreen.Instance.showAdm();
                }
                // L calls showAdm in modes 1 and 2 but not in mode 0.
                if (Input.GetKeyDown(KeyCode.L))
                {
                    if (SystemConfig.Instance.InterfaceMode == 1)
                        AdmScreen.Instance.showAdm();
                    else if (SystemConfig.Instance.InterfaceMode == 2)
                        AdmScreen.Instance.showAdm();
                }

                // Key-ups clear the held flags before this frame's key-downs set them.
                if (Input.GetKeyUp(KeyCode.N))
                {
                    nDown = false;
                }
                if (Input.GetKeyUp(KeyCode.Y))
                {
                    yDown = false;
                }

                if (Input.GetKeyDown(KeyCode.N))
                {
                    nDown = true;
                }
                if (Input.GetKeyDown(KeyCode.Y))
                {
                    yDown = true;
                }

                // While both keys are held, menu.OnClick runs on every frame and the single-key
                // actions below are skipped. Pressing the second key of the pair opens the menu
                // instead of clicking that key's button.
                if (nDown && yDown)
                {
                    menu.OnClick();
                }
                else
                {
                    if (Input.GetKeyDown(KeyCode.T)) //Handpay
                    {
                        ClickOnButton(3);
                    }
                    if (Input.GetKeyDown(KeyCode.Y)) //Cash out
                    {
                        ClickOnButton(4);
                    }
                    if (Input.GetKeyDown(KeyCode.N)) //Beting +
                    {
                        ClickOnButton(2);
                    }
                    // G goes to selectItem on whichever of fkState or caldState is enabled,
                    // otherwise it clicks button 5.
                    if (Input.GetKeyDown(KeyCode.G)) //Beting - / LinhaX
                    {
                        if (isFakeJack())
                            fkState.selectItem();
                        else if (isCalderon())
                            caldState.selectItem();
                        else
                            ClickOnButton(5);
                    }
                    if (Input.GetKeyDown(KeyCode.F)) //Apostar
                    {
                        ClickOnButton(6);
                    }
                    // V closes autoplay when it is active, otherwise it triggers button 7's long
                    // press.
                    if (Input.GetKeyDown(KeyCode.V)) //AutoPlay
                    {
                        if (controller.References.autoPlay.Activated)
                            controller.References.autoPlay.Close();
                        else
                            if (buttons[6].interactable)
                            Button7LongPress();
                    }
                    // B goes to the first enabled state in this order: jackpot, fake jackpot,
                    // caldState, tiger bonus. Otherwise it clicks button 7. The fake jackpot is
                    // consulted only when fkState was found in the scene.
                    if (Input.GetKeyDown(KeyCode.B)) //Bono
                    {
                        if (fkState != null)                        
                        {
                                if (jackpotState.enabled)
                                                    jackpotState.InitButtonClick();
                                else if (isFakeJack())
                                    fkState.clickItem();
                                else if (isCalderon())
                                    caldState.clickItem();
                                else if (isTigerBonus())
                                BonusTigreState.StartBonus();
                            else
                                    ClickOnButton(7);
                        } 
                        else if (jackpotState.enabled)                        
                        {
                            jackpotState.InitButtonClick();
                        }
                        else if (isCalderon())
                        {
                            caldState.clickItem();
                        }
                        else if (isTigerBonus())
                        {
                            BonusTigreState.StartBonus();
                        }
                        else
                        {
                            ClickOnButton(7);
                        }                        
                    }
                }
            }

            /// <summary>
            /// These helpers return false when their state wasn't found, so keys are never routed
            /// to a bonus absent from the scene.
            /// </summary>
            private bool isCalderon()
            {
                if (caldState != null)
                    return caldState.enabled;
                else
                    return false;
            }

            private bool isFakeJack()
            {
                if (fkState != null)
                    return fkState.enabled;
                else
                    return false;
            }

            private bool isTigerBonus()
            {
                if (BonusTigreState != null)
                    return BonusTigreState.enabled;
                else
                    return false;
            }

            /// <summary>
            /// Collects P (100) and X (50) presses until 0.7 s pass without one or the configure
            /// state turns off, then credits the sum in one call. Example: P then X within 0.7 s
            /// adds 150. It does nothing if the configure state is disabled when it starts.
            /// </summary>
            private IEnumerator IncreaseCredits()
            {
                if (!configureState.enabled)
                    yield break;
                increasingCredits = true;
                float lastPressTime = 0.0f;
                int amount = 0;

                do
                {
                    if (Input.GetKeyDown(KeyCode.P))
                    {
                        amount += 100;
                        lastPressTime = Time.time;
                    }
                    if (Input.GetKeyDown(KeyCode.X))
                    {
                        amount += 50;
                        lastPressTime = Time.time;
                    }

                    yield return null;
                }
                while ((Time.time - lastPressTime) < 0.7f && configureState.enabled);

                Databases.Player.IncreaseCreditsFromExternal(amount);
                // lastReceived holds a running total of keyboard credits; GetInt returns 0 on
                // first use.
                PlayerPrefs.SetInt("lastReceived", PlayerPrefs.GetInt("lastReceived", 0) + amount);
                PlayerPrefs.Save();
                increasingCredits = false;
            }

            /// <summary>
            /// Credits the amount at once, adds it to lastReceived, and saves PlayerPrefs on every
            /// call.
            /// </summary>
            void poeCredito(int a)
            {
                Databases.Player.IncreaseCreditsFromExternal(a);
                PlayerPrefs.SetInt("lastReceived", PlayerPrefs.GetInt("lastReceived", 0) + a);
                PlayerPrefs.Save();
            }
        }
}
