/*
 * Converts server timestamps between UTC and local time and formats them, year first under a
 * Japanese UI culture and day first otherwise.
 */
using System;
using System.Globalization;
using System.Threading;

namespace VPNManagementTool.Convert
{
    public static class ConvertTime
    {
        public static string ToLocalTime(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // ParseExact throws unless the text is exactly yyyyMMddHHmmss; 12:00 UTC reads 21:00
            // on a UTC+9 machine.
            DateTime time = TimeZoneInfo.ConvertTimeFromUtc(DateTime.ParseExact(value, "yyyyMMddHHmmss", null), TimeZoneInfo.Local);
            if (Thread.CurrentThread.CurrentUICulture.Equals(CultureInfo.CreateSpecificCulture("ja")))
            {
                return time.ToString("yyyy/MM/dd HH:mm:ss");
            }
            else
            {
                return time.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        public static DateTime ToGmtTime(DateTime value)
        {
            return TimeZoneInfo.ConvertTimeToUtc(value);
        }

        public static string Difference(string toDate)
        {
            if (string.IsNullOrEmpty(toDate))
            {
                return string.Empty;
            }

            DateTime gmtTime = ToGmtTime(DateTime.Now);
            // Whole days from today's UTC date to toDate: two days ahead gives "2" and a past date
            // gives a negative number.
            return (DateTime.ParseExact(toDate,"yyyyMMdd", null).Date - gmtTime.Date).Days.ToString();
        }
    }
}
