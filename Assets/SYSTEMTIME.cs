/*
 * Holds a date and time as eight 16-bit fields packed into a 16-byte array. Each field takes two
 * bytes, low byte first, in the order year, month, day of week, day, hour, minute, second,
 * milliseconds. SetDate writes the byte pairs and the Get methods read them back. GetDateTime and
 * ToString build a DateTime from the values read back.
 */
using UnityEngine;

public class SYSTEMTIME
{
    public byte[] abyDate = new byte[16];

    public SYSTEMTIME()
    {
    }

    public static SYSTEMTIME New()
    {
        return new SYSTEMTIME();
    }

    public void SetDate(int iYear = 0, int iMonth = 0, int iDayOfWeek = 0, int iDay = 0, int iHour = 0, int iMinute = 0, int iSecond = 0, int iMilliseconds = 0)
    {
        // The int values are cast to short, so only their low 16 bits reach the other overload.
        SetDate((short)iYear, (short)iMonth, (short)iDayOfWeek, (short)iDay, (short)iHour, (short)iMinute, (short)iSecond, (short)iMilliseconds);
    }

    public void SetDate(short shYear, short shMonth, short shDayOfWeek, short shDay, short shHour, short shMinute, short shSecond, short shMilliseconds)
    {
        // Each field's low byte goes to the even index and its high byte, masked to its low four
        // bits, to the next index; year 2024 (0x07E8) is stored as 0xE8 then 0x07.
        abyDate[0] = (byte)(shYear & 0x0ff);
        abyDate[1] = (byte)(shYear >> 8 & 0x0f);
        abyDate[2] = (byte)(shMonth & 0x0ff);
        abyDate[3] = (byte)(shMonth >> 8 & 0x0f);
        abyDate[4] = (byte)(shDayOfWeek & 0x0ff);
        abyDate[5] = (byte)(shDayOfWeek >> 8 & 0x0f);
        abyDate[6] = (byte)(shDay & 0x0ff);
        abyDate[7] = (byte)(shDay >> 8 & 0x0f);
        abyDate[8] = (byte)(shHour & 0x0ff);
        abyDate[9] = (byte)(shHour >> 8 & 0x0f);
        abyDate[10] = (byte)(shMinute & 0x0ff);
        abyDate[11] = (byte)(shMinute >> 8 & 0x0f);
        abyDate[12] = (byte)(shSecond & 0x0ff);
        abyDate[13] = (byte)(shSecond >> 8 & 0x0f);
        abyDate[14] = (byte)(shMilliseconds & 0x0ff);
        abyDate[15] = (byte)(shMilliseconds >> 8 & 0x0f);
    }

    public System.DateTime GetDateTime()
    {
        // The DateTime constructor throws if a field is out of range, such as month 13 or hour 24;
        // the stored day of week is not used here.
        System.DateTime date = new System.DateTime(GetYear(), GetMonth(), GetDay(), GetHour(), GetMinute(), GetSecond(), GetMilliseconds(), new System.Globalization.GregorianCalendar(System.Globalization.GregorianCalendarTypes.Localized));
        return date;
    }

    public string ToString(string strTemp = "{yyyy-MM-dd HH:mm:ss}")
    {
        return GetDateTime().ToString(strTemp, System.Globalization.CultureInfo.CreateSpecificCulture("ko-KR"));
    }
    //get
    public byte[] GetBytes()
    {
        // Returns the live array, so writing into it changes this date.
        return abyDate;
    }

    public short GetYear()
    {
        short sh = (short)abyDate[0];
        sh |= (short)(abyDate[1] << 8);
        // Year, month and day are raised to at least 1, so a fresh all-zero array reads as
        // 0001-01-01 instead of making the DateTime constructor throw.
        return (short)System.Math.Max(1, (int)sh);
    }

    public short GetMonth()
    {
        short sh = (short)abyDate[2];
        sh |= (short)(abyDate[3] << 8);
        return (short)System.Math.Max(1, (int)sh);
    }

    public short GetDayOfWeek()
    {
        short sh = (short)abyDate[4];
        sh |= (short)(abyDate[5] << 8);
        return sh;
    }

    public short GetDay()
    {
        short sh = (short)abyDate[6];
        sh |= (short)(abyDate[7] << 8);
        return (short)System.Math.Max(1, (int)sh);
    }

    public short GetHour()
    {
        short sh = (short)abyDate[8];
        sh |= (short)(abyDate[9] << 8);
        return sh;
    }

    public short GetMinute()
    {
        short sh = (short)abyDate[10];
        sh |= (short)(abyDate[11] << 8);
        return sh;
    }

    public short GetSecond()
    {
        short sh = (short)abyDate[12];
        sh |= (short)(abyDate[13] << 8);
        return sh;
    }

    public short GetMilliseconds()
    {
        short sh = (short)abyDate[14];
        sh |= (short)(abyDate[15] << 8);
        return sh;
    }
}
