using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GarmeVio
{
    /// <summary>
    /// Roda de bônus: o botão gira a roda até um setor sorteado; no fim chama SpinResultEvent com as moedas do setor.
    /// </summary>
    public class WheelController : MonoBehaviour
    {
        [SerializeField] private Sector[] sectors;
        [SerializeField] private Transform wheel;
        [SerializeField] private Button spinButton;
        [SerializeField] private float spinTime = 4f;
        [SerializeField] private int voltas = 5;
        public UnityEvent resultEvent = new UnityEvent();

        /// <summary>(moedas do setor, giro forçado: sempre false, a roda só sorteia).</summary>
        public Action<int, bool> SpinResultEvent;

        /// <summary>O setor sob o ponteiro: o da cena com a roda parada, depois o de cada resultado.</summary>
        [SerializeField] private Sector winSector;
        private bool blocked = true;

        public Sector WinSector
        {
            get { return winSector; }
        }

        /// <summary>Bloqueia ou libera o giro; com atualizaBotao o botão de girar acompanha.</summary>
        public void SetBlocked(bool blocked, bool atualizaBotao)
        {
            this.blocked = blocked;
            if (atualizaBotao && spinButton)
            {
                spinButton.interactable = !blocked;
            }
        }

        /// <summary>Botão de girar.</summary>
        public void Spin()
        {
            if (blocked || sectors.Length == 0)
            {
                return;
            }

            SetBlocked(true, true);
            StartCoroutine(Girar(UnityEngine.Random.Range(0, sectors.Length)));
        }

        private IEnumerator Girar(int setor)
        {
            float passo = 360f / sectors.Length;
            float fim = voltas * 360f + setor * passo;
            for (float t = 0; t < spinTime; t += Time.deltaTime)
            {
                float k = t / spinTime;
                wheel.localEulerAngles = new Vector3(0, 0, fim * (1 - (1 - k) * (1 - k)));
                yield return null;
            }
            wheel.localEulerAngles = new Vector3(0, 0, fim);

            winSector = sectors[setor];
            winSector.hitEvent.Invoke();
            resultEvent.Invoke();
            if (SpinResultEvent != null)
            {
                SpinResultEvent(winSector.value, false);
            }
        }
    }
}
