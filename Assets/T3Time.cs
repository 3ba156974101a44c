/*
 * Wraps a count of whole seconds since 1970-01-01 as a DateTime, giving UTC fields directly and
 * local fields through ToLocalTime.
 */
using System;

[Serializable]
public class T3Time
{
    DateTime    _date;
    long        _lTick;

    public T3Time(long lTick)
    {
        // The date has unspecified kind, which ToLocalTime treats as UTC.
        _date = new DateTime(1970, 1, 1);
        _lTick = lTick;
        // Seconds times 10,000,000 gives 100-nanosecond ticks; 86400 yields 1970-01-02 00:00.
        _date = _date.AddTicks((long)(lTick * 10000 * 1000));
    }

    public DateTime GetDate(bool bLocale = true)
    {   // false - UTC Time
        // With bLocale false, the stored value is returned with no conversion.
        if (bLocale)
            return _date.ToLocalTime();
        return _date;
    }

    public int Year
    {
        get { return _date.ToLocalTime().Year; }
    }
    public int YearUTC
    {
        get { return _date.Year; }
    }
    public int Month
    {
        get { return _date.ToLocalTime().Month; }
    }
    public int MonthUTC
    {
        get { return _date.Month; }
    }
    public int Day
    {
        get { return _date.ToLocalTime().Day; }
    }
    public int DayUTC
    {
        get { return _date.Day; }
    }
    public int Hour
    {
        get { return _date.ToLocalTime().Hour; }
    }
    public int HourUTC
    {
        get { return _date.Hour; }
    }
    public int Minute
    {
        get { return _date.ToLocalTime().Minute; }
    }
    public int MinuteUTC
    {
        get { return _date.Minute; }
    }
    public int Second
    {
        get { return _date.ToLocalTime().Second; }
    }
    public int SecondUTC
    {
        get { return _date.Second; }
    }
    public int Millisecond
    {
        get { return _date.ToLocalTime().Millisecond; }
    }
    public int MillisecondUTC
    {
        get { return _date.Millisecond; }
    }
    /// <summary>
    /// Whole seconds since year 1, not since 1970.
    /// </summary>
    public long TotalSeconds
    {
        get { return _date.ToLocalTime().Ticks / (10000000); }
    }
    public long TotalSecondsUTC
    {
        get { return _date.Ticks / (10000000); }
    }

    public long iServerTimeSec
    {
        // Returns the constructor's argument unchanged.
        get { return _lTick; }
    }

    public int GetTotalDay
    {
        // Counts days from year 1 on the local clock.
        get { return (int)(TotalSeconds / (60 * 60 * 24)); }   // sec / hour / day
    }
    public int GetTotalDayUTC
    {
        // Adds 32400 seconds (nine hours) before dividing, so 15:00 UTC already counts as the next
        // day.
        get { return (int)((TotalSecondsUTC + 32400) / (60 * 60 * 24)); }   // sec / hour / day
    }
}
