/*
 * Turns a count of seconds into an English phrase, picking seconds, minutes or hours by size and
 * leaving out parts that are zero.
 */
using UnityEngine;

namespace LS
{
    public static class TimerFormater
    {
        public static string GetTimeFormate(int t)
        {
            int minutes = 0;
            int seconds = 0;
            if (t < 60)
            {
                // Negative input also lands in this branch.
                return t + " Seconds";
            }
            else if (t < 3600)
            {
                // Remainder after whole minutes: 125 gives 2 minutes and 5 seconds.
                seconds = t - ((t / 60) * 60);
                return (t / 60) + " Minutes " + (seconds > 0 ? " and " + seconds + " Seconds." : "");
            }
            else
            {
                // For 3720 there is 1 hour with 120 seconds left, so minutes is 2 and seconds is
                // 0, and the result is "1 Hours and 2 Minutes".
                minutes = (t - ((t / 3600) * 3600)) / 60;
                seconds = (t - (((t / 3600) * 3600) + (minutes * 60)));
                return (t / 3600) +
                    " Hours" +
                    ((seconds == 0 && minutes > 0) ? " and " : "") +
                    (minutes > 0 ? minutes + " Minutes" : "") +
                    (seconds > 0 ? " and " + seconds + " Seconds." : "");
            }
        }
    }
}
