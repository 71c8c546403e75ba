using AutomationManager.Common.Models;
using System.Collections.Generic;

namespace AutomationManager.Common.Comparers
{
    public class DescendedNormalizedVersionComparer : IComparer<NormalizedVersion>
    {
        /// <summary>
        /// Compares two NormalizedVersion objects in descending order
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>Returns a value indicating how x and y are ordered. </returns>
        /// <remarks> If x &gt; y ==&gt; Return value &lt; 0 </remarks>
        /// <remarks> If x &lt; y ==&gt; Return value &gt; 0 </remarks>
        /// <remarks> If x == y ==&gt; Return value = 0 </remarks>
        public int Compare(NormalizedVersion x, NormalizedVersion y)
        {
            // Relies on the default ordering of NormalizedVersion, which must be consistent for
            // the reversal to hold.
            int result = Comparer<NormalizedVersion>.Default.Compare(x, y);
            // Negating the result reverses the order, so a sort puts the highest version first.
            return -result;
        }
    }
}
