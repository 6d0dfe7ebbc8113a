using System.Collections.Generic;
using System.Linq;
using WPFCamtasia.AttachedBehaviors;

namespace WPFCamtasia
{
    public class ProportionCalculator
    {
        /// <summary>
        /// Scales the non-fixed sizes so the total fills valueToConstrainTo, raising any that fall
        /// below their minimum. For example, constraining 100 over sizes 30 and 20 gives scale 2,
        /// so 60 and 40.
        /// </summary>
        public IEnumerable<Dimension> CalculateProportions(double valueToConstrainTo, Dimension[] dimensionsToConstrain)
        {
            var newDimensions = new Dimension[dimensionsToConstrain.Length];

            var totalNonMinimumSize = 0;
            var totalMinimumSize = 0;

            for (int i = 0; i < dimensionsToConstrain.Length; i++)
            {
                if (dimensionsToConstrain[i].IsFixedSize)
                {
                    totalMinimumSize += dimensionsToConstrain[i].CurrentSize;
                    newDimensions[i] = dimensionsToConstrain[i];
                }
                else
                {
                    totalNonMinimumSize += dimensionsToConstrain[i].CurrentSize;
                }
            }

            var totalMinimumGaps = 0;
            var totalMinimumAdjustments = 0;

            // We are doing this in a loop to test if our new scale results in
            // any new minimum being hit.  We continue to do this until we
            // don't hit any new minimums.  The resulting scale should accommodate
            // all the minimum sizes
            double scale;

            // Each pass may pin more dimensions to their minimum, which shrinks the space for the
            // rest, so scaling repeats until no new minimum is hit.
            do
            {
                // If every flexible size is zero or pinned, the divisor is zero and scale becomes
                // infinite or NaN.
                scale = (valueToConstrainTo - totalMinimumSize - totalMinimumGaps) /
                        (totalNonMinimumSize - totalMinimumAdjustments);

            } while (AdjustToMinimums(scale, dimensionsToConstrain, newDimensions, ref totalMinimumAdjustments, ref totalMinimumGaps));

            // Truncating each size loses fractions. For example, 101 over 30 and 20 gives 60.6 and
            // 40.4, which become 60 and 40, and the lost 1 is added to the last element, giving
            // 41.
            var remainder = (int)valueToConstrainTo;
            for (int i = 0; i < dimensionsToConstrain.Length; i++)
            {
                if (newDimensions[i] == null)
                {
                    var d = dimensionsToConstrain[i];
                    newDimensions[i] = new Dimension((int)(d.CurrentSize * scale), d.MinimumSize, d.IsFixedSize);
                }

                remainder -= newDimensions[i].CurrentSize;
            }

            // A negative remainder, when the minimums overflow the total, is left unadjusted.
            if (remainder > 0)
            {
                var d = newDimensions.Last();
                newDimensions[newDimensions.Length - 1] = new Dimension(remainder + d.CurrentSize, d.MinimumSize, d.IsFixedSize);
            }

            return newDimensions;
        }

        /// <summary>
        /// Returns true if any still-unset dimension was pinned to its minimum in this pass.
        /// </summary>
        private bool AdjustToMinimums(double scale, Dimension[] dimensionsToConstrain, Dimension[] newDimensions, ref int totalMinimumAdjustments, ref int totalMinimumGaps)
        {
            bool foundMinimum = false;
            for (int i = 0; i < dimensionsToConstrain.Length; i++)
            {
                if (newDimensions[i] == null)
                {
                    var d = dimensionsToConstrain[i];
                    if (d.CurrentSize * scale < d.MinimumSize)
                    {
                        // We are already building in our expected gaps from the minimum calculation.  For now, we should remove the gaps incurred when
                        // setting the size to the minimum at this time.  The remainder will fill in the gap as we build our array. However, that remainder
                        // will be consumed by the last element if we let it through....so it is important that we fill in the right amount of space
                        // before we get to the last element (unless it is also a minimum, in which case we don't need to worry).  By removing the gaps we have incurred at this time,
                        // the remainder will cover them later as we operate in the loop and we don't have to worry about how elements are lining up.
                        newDimensions[i] = new Dimension(d.MinimumSize, d.MinimumSize, d.IsFixedSize);
                        totalMinimumAdjustments += d.CurrentSize;
                        totalMinimumGaps += d.MinimumSize;
                        foundMinimum = true;
                    }
                }
            }

            return foundMinimum;
        }
    }
}
