/*
 * Tallies how often each object is added and orders those tallies. SortedArrayList wraps each new
 * value in a SortArrayItem, so adding the same reference again raises that item's Count instead of
 * adding a row. Sort then puts the highest counts first through DescendingCountComparer.
 * AscendingCountComparer gives the reverse order, and ObjectNameComparer orders model objects by
 * Name.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using BranoRex.Torpedo2.TMObjectModel;

namespace BranoRex.Torpedo2.TMAnalytics
{
    public class SortArrayItem
    {
        private object o;
        /// <summary>
        /// Starts at one because an item is only created on the first add of its object.
        /// </summary>
        private int iCount = 1;

        public SortArrayItem()
        {
        }

        public object Object
        {
            get { return o; }
            set { o = value; }
        }

        public int Count
        {
            get { return iCount; }
            set { iCount = value; }
        }
    }

    public class SortedArrayList : ArrayList
    {
        /// <summary>
        /// Matches by reference identity. A first add returns the new item's index; a repeat only
        /// increments Count and returns -1, so adding a twice gives 0, then -1 with Count 2.
        /// </summary>
        public override int Add(object value)
        {
            bool alreadyPresent = false;
            SortArrayItem item;
            foreach (object x in this)
            {
                item = (SortArrayItem)x;
                if (item.Object == value)
                {
                    item.Count += 1;
                    alreadyPresent = true;
                    break;
                }
            }
            if (!alreadyPresent)
            {
                item = new SortArrayItem();
                item.Object = value;
                base.Add(item);
                return base.IndexOf(item);
            }
            return -1;
        }

        /// <summary>
        /// Drops the whole entry whatever its Count; an object that was never added leaves the list
        /// unchanged.
        /// </summary>
        public override void Remove(object obj)
        {
            int index = -1;
            foreach (SortArrayItem item in this)
            {
                if (item.Object == obj)
                {
                    index = base.IndexOf(item);
                    break;
                }
            }

            if (!(index == -1))
            {
                base.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns 0 for an object that was never added.
        /// </summary>
        public int GetCount(object o)
        {
            foreach (SortArrayItem item in this)
            {
                if (item.Object == o)
                {
                    return item.Count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Items with equal Count may end up in any order, since the underlying ArrayList sort is
        /// not stable.
        /// </summary>
        public override void Sort()
        {
            DescendingCountComparer descComparer = new DescendingCountComparer();
            base.Sort(descComparer);
        }
    }

    public class DescendingCountComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Any pair where either side is not a SortArrayItem compares as equal.
            if ((x is SortArrayItem) && (y is SortArrayItem))
            {
                SortArrayItem itemX = (SortArrayItem)x;
                SortArrayItem itemY = (SortArrayItem)y;
                if (itemX.Count > itemY.Count)
                {
                    return -1;
                }
                else if (itemX.Count < itemY.Count)
                {
                    return 1;
                }
            }
            return 0;
        }
    }

    public class AscendingCountComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            if ((x is SortArrayItem) && (y is SortArrayItem))
            {
                SortArrayItem itemX = (SortArrayItem)x;
                SortArrayItem itemY = (SortArrayItem)y;
                if (itemX.Count < itemY.Count)
                {
                    return -1;
                }
                else if (itemX.Count > itemY.Count)
                {
                    return 1;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Orders model objects by Name, as the matrices sort their role columns.
    /// </summary>
    public class ObjectNameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Throws InvalidCastException for arguments that are not TMBaseObject; a null Name
            // sorts before any non-null one.
            return string.Compare(((TMBaseObject)x).Name, ((TMBaseObject)y).Name);
        }
    }

    public enum VisualizationGraphTypes
    {
        Call_Flow,Data_Flow,Trust_Flow,Attack_Surface,ThreatTrees,System_Call_Flow,
    }

}
