using System;
using Jaltalor;
using UnityEngine;

/// <summary>
/// The sale period: a working deal of dealTime, then a pause of pauseTime, then the next deal, each
/// counted down by a SessionTimer on the game clock. The sale screens (DealSaleGUIController) follow
/// it through its events.
/// </summary>
public class DealSaleController : MonoBehaviour
{
    public static DealSaleController Instance { get; private set; }

    [SerializeField] TimeSpanHolder dealTime = new TimeSpanHolder();
    [SerializeField] TimeSpanHolder pauseTime = new TimeSpanHolder();

    /// <summary>Each full second of a working deal: days, hours, minutes and seconds left.</summary>
    public event Action<int, int, int, float> WorkingDealTickRestDaysHourMinSecEvent;
    /// <summary>The working deal is over: milliseconds passed and the deal's length in milliseconds.</summary>
    public event Action<double, double> WorkingDealTimePassedEvent;
    public event Action WorkingDealStartEvent;
    public event Action PausedDealStartEvent;

    public bool IsDealTime { get; private set; }

    SessionTimer timer;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartWorkingDeal();
    }

    void Update()
    {
        timer.Update(Time.time);
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    void StartWorkingDeal()
    {
        double length = dealTime.GetTimeSpan().TotalMilliseconds;
        timer = NewTimer(dealTime, () =>
        {
            IsDealTime = false;
            WorkingDealTimePassedEvent?.Invoke(length, length);
            StartPausedDeal();
        });
        timer.TickRestDaysHourMinSecEvent = (d, h, m, s) => WorkingDealTickRestDaysHourMinSecEvent?.Invoke(d, h, m, s);
        IsDealTime = true;
        WorkingDealStartEvent?.Invoke();
    }

    void StartPausedDeal()
    {
        timer = NewTimer(pauseTime, StartWorkingDeal);
        PausedDealStartEvent?.Invoke();
    }

    SessionTimer NewTimer(TimeSpanHolder span, Action passed)
    {
        var t = new SessionTimer((float)span.GetTimeSpan().TotalSeconds);
        t.TickPassedFullSecondsEvent = s => { };
        t.TickRestFullSecondsEvent = s => { };
        t.TickPassedDaysHourMinSecEvent = (d, h, m, s) => { };
        t.TickRestDaysHourMinSecEvent = (d, h, m, s) => { };
        t.TimePassedEvent = passed;
        t.Start();
        return t;
    }
}
