using UnityEngine;
using UnityEngine.Events;

namespace GarmeVio
{
    /// <summary>Um setor da roda de bônus: as moedas que paga e o evento de quando a roda para nele.</summary>
    public class Sector : MonoBehaviour
    {
        public int value;
        public UnityEvent hitEvent = new UnityEvent();
    }
}
