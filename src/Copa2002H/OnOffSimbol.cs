using UnityEngine;
using UnityEngine.UI;

namespace Copa2002H
{
    /// <summary>Uma lâmpada da roleta: acesa (sOn), apagada (sOff), piscando ou acesa por um instante.</summary>
    public class OnOffSimbol : MonoBehaviour
    {
        public Image simbolImg;
        public Sprite sOn;
        public Sprite sOff;
        public float piscaTempo = 0.25f;
        public float autoTempo = 0.3f;

        public void turnOff()
        {
            CancelInvoke();
            simbolImg.sprite = sOff;
        }

        /// <summary>Pisca até ser apagada ou parada.</summary>
        public void flash()
        {
            CancelInvoke();
            simbolImg.sprite = sOn;
            InvokeRepeating("pisca", piscaTempo, piscaTempo);
        }

        void pisca()
        {
            simbolImg.sprite = simbolImg.sprite == sOn ? sOff : sOn;
        }

        /// <summary>Fim do giro: as lâmpadas que não saíram ficam apagadas.</summary>
        public void setStoped()
        {
            turnOff();
        }

        /// <summary>Acende e apaga sozinha depois de autoTempo.</summary>
        public void AutoOn()
        {
            CancelInvoke();
            simbolImg.sprite = sOn;
            Invoke("turnOff", autoTempo);
        }
    }
}
