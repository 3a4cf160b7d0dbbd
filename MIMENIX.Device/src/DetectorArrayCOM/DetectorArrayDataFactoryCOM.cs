using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Device.DetectorArrayCOM
{
   /// <summary>
   /// Provides COM support to create instances of <see cref="IDetectorArrayDataCOM"/> 
   /// </summary>
   [Guid("FF2BC020-EDD3-4973-9E84-C29D4DCBDD43")]
   [ClassInterface(ClassInterfaceType.None)]
   public class DetectorArrayDataFactoryCOM : IDetectorArrayDataFactoryCOM
   {
      #region IDetectorArrayDataFactoryCOM Members
      /// <summary>
      /// Creates integrate mode detector array data from dose and dose rate values.
      /// </summary>
      /// <param name="p_eDetectorKey">The detector type.</param>
      /// <param name="p_eMeasPreset">The measurement preset.</param>
      /// <param name="p_fDoseValues">The dose values as float array.</param>
      /// <param name="p_fDoseRateValues">The dose rate values as float array.</param>
      /// <returns>The object of type <see cref="IDetectorArrayDataCOM"/></returns>
      public IDetectorArrayDataCOM GetDetectorArrayData(MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey, MIMENIX.Device.DetectorArray.mimenixDetectorMeasPreset p_eMeasPreset, object p_fDoseValues, object p_fDoseRateValues)
      {
         // The casts throw InvalidCastException unless the COM caller passed a float array. A null
         // argument casts to null, which Create treats as an absent value set.
         float[] lValues = (float[])p_fDoseValues;
         float[] lRates = (float[])p_fDoseRateValues;

         // The COM path always builds integrate-mode data. It never sets interval values, uses
         // zero times, no direction, and a disabled inclinometer. Lengths of dose and rate arrays
         // are still checked by Create.
         return new DetectorArrayDataCOM(DetectorArrayDataFactory.Create(p_eDetectorKey, lValues, lRates, null,
           null,
           0, default(DateTime), 0, 0, 0, mimenixDetectorProfileDirections.None,
             mimenixDetectorMeasMode.Standard, p_eMeasPreset, mimenixDetectorInclinometer.None, mimenixLA48Orientation.None,
             mimenixDetectorElectrometer.None));
      }

      #endregion
   }
}
