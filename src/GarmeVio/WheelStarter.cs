/*
 * Calls SetBlocked(false, true) on a wheel controller after the first frame ends, then hooks its
 * spin result so each result is added to the shared player's coins and SetBlocked(false, true) is
 * called again.
 */
using System.Collections;
using System.Collections.Generic;
using Quamenix;
using UnityEngine;

namespace GarmeVio
{
    public class WheelStarter : MonoBehaviour
    {
        [SerializeField] private WheelController wheelController;

        SlotPlayer MPlayer => SlotPlayer.Instance;
        
        private IEnumerator Start()
        {
            // Defers this setup until after all Start calls of the first frame have run.
            yield return new WaitForEndOfFrame();

            if (!wheelController)
            {
                wheelController = GetComponent<WheelController>();
            }
            
            if (wheelController)
            {
                wheelController.SetBlocked(false, true);
                // Plain assignment replaces any handler set earlier.
                wheelController.SpinResultEvent = (result, force) =>
                {
                    if (MPlayer)
                    {
                        MPlayer.AddCoins(result);
                    }

                    wheelController.SetBlocked(false, true);
                };
            }
        }
    }
}
