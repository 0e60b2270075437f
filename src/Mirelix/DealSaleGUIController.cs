/*
 * Passes deal timing from the DealSaleController singleton to the UI through two serialized Unity
 * events. One carries a bool for whether a deal is active. The other carries an hh:mm:ss countdown
 * string. Start subscribes to the singleton's events and pushes the current state, and OnDestroy
 * removes the same four handlers. When a deal's time passes or a paused deal starts, the countdown
 * is reset to 00:00:00 and the sale flag is read again from IsDealTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Mirelix
{
    [System.Serializable]
    public class TimeSpanHolder
    {
        public int days;
        public int minutes;
        public int seconds;
        /// <summary>
        /// Hours defaults to 3 and the rest to 0, so an unedited holder gives a three-hour span.
        /// </summary>
        public int hours = 3;
        public TimeSpan GetTimeSpan()
        {
            return new System.TimeSpan(days, hours, minutes, seconds);
        }
    }

    public class DealSaleGUIController : MonoBehaviour
    {
        [SerializeField] UnityEvent<bool> SaleEvent;
        [SerializeField] UnityEvent<string> TimeUpdateEvent;

        private DealSaleController DSC => DealSaleController.Instance;

        IEnumerator Start()
        {
            // Waits until the end of the first frame, so the Instance lookup happens after that
            // frame.
            yield return new WaitForEndOfFrame();
            // If no instance exists, nothing is subscribed and SaleEvent is never raised.
            if (DSC)
            {
                DSC.WorkingDealTickRestDaysHourMinSecEvent += Tick;
                DSC.WorkingDealTimePassedEvent += OnTimePassed;
                DSC.WorkingDealStartEvent += OnWorkingDealStart;
                DSC.PausedDealStartEvent += OnPausedDealStart;
                SaleEvent.Invoke(DSC.IsDealTime);
            }
        }

        private void OnDestroy()
        {
            if (DSC)
            {
                DSC.WorkingDealTickRestDaysHourMinSecEvent -= Tick;
                DSC.WorkingDealTimePassedEvent -= OnTimePassed;
                DSC.WorkingDealStartEvent -= OnWorkingDealStart;
                DSC.PausedDealStartEvent -= OnPausedDealStart;
            }
        }

        private void Tick(int d, int h, int m, float s)
        {
            // Days are dropped and seconds are truncated, so h=5, m=3, s=7.9 shows "05:03:07".
            TimeUpdateEvent.Invoke(string.Format("{0:00}:{1:00}:{2:00}", h, m, (int)s));
        }

        private void OnTimePassed(double msec, double totalmsec)
        {
            TimeUpdateEvent.Invoke(string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0));
            SaleEvent.Invoke(DSC.IsDealTime);
        }

        private void OnWorkingDealStart()
        {
            SaleEvent.Invoke(DSC.IsDealTime);
        }

        private void OnPausedDealStart()
        {
            TimeUpdateEvent.Invoke(string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0));
            SaleEvent.Invoke(DSC.IsDealTime);
        }
    }
}
