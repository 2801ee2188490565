/*
 * Turns seconds into an hh:mm:ss string and drops the fraction: 3725.9 becomes 3725, which is 1
 * hour, 2 minutes and 5 seconds, giving "01:02:05".
 */
using System;
using System.Text;

namespace ElroRia.Millenium.Utils
{
    public static class TimeFormater
    {
        public static string FormatSeconds(double secondsElapsed)
        {
            Int64 allTimeInSeconds = (Int64) secondsElapsed;
            // Hours are not wrapped at 24, so 90000 seconds gives "25:00:00".
            Int64 timeDiffHours = allTimeInSeconds / 3600;
            Int64 timeDiffMinutesSeconds = allTimeInSeconds % 3600;
            Int64 timeDiffMinutes = timeDiffMinutesSeconds / 60;
            Int64 timeDiffSeconds = timeDiffMinutesSeconds % 60;
            StringBuilder result = new StringBuilder();
            result.Append(timeDiffHours.ToString("00")).Append(":").Append(timeDiffMinutes.ToString("00")).Append(":").Append(timeDiffSeconds.ToString("00"));
            return result.ToString();
        }
    }
}
