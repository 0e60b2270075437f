using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace SelnoTro
{

  /// <summary>
  /// Serialized so the duration can be set in the Inspector; values past their usual range carry
  /// over when converted.
  /// </summary>
  [System.Serializable]
  public class TimeSpanHolder
  {

    public int days;
    /// <summary>
    /// A new holder defaults to a three-hour span.
    /// </summary>
    public int hours = 3;
    public int minutes;
    public int seconds;

    public System.TimeSpan GetTimeSpan()
    {
      // Overflowing fields carry over: hours = 30 gives 1 day 6 hours.
      return new System.TimeSpan(days, hours, minutes, seconds);
    }

  }

  public class DealSaleGUIController : MonoBehaviour {

    #region Variables

    [SerializeField] UnityEvent<bool> SaleEvent;
    [SerializeField] UnityEvent<string> TimeUpdateEvent;
    
    #endregion

    #region Properties

    DealSaleController DSC => DealSaleController.Instance;

    #endregion

    #region Methods

    /// <summary>
    /// Runs as a coroutine so the controller lookup happens at the end of the first frame, not
    /// during Start. If DSC is null then, nothing is subscribed and SaleEvent is never raised.
    /// </summary>
    IEnumerator Start()
    {
      yield return new WaitForEndOfFrame();

      if (DSC)
      {
        DSC.WorkingDealTickRestDaysHourMinSecEvent += RestDaysHourMinSecTick;
        DSC.WorkingDealTimePassedEvent += TimePassed;
        DSC.WorkingDealStartEvent += WorkingDealStart;
        DSC.PausedDealStartEvent += PausedDealStart;

        SaleEvent.Invoke(DSC.IsDealTime);
      }
    }

    private void OnDestroy()
    {
      // Unsubscribes only while the controller still exists.
      if (DSC)
      {
        DSC.WorkingDealTickRestDaysHourMinSecEvent -= RestDaysHourMinSecTick;
        DSC.WorkingDealTimePassedEvent -= TimePassed;
        DSC.WorkingDealStartEvent -= WorkingDealStart;
        DSC.PausedDealStartEvent -= PausedDealStart;
      }
    }
    
    /// <summary>
    /// called each tick of a working deal with the time left,
    /// shows the hours, minutes and seconds left as 00:00:00
    /// </summary>
    /// <param name="d"> days left </param>
    /// <param name="h"> hours left </param>
    /// <param name="m"> minutes left </param>
    /// <param name="s"> seconds left </param>
    private void RestDaysHourMinSecTick(int d, int h, int m, float s)
    {
      // Days are not shown, and the float seconds are cut to whole ones. For example, d=1, h=2,
      // m=5, s=7.6 shows "02:05:07".
      TimeUpdateEvent.Invoke($"{h:00}:{m:00}:{(int)s:00}");
    }

    /// <summary>
    /// called when the time of the working deal has passed.
    /// </summary>
    private void TimePassed(double timePassed, double dealDuration)
    {
      TimeUpdateEvent.Invoke($"{0:00}:{0:00}:{0:00}");

      // The controller's IsDealTime decides visibility, not a fixed false.
      SaleEvent.Invoke(DSC.IsDealTime);
    }

    /// <summary>
    ///  this is called when a working deal is start
    /// </summary>
    private void WorkingDealStart()
    {
      SaleEvent.Invoke(DSC.IsDealTime);
    }

    /// <summary>
    /// this is called when there is no working deal,
    /// deal time text is like this:
    /// 00:00:00
    /// </summary>
    private void PausedDealStart()
    {
      TimeUpdateEvent.Invoke($"{0:00}:{0:00}:{0:00}");

      SaleEvent.Invoke(DSC.IsDealTime);
    }

    #endregion
  }

}
