using System;
using System.Collections.Generic;

namespace TxtMan
{
    /// <summary>
    /// Orders the conversation list newest first.
    /// </summary>
    class DateComparer : IComparer<DateTime>
    {
        public int Compare(DateTime dt1, DateTime dt2)
        {
            return dt2.CompareTo(dt1);
        }
    }
}
