using System;
using System.Globalization;

namespace Mirelix
{
    public static class GlobalTimer
    {
        // Reads a time stamp written with DateTime.ToString(CultureInfo.InvariantCulture).
        public static DateTime DTFromSring(string dateTime)
        {
            return DateTime.Parse(dateTime, CultureInfo.InvariantCulture);
        }
    }
}
