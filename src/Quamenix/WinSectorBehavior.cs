using UnityEngine;

namespace Quamenix
{
    /// <summary>
    /// Script para efeitos quando uma determinada parte da roleta
    /// cai em um setor específico.
    /// </summary>
    public class WinSectorBehavior : MonoBehaviour
    {
        GarmeVio.Sector winSector;
        
        GarmeVio.WheelController wheel;

        protected GarmeVio.Sector WinSector
        {
            get => winSector;
            private set => winSector = value;
        }

        protected GarmeVio.WheelController Wheel
        {
            get => wheel;
            private set => wheel = value;
        }

        // Start is called before the first frame update
        void Start()
        {
            // Starting runs only if a WheelController is found on this object or a parent and it
            // has a win sector.
            Wheel = GetComponentInParent<GarmeVio.WheelController>();

            if (!Wheel)
            {
                return;
            }
            
            winSector = Wheel.WinSector;

            if (!winSector)
            {
                return;
            }
            
            Starting();
        }

        /// <summary>
        /// Cancel runs on destroy even when Starting never ran, so overrides must cope with unset
        /// fields.
        /// </summary>
        void OnDestroy()
        {
            Cancel();
        }

        protected virtual void Starting()
        {
        }

        protected virtual void Cancel()
        {

        }
    }
}
