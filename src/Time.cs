/*
 * Reports the current time as the process start time plus stopwatch elapsed time.
 */
using System;
using System.Diagnostics;

namespace Mir3
{
    public static class Time
    {
        private static readonly DateTime StartTime = DateTime.Now;
        private static readonly Stopwatch Stopwatch = Stopwatch.StartNew();
        public static DateTime Now => StartTime + Stopwatch.Elapsed;
    }
}
