/*
 * A list item that holds either a fixed width-by-height size or a percentage, with its text set to
 * match. CompareTo puts fixed sizes before percentages, orders fixed sizes by width and then
 * height, and orders percentages by value. For example: 800 x 600, then 1024 x 768, then 1024 x
 * 800, then 50 %.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class DimensionListViewItem : ListViewItem, IComparable
    {
        public Size m_FixedSize;
        public int m_Percent;
        /// <summary>
        /// Public fields, also exposed through read-only properties; only the constructors set
        /// them.
        /// </summary>
        public bool m_IsFixedSize;
        
        /// <summary>
        /// Percent stays 0 for a fixed-size item.
        /// </summary>
        public DimensionListViewItem(Size fixedSize)
        {
            m_FixedSize = fixedSize;
            m_IsFixedSize = true;
            Text = m_FixedSize.Width + " x " + m_FixedSize.Height;
        }

        /// <summary>
        /// FixedSize stays at its default of 0 x 0 for a percentage item.
        /// </summary>
        public DimensionListViewItem(int percent)
        {
            m_Percent = percent;
            m_IsFixedSize = false;
            Text = percent + " %";
        }

        public bool isFixedSize
        {
            get
            {
                return m_IsFixedSize;
            }
        }

        public Size FixedSize
        {
            get
            {
                return m_FixedSize;
            }
        }

        public int Percent
        {
            get
            {
                return m_Percent;
            }
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Null, or any object that is not a DimensionListViewItem, returns 1, so this item sorts
        /// after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is DimensionListViewItem)
            {
                DimensionListViewItem that = (DimensionListViewItem)obj;
                if (m_IsFixedSize == that.m_IsFixedSize)
                {
                    if (m_IsFixedSize)
                    {
                        int n = m_FixedSize.Width.CompareTo(that.m_FixedSize.Width);
                        if (n == 0)
                        {
                            n = m_FixedSize.Height.CompareTo(that.m_FixedSize.Height);
                        }
                        return n;
                    }
                    return m_Percent.CompareTo(that.m_Percent);
                }
                else
                {
                    // Mixed kinds: a fixed size comes first whichever side it is on.
                    if (m_IsFixedSize)
                        return -1;
                    return 1;
                }
            }
            return 1;
        }
    }
}
