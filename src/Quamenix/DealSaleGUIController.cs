/*
 * Shows a deal or sale countdown in the UI by relaying events from the DealSaleController
 * singleton into two serialized UnityEvents: one carries a bool telling whether a deal is active,
 * the other carries an hh:mm:ss string. Start subscribes four handlers after two end-of-frame
 * waits, and OnDestroy removes the same four. The tick handler formats the remaining time. The
 * time-passed and paused handlers write 00:00:00 and re-read IsDealTime, while the start handler
 * only refreshes the bool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using UnityEngine.UI;


namespace Quamenix
{
    [Serializable]
    public class TimeSpanHolder
    {
        public int days;
        public int hours = 3;
        public int minutes;
        public int seconds;

        public TimeSpanHolder()
        {
        }

        public TimeSpan GetTimeSpan()
        {
            return new TimeSpan(days, hours, minutes, seconds);
        }
    }


    public class DealSaleGUIController : MonoBehaviour
    {
        
        
        [SerializeField]
        private UnityEvent<bool> SaleEvent;
        [SerializeField]
        private UnityEvent<string> TimeUpdateEvent;

        
        /// <summary>
        /// Looked up on every access, so OnDestroy unsubscribes from whichever instance exists at
        /// that moment, and the null check skips it if none does.
        /// </summary>
        private DealSaleController DSC => DealSaleController.Instance;
        // Start is called before the first frame update

        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();




            // If no controller exists after the first wait, the coroutine ends with no
            // subscriptions and neither UnityEvent is ever raised from here.
            if(DSC)
            {
                yield return new WaitForEndOfFrame();
                DSC.WorkingDealTickRestDaysHourMinSecEvent += UpdateTimeEvent;
                DSC.WorkingDealTimePassedEvent += UpdateTimeEvent1;
                DSC.WorkingDealStartEvent += UpdateTimeEvent2;
                DSC.PausedDealStartEvent += UpdateTimeEvent3;

                // Sets the initial sale state straight away instead of waiting for the first deal
                // event.
                SaleEvent.Invoke(DSC.IsDealTime);
            }


            yield return null;
        }


        private void OnDestroy()
        {
            if(DSC)
            {
                DSC.WorkingDealTickRestDaysHourMinSecEvent -= UpdateTimeEvent;
                DSC.WorkingDealTimePassedEvent -= UpdateTimeEvent1;
                DSC.WorkingDealStartEvent -= UpdateTimeEvent2;
                DSC.PausedDealStartEvent -= UpdateTimeEvent3;
            }
        }

        private void UpdateTimeEvent(int days, int hours, int minutes, float seconds)
        {
            // Days are dropped, so 1 day 2 h shows as 02; float seconds are cut to whole ones, so 5.6
            // shows as 05 (rounding would show 59.6 as 60).
            TimeUpdateEvent.Invoke($"{hours:00}:{minutes:00}:{(int)seconds:00}");
        }

        /// <summary>
        /// Both doubles are ignored, and the text resets to 00:00:00 because the deal time has
        /// elapsed.
        /// </summary>
        private void UpdateTimeEvent1(double a, double b)
        {
            TimeUpdateEvent.Invoke($"{0:00}:{0:00}:{0:00}");
            SaleEvent.Invoke(DSC.IsDealTime);
        }


        /// <summary>
        /// Only the bool is refreshed, and the countdown text is left for the next tick to fill in.
        /// </summary>
        private void UpdateTimeEvent2()
        {
            SaleEvent.Invoke(DSC.IsDealTime);
        }
        private void UpdateTimeEvent3()
        {
            TimeUpdateEvent.Invoke($"{0:00}:{0:00}:{0:00}");

            SaleEvent.Invoke(DSC.IsDealTime);
        }
    }
}
