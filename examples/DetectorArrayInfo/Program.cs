/*
 * Prints one summary block per detector array key whose design type is not None. Each block has
 * the key's display name, design type and category, then a chamber and matrix line built from
 * DetectorArrayInfoFactory, then a per-direction layout line from LayoutFactory. LA48 gets a fixed
 * text instead of the chamber line. A key that LayoutFactory rejects with an ArgumentException
 * prints a "none" layout line, and the loop goes on to the next key. Format turns a four-direction
 * ProfileProperty into one slash-separated string for the layout line.
 */
using System;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Layouts;

namespace MIMENIX.Examples.DetectorArrayInfo
{
    /// <summary>
    /// Prints the information (DetectorArrayInfoFactory) and the layout (LayoutFactory) of every detector array key.
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            // Keys with design type None are filtered out here, so neither factory is ever asked
            // about them.
            foreach (mimenixDetectorKey eKey in Enum.GetValues(typeof(mimenixDetectorKey)).Cast<mimenixDetectorKey>().Where(k => Conversion.GetDesignType(k) != mimenixDetectorDesignType.None))
            {
                Console.WriteLine("{0} ({1}): design {2}, category {3}", eKey, Conversion.GetDisplayName(eKey), Conversion.GetDesignType(eKey), Conversion.GetCategory(eKey));
                IDetectorArrayInfo oInfo = DetectorArrayInfoFactory.GetDetectorArrayInfo(eKey);
                // For LA48 the info object is still fetched, but its chambers and matrix are never
                // read.
                if (eKey == mimenixDetectorKey.LA48)
                {
                    Console.WriteLine("  info: no chamber geometry");
                }
                else
                {
                    // Null chamber slots are dropped, so the "placed" count can be lower than
                    // GetPhysicalChambersCount, and the offset ranges cover only placed chambers.
                    var lstChambers = oInfo.GetPhysicalChambers().Where(c => c != null).ToList();
                    // The matrix part lists only the processed types for which
                    // IsMatrixInfoAvailable is true. Each one prints as name=crossplane x inplane
                    // chamber counts.
                    Console.WriteLine("  info: {0} chambers ({1} placed), field {2} x {3} mm, x {4}..{5} mm, y {6}..{7} mm, matrix {8}",
                        oInfo.GetPhysicalChambersCount(), lstChambers.Count, oInfo.MaxFieldSize.Crossplane, oInfo.MaxFieldSize.Inplane,
                        lstChambers.Min(c => c.OffsetCrossplane), lstChambers.Max(c => c.OffsetCrossplane),
                        lstChambers.Min(c => c.OffsetInplane), lstChambers.Max(c => c.OffsetInplane),
                        string.Join(" ", Enum.GetValues(typeof(MatrixDataProcessedType)).Cast<MatrixDataProcessedType>().Where(oInfo.IsMatrixInfoAvailable)
                            .Select(t => string.Format("{0}={1}x{2}", t, oInfo.GetMatrixInfo(t).NumberOfChambersCrossplane, oInfo.GetMatrixInfo(t).NumberOfChambersInplane))));
                }
                IDetectorArrayLayout oLayout;
                try
                {
                    oLayout = LayoutFactory.GetLayout(eKey);
                }
                catch (ArgumentException oException)
                {
                    // The continue skips the layout line, so this key's block ends after the
                    // "none" message.
                    Console.WriteLine("  layout: none ({0})", oException.Message);
                    continue;
                }
                Console.WriteLine("  layout: {0} chambers, LR {1}, GT {2}; per profile LR/TG/TL-GR/TR-GL: chambers {3}, start {4} mm, spacing {5} mm, profiles {6}",
                    oLayout.ChamberCountTotal, oLayout.ChamberCountLR, oLayout.ChamberCountGT, Format(oLayout.ChamberCount), Format(oLayout.PositionStart),
                    Format(oLayout.PositionOffset), Format(oLayout.ProfilesCount));
            }
            // The result is 0 whenever the loop finishes. An exception other than
            // ArgumentException ends the program before this line.
            return 0;
        }

        private static string Format<T>(ProfileProperty<T> p_oProperty) where T : struct
        {
            // The "0.##" format keeps at most two decimals and drops trailing zeros. For example,
            // 5 prints as "5", 2.5 as "2.5" and 1.234 as "1.23". The order LR/TG/TL-GR/TR-GL
            // matches the header text of the layout line.
            return string.Format("{0:0.##}/{1:0.##}/{2:0.##}/{3:0.##}", p_oProperty.LeftToRight, p_oProperty.TargetToGun, p_oProperty.TargetLeftToGunRight, p_oProperty.TargetRightToGunLeft);
        }
    }
}
