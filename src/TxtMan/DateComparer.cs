using System;
using System.Collections.Generic;

namespace TxtMan
{
    /// <summary>
    /// Orders the conversation list newest first. Equal dates never compare as equal, so two
    /// threads with one timestamp are both kept.
    /// </summary>
    class DateComparer : IComparer<DateTime>
    {
        public int Compare(DateTime dt1, DateTime dt2)
        {
            int iOrder = dt2.CompareTo(dt1);
            return iOrder == 0 ? 1 : iOrder;
        }
    }
}
