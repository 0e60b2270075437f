/*
 * When enabled, fills the cash-out screen with the credit count divided by the current game coin,
 * the credits as a currency amount, and a random four-digit code. It also starts a looping sound
 * if one is named, and disabling stops that loop. valorFormatado picks a culture from three
 * cfgMoeda codes, with pt-BR for any other, then scales the value before currency formatting.
 */
using TorveRo.Gameplay;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

namespace TorveRo.UI.Screens
{
    public class CashOutScreen : MonoBehaviour
    {
        [SerializeField]
        private GameController controller;

        [SerializeField]
        private Text creditsText;

        [SerializeField]
        private Text valueText;

        [SerializeField]
        private Text codeText;

        [SerializeField]
        private SoundPlayer soundPlayer;

        [SerializeField]
        [Tooltip("Nome do som na lista do SoundPlayer. Vazio = tela sem som.")]
        private string somDoCobrar = "cashout-loop";

        public string valorFormatado(int valor)
        {
            CultureInfo culture;

            if (Configs.Instance.cfgMoeda == 188)
                culture = CultureInfo.CreateSpecificCulture("es-PY");

            else if (Configs.Instance.cfgMoeda == 47)
                culture = CultureInfo.CreateSpecificCulture("es-CL");

            else if (Configs.Instance.cfgMoeda == 69)
                culture = CultureInfo.CreateSpecificCulture("en-US");

            else
                culture = CultureInfo.CreateSpecificCulture("pt-BR");

            // These two codes multiply by 10, and the rest divide by 100: 250 becomes 2500 here,
            // or 2.5 below.
            if (Configs.Instance.cfgMoeda == 188 || Configs.Instance.cfgMoeda == 47)
                return ((double)(valor * 10F)).ToString("C", culture);

            return ((double)(valor / 100F)).ToString("C", culture);
        }

        private void OnEnable()
        {
            // Integer division truncates, e.g. 250 credits with a coin of 100 shows 2.
            creditsText.text = (controller.Credits / variaveis.CurrentGameCoin).ToString();
            valueText.text = valorFormatado(controller.Credits);
            // The upper bound is exclusive, giving 0 to 9999; the format pads to four digits, so
            // 42 shows as 0042.
            codeText.text = Random.Range(0, 10000).ToString("0000");

            if (soundPlayer != null && !string.IsNullOrEmpty(somDoCobrar))
                soundPlayer.PlayLoop(somDoCobrar);
        }

        private void OnDisable()
        {
            if (soundPlayer != null && !string.IsNullOrEmpty(somDoCobrar))
                soundPlayer.StopLoop(somDoCobrar);
        }
    }
}
