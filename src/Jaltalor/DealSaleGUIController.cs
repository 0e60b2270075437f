/*
 * Bridges the deal-sale singleton to the UI through two inspector-wired events: one carries
 * whether a deal is running, and the other carries an hh:mm:ss countdown string. Start waits frame
 * by frame until the singleton exists, subscribes four handlers, then pushes the current deal
 * state once. OnDestroy removes the same four handlers, but only while the singleton still exists.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Jaltalor
{
	[System.Serializable]
	public class TimeSpanHolder
	{
		public int days;
		public int hours = 3;
		public int minutes;
		public int seconds;

		public TimeSpanHolder()
		{ }

		public System.TimeSpan GetTimeSpan()
		{
			return new System.TimeSpan(days, hours, minutes, seconds);
		}
	}

	public class DealSaleGUIController : MonoBehaviour
	{
		private DealSaleController DSC { get { return DealSaleController.Instance; } }

		[SerializeField]
		private UnityEvent<bool> SaleEvent;

		[SerializeField]
		private UnityEvent<string> TimeUpdateEvent;

		private IEnumerator Start()
		{
			// Polls once per frame, and once the singleton is present it waits one more frame
			// before subscribing.
			while (true)
			{
				if (DSC)
				{
					yield return new WaitForEndOfFrame();
					break;
				}
				yield return new WaitForEndOfFrame();
			}

			DSC.WorkingDealTickRestDaysHourMinSecEvent += OnDealTick;
			DSC.WorkingDealTimePassedEvent += OnDealTimePassed;
			DSC.WorkingDealStartEvent += OnDealStart;
			DSC.PausedDealStartEvent += OnPausedDealStart;
			SaleEvent.Invoke(DSC.IsDealTime);
		}

		private void OnDestroy()
		{
			if (DSC)
			{
				DSC.WorkingDealTickRestDaysHourMinSecEvent -= OnDealTick;
				DSC.WorkingDealTimePassedEvent -= OnDealTimePassed;
				DSC.WorkingDealStartEvent -= OnDealStart;
				DSC.PausedDealStartEvent -= OnPausedDealStart;
			}
		}

		private void OnDealTick(int days, int hours, int minutes, float seconds)
		{
			// Days are dropped and seconds are cut to whole ones, so 1 day 2 h shows "02:..", and
			// 59.6 s shows "59".
			TimeUpdateEvent.Invoke($"{hours:00}:{minutes:00}:{(int)seconds:00}");
		}

		/// <summary>
		/// Both values are ignored; the display is forced to 00:00:00 before the sale state is
		/// refreshed.
		/// </summary>
		private void OnDealTimePassed(double value1, double value2)
		{
			TimeUpdateEvent.Invoke($"{0:00}:{0:00}:{0:00}");
			SaleEvent.Invoke(DSC.IsDealTime);
		}

		private void OnDealStart()
		{
			SaleEvent.Invoke(DSC.IsDealTime);
		}

		private void OnPausedDealStart()
		{
			TimeUpdateEvent.Invoke($"{0:00}:{0:00}:{0:00}");
			SaleEvent.Invoke(DSC.IsDealTime);
		}

	}
}
