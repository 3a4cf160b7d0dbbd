namespace MIMENIX.Device.DetectorArray
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using System.Linq;
   using System.Runtime.InteropServices;

   /// <summary>
   /// Provides a factory to create instances of <see cref="IDetectorArrayData"/>
   /// Depending on the measurement preset this might return different objects. 
   /// <para/>There are different methods to create instances of <see cref="IDetectorArrayData"/>
   /// that take different parameter input data for one parameter.
   /// </summary>
   /// <remarks>
   /// Reasons:
   /// <p>Chamber values have to be Floats or Doubles to perform mathematical operations,
   ///    but FullDiode and COM calls only give us Floats as input parameters. Hence, if create with all three
   ///    input parameters is called, it does not matter if they are provided as double or float input.
   /// </p>
   /// <p>In case of profiles we can not have three create method, because we could not distinquish between
   ///    double profile .. and float profile ...
   /// </p>
   /// </remarks>
   [ComVisible(false)]
   public static class DetectorArrayDataFactory
   {
      /// <summary>
      /// Indicates an invalid gantry angle.
      /// </summary>
      public const float InvalidAngle = -10000f;

      /// <summary>
      /// Evaluates which of the Create-Methods is best to call.
      /// </summary>
      /// <param name="p_eMeasType">Measurement type.</param>
      /// <param name="p_iProfilesPerIntervalCount">Number profiles available per interval.</param>
      /// <param name="p_bIsLA48Used">Define <c>true</c> if an LA48 is connected otherwise <c>false</c>.</param>
      /// <returns>The Create-Method name related to p_eMeasType</returns>
      public static mimenixFactoryMemberToUse GetFactoryMemberToUse(mimenixDetectorMeasMode p_eMeasType, int p_iProfilesPerIntervalCount, bool p_bIsLA48Used)
      {
         // && binds tighter than ||, so the test reads FastMode, or MovieMode with one profile per
         // interval, or any LA48. An LA48 therefore always selects CreateFromProfile, whatever the
         // measurement mode and profile count.
         if (p_eMeasType == mimenixDetectorMeasMode.Fast || 
            (p_eMeasType == mimenixDetectorMeasMode.Movie && p_iProfilesPerIntervalCount == 1 || p_bIsLA48Used))
         {
            // In debug builds the assertion reports when a fast-mode or LA48 case arrives with
            // more than one profile. Execution still continues and returns CreateFromProfile, so a
            // multi-profile LA48 set would be packed as a single profile.
            Trace.Assert(p_iProfilesPerIntervalCount == 1, "Fast mode data/ LA48 data is expected to consist of one profile.");
            return mimenixFactoryMemberToUse.CreateFromProfile;
         }
         else if (p_eMeasType == mimenixDetectorMeasMode.Movie ||
            (p_eMeasType == mimenixDetectorMeasMode.Standard && p_iProfilesPerIntervalCount == 4))
         {
            // Plain movie mode with a profile count other than one lands here. So does integrate
            // mode, but only with exactly four profiles per interval.
            return mimenixFactoryMemberToUse.CreateFromMovieProfiles;
         }
         else
         {
            // Every other combination, for example integrate mode with one profile or NoMode,
            // falls back to the flat chamber-value Create.
            return mimenixFactoryMemberToUse.Create;
         }
      }

      #region FullDiodeMeasurementData Creation.
      /// <summary>
      /// Creates an object of type  <see cref="IDetectorArrayData"/>. 
      /// <para/>Mainly uses for C# clients.
      /// </summary>
      /// <param name="p_eDetectorKey">The detector type.</param>
      /// <param name="p_oDoseValues">The values in units "Dose".</param>
      /// <param name="p_oDoseRateValues">The values in units "Dose rate".</param>
      /// <param name="p_oDoseIntervalValues">The values in units "Dose integrated over time".</param>
      /// <param name="p_oDeactivatedChambers">The indices of the defective chambers.</param>
      /// <param name="p_fCenterChamberInterpolationThresholdInPercent">Center chamber interpolation threshold.</param>
      /// <param name="p_fMeasTime">The measurement duration in seconds.</param>
      /// <param name="p_oMeasDateTime">The timestamp of measurement start as DateTime instance.</param>
      /// <param name="p_iMeasTickCount">see MeasTickCount.</param>
      /// <param name="p_fIntervalTime">The interval time in seconds.</param>
      /// <param name="p_fGantryAngle">The measurement gantry angle at the time the first profile of every interval has been taken.</param>
      /// <param name="p_eDataSubSet">A flag of type mimenixDetectorProfileDirections that indicates the valid data directions of the data.</param>
      /// <param name="p_eMeasType">Indicates the measurement type.</param>
      /// <param name="p_eMeasPreset">Indicates the type of measurement that was carried out. There are three measurements types: integral, fast, and movie.</param>
      /// <param name="p_eInclinometer">The internal inclinometer status at the time measurement was finished. This value is the one returned by the function get_status().</param>
      /// <param name="p_eLA48Orientation">The gantry orientation as it was set in the LA48.</param>
      /// <param name="p_eElectrometer">Element to identify the electrometer used in the underlaying device..</param>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData Create(mimenixDetectorKey p_eDetectorKey,
         IEnumerable<double> p_oDoseValues, IEnumerable<double> p_oDoseRateValues, IEnumerable<double> p_oDoseIntervalValues,
         IList<int> p_oDeactivatedChambers,
         float? p_fCenterChamberInterpolationThresholdInPercent,
         float p_fMeasTime, DateTime p_oMeasDateTime, int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle, mimenixDetectorProfileDirections p_eDataSubSet, mimenixDetectorMeasMode p_eMeasType,
         mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorInclinometer p_eInclinometer, mimenixLA48Orientation p_eLA48Orientation, mimenixDetectorElectrometer p_eElectrometer)
      {
         // Each double is narrowed to float, so precision beyond float is lost; 0.1 becomes
         // 0.100000001f. Select is deferred, so the conversion runs only when the float overload
         // enumerates the values. A null set stays null, so the float overload still sees it as
         // absent.
         return Create(p_eDetectorKey, p_oDoseValues != null ? p_oDoseValues.Select(v => (float)v) : null, p_oDoseRateValues != null ? p_oDoseRateValues.Select(v => (float)v) : null, p_oDoseIntervalValues != null ? p_oDoseIntervalValues.Select(v => (float)v) : null,
            p_oDeactivatedChambers, p_fCenterChamberInterpolationThresholdInPercent,
            p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, p_eDataSubSet, p_eMeasType, p_eMeasPreset, p_eInclinometer, p_eLA48Orientation, p_eElectrometer);
      }

      /// <summary>
      /// Creates an object of type  <see cref="IDetectorArrayData"/>. 
      /// <para/>Mainly uses for floats.
      /// </summary>
      /// <param name="p_eDetectorKey">The detector type.</param>
      /// <param name="p_oDoseValues">The values in units "Dose".</param>
      /// <param name="p_oDoseRateValues">The values in units "Dose rate".</param>
      /// <param name="p_oDoseIntervalValues">The values in units "Dose integrated over time".</param>
      /// <param name="p_oDeactivatedChambers">The indices of the defective chambers (<c>null</c> if no data available).</param>
      /// <param name="p_fMeasTime">The measurement duration in seconds.</param>
      /// <param name="p_oMeasDateTime">The timestamp of measurement start as DateTime instance.</param>
      /// <param name="p_iMeasTickCount">The timestamp of measurement start as Tickcount instance. Note: in case of .NET data created in software debug environment or VS debug mode - the valie range might differ from release mode (see <see cref="Environment.TickCount"/>.</param>
      /// <param name="p_fIntervalTime">The interval time in seconds.</param>
      /// <param name="p_fGantryAngle">The measurement gantry angle at the time the first profile of every interval has been taken.</param>
      /// <param name="p_eDataSubSet">A flag of type mimenixDetectorProfileDirections that indicates the valid data directions of the data. At least 4 profiles are required to calculate a valid result of the center chamber. </param>
      /// <param name="p_eMeasType">Indicates the measurement type.</param>
      /// <param name="p_eMeasPreset">Indicates the type of measurement that was carried out. There are three measurements types: integral, fast, and movie.</param>
      /// <param name="p_eInclinometer">The internal inclinometer status at the time measurement was finished. This value is the one returned by the function get_status().</param>
      /// <param name="p_eLA48Orientation">The gantry orientation as it was set in the LA48.</param>
      /// <param name="p_eElectrometer">Element to identify the electrometer used in the underlaying device..</param>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData Create(mimenixDetectorKey p_eDetectorKey,
         IEnumerable<float> p_oDoseValues, IEnumerable<float> p_oDoseRateValues, IEnumerable<float> p_oDoseIntervalValues,
         IList<int> p_oDeactivatedChambers,
         float p_fMeasTime, DateTime p_oMeasDateTime, int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle, mimenixDetectorProfileDirections p_eDataSubSet, mimenixDetectorMeasMode p_eMeasType,
         mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorInclinometer p_eInclinometer, mimenixLA48Orientation p_eLA48Orientation, mimenixDetectorElectrometer p_eElectrometer)
      {
         // This overload has no threshold parameter and passes null for it. Callers that need the
         // center chamber interpolation threshold must use the overload that takes it.
         return Create(p_eDetectorKey, p_oDoseValues, p_oDoseRateValues, p_oDoseIntervalValues, p_oDeactivatedChambers, default(float?), p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, p_eDataSubSet, p_eMeasType, p_eMeasPreset, p_eInclinometer, p_eLA48Orientation, p_eElectrometer);
      }

      /// <summary>
      /// Creates an object of type  <see cref="IDetectorArrayData"/>. 
      /// <para/>Mainly uses for floats.
      /// </summary>
      /// <param name="p_eDetectorKey">The detector type.</param>
      /// <param name="p_oDoseValues">The values in units "Dose".</param>
      /// <param name="p_oDoseRateValues">The values in units "Dose rate".</param>
      /// <param name="p_oDoseIntervalValues">The values in units "Dose integrated over time".</param>
      /// <param name="p_oDeactivatedChambers">The indices of the defective chambers (<c>null</c> if no data available).</param>
      /// <param name="p_fCenterChamberInterpolationThresholdInPercent">Center chamber interpolation threshold.</param>
      /// <param name="p_fMeasTime">The measurement duration in seconds.</param>
      /// <param name="p_oMeasDateTime">The timestamp of measurement start as DateTime instance.</param>
      /// <param name="p_iMeasTickCount">The timestamp of measurement start as Tickcount instance. Note: in case of .NET data created in software debug environment or VS debug mode - the valie range might differ from release mode (see <see cref="Environment.TickCount"/>.</param>
      /// <param name="p_fIntervalTime">The interval time in seconds.</param>
      /// <param name="p_fGantryAngle">The measurement gantry angle at the time the first profile of every interval has been taken.</param>
      /// <param name="p_eDataSubSet">A flag of type mimenixDetectorProfileDirections that indicates the valid data directions of the data. At least 4 profiles are required to calculate a valid result of the center chamber. </param>
      /// <param name="p_eMeasType">Indicates the measurement type.</param>
      /// <param name="p_eMeasPreset">Indicates the type of measurement that was carried out. There are three measurements types: integral, fast, and movie.</param>
      /// <param name="p_eInclinometer">The internal inclinometer status at the time measurement was finished. This value is the one returned by the function get_status().</param>
      /// <param name="p_eLA48Orientation">The gantry orientation as it was set in the LA48.</param>
      /// <param name="p_eElectrometer">Element to identify the electrometer used in the underlaying device..</param>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData Create(mimenixDetectorKey p_eDetectorKey,
         IEnumerable<float> p_oDoseValues, IEnumerable<float> p_oDoseRateValues, IEnumerable<float> p_oDoseIntervalValues,
         IList<int> p_oDeactivatedChambers,
         float? p_fCenterChamberInterpolationThresholdInPercent,
         float p_fMeasTime, DateTime p_oMeasDateTime, int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle, mimenixDetectorProfileDirections p_eDataSubSet, mimenixDetectorMeasMode p_eMeasType,
         mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorInclinometer p_eInclinometer, mimenixLA48Orientation p_eLA48Orientation, mimenixDetectorElectrometer p_eElectrometer)
      {
         // A null or empty set counts as absent (null count), and no ChamberValues is built for
         // it. Any() and then Count() may enumerate the source twice, so a deferred query such as
         // the double-to-float Select runs twice.
         int? lValuesCount = p_oDoseValues != null && p_oDoseValues.Any() ? p_oDoseValues.Count() : default(int?);
         int? lRateCount = p_oDoseRateValues != null && p_oDoseRateValues.Any() ? p_oDoseRateValues.Count() : default(int?);
         int? lIntervalCount = p_oDoseIntervalValues != null && p_oDoseIntervalValues.Any() ? p_oDoseIntervalValues.Count() : default(int?);
         
         // Counts are compared only between sets that are present. Dose with 4 values and rate
         // with 4 values but no interval set passes; 4 against 5 throws. A single present set is
         // never checked against anything.
         if ((lValuesCount.HasValue && lRateCount.HasValue && lValuesCount.Value != lRateCount.Value) ||
            (lValuesCount.HasValue && lIntervalCount.HasValue && lValuesCount.Value != lIntervalCount.Value) ||
            (lRateCount.HasValue && lIntervalCount.HasValue && lRateCount.Value != lIntervalCount.Value))
         {
            throw new ArgumentException("Values must have the same amount of data points.");
         }
         
         // The nullable counts decide which value sets are wrapped. Data types left null here are
         // the ones the result will not report as available.
         return new DetectorArrayDataFull(lValuesCount.HasValue ? new ChamberValues<float>(p_oDoseValues) : null,
                                          lRateCount.HasValue ? new ChamberValues<float>(p_oDoseRateValues) : null,
                                          lIntervalCount.HasValue ? new ChamberValues<float>(p_oDoseIntervalValues) : null,
                                          p_oDeactivatedChambers, p_fCenterChamberInterpolationThresholdInPercent, p_eDetectorKey, p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, p_eDataSubSet, p_eMeasType, p_eMeasPreset, p_eInclinometer,
            p_eLA48Orientation, p_eElectrometer);
      }

      /// <summary>
      /// Creates an object of type  <see cref="IDetectorArrayData"/>. 
      /// </summary>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData Create()
      {
         // This produces an empty placeholder with no value sets. Its zero times, default
         // DateTime, undefined detector key and NoMode mark it as carrying no measurement.
         return new DetectorArrayDataFull(null, null, null, null, default(float?), mimenixDetectorKey.None, 0, default(DateTime), 0, 0, 0,
             mimenixDetectorProfileDirections.None, mimenixDetectorMeasMode.None, mimenixDetectorMeasPreset.None, mimenixDetectorInclinometer.None, mimenixLA48Orientation.None, mimenixDetectorElectrometer.None);
      }

      /// <summary>
      /// Creates an Copy of current object <see cref="IDetectorArrayData"/>.
      /// </summary>
      /// <param name="p_oDetectorArrayData">The device to create a copy from..</param>
      /// <param name="p_oDoseModifier">An optional function that allows to modify read values from the given object.</param>
      /// <param name="p_oDoseRateModifier">An optional function that allows to modify read values from the given object.</param>
      /// <param name="p_oDoseIntervalModifier">An optional function that allows to modify read values from the given object.</param>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData Mutate(this IDetectorArrayData p_oDetectorArrayData, Func<float, float> p_oDoseModifier, Func<float, float> p_oDoseRateModifier, Func<float, float> p_oDoseIntervalModifier)
      {
         // Only data types flagged as available on the source are copied. A type missing from
         // AvailableDataTypes stays null in the copy even if a modifier was supplied.
         ChamberValues<float> lValues = null;
         if (p_oDetectorArrayData.AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose))
         {
            // A null modifier is replaced by identity, so the values are copied unchanged. The
            // modifier is applied per value, e.g. v => v * 2 turns 1.5 into 3.
            Func<float, float> lDoseModifier = p_oDoseModifier ?? new Func<float, float>(v => (v));
            lValues = new ChamberValues<float>(p_oDetectorArrayData.GetStreamData(mimenixDetectorDataTypes.Dose).Select(lDoseModifier));
         }

         ChamberValues<float> lRates = null;
         if (p_oDetectorArrayData.AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate))
         {
            // The same identity fallback applies to dose rate values.
            Func<float, float> lRateModified = p_oDoseRateModifier ?? new Func<float, float>(v => (v));
            lRates = new ChamberValues<float>(p_oDetectorArrayData.GetStreamData(mimenixDetectorDataTypes.Doserate).Select(lRateModified));
         }

         ChamberValues<float> lInts = null;
         if (p_oDetectorArrayData.AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval))
         {
            // The same identity fallback applies to interval values.
            Func<float, float> lIntervaModified = p_oDoseIntervalModifier ?? new Func<float, float>(v => (v));
            lInts = new ChamberValues<float>(p_oDetectorArrayData.GetStreamData(mimenixDetectorDataTypes.DosePerInterval).Select(lIntervaModified));
         }

         // This path builds DetectorArrayDataFull directly and skips Create, so the three sets are
         // not checked for equal length. The center chamber threshold is not carried over; the
         // copy always gets null.
         return new DetectorArrayDataFull(
              lValues,
              lRates,
              lInts,
              p_oDetectorArrayData.DeactivatedChambers,
              default(float?),
              p_oDetectorArrayData.DetectorKey, p_oDetectorArrayData.MeasDuration, p_oDetectorArrayData.MeasDateTime, p_oDetectorArrayData.MeasTickCount, p_oDetectorArrayData.IntervalTime, p_oDetectorArrayData.GantryAngle, p_oDetectorArrayData.DataSubSet, p_oDetectorArrayData.MeasMode, p_oDetectorArrayData.MeasPreset, p_oDetectorArrayData.Inclinometer, p_oDetectorArrayData.LA48Orientation, p_oDetectorArrayData.Electrometer);
      }

      /// <summary>
      /// Creates an Copy of current object <see cref="IDetectorArrayData"/>.
      /// </summary>
      /// <param name="p_oDetectorArrayData">The device to create a copy from..</param>
      /// <param name="p_oDoseModifier">An optional function that allows to modify read values from the given object.</param>
      /// <param name="p_oDoseRateModifier">An optional function that allows to modify read values from the given object.</param>
      /// <param name="p_oDoseIntervalModifier">An optional function that allows to modify read values from the given object.</param>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData Mutate(this DetectorArrayData p_oDetectorArrayData, Func<DetectorArrayData, IEnumerable<float>> p_oDoseModifier, Func<DetectorArrayData, IEnumerable<float>> p_oDoseRateModifier, Func<DetectorArrayData, IEnumerable<float>> p_oDoseIntervalModifier)
      {
         // This overload's modifiers receive the whole source object and return a complete
         // replacement value set. They can therefore change the number of values, not only each
         // value.
         IEnumerable<float> lValues = null;
         if (p_oDetectorArrayData.AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose))
         {
            // Without a modifier, the source's own stream data for that type is used.
            Func<DetectorArrayData, IEnumerable<float>> lDoseModifier = p_oDoseModifier ?? new Func<DetectorArrayData, IEnumerable<float>>(v => v.GetStreamData(mimenixDetectorDataTypes.Dose));
            lValues = lDoseModifier(p_oDetectorArrayData);
         }

         IEnumerable<float> lRates = null;
         if (p_oDetectorArrayData.AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate))
         {
            Func<DetectorArrayData, IEnumerable<float>> lRateModified = p_oDoseRateModifier ?? new Func<DetectorArrayData, IEnumerable<float>>(v => v.GetStreamData(mimenixDetectorDataTypes.Doserate));
            lRates = lRateModified(p_oDetectorArrayData);
         }

         IEnumerable<float> lInts = null;
         if (p_oDetectorArrayData.AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval))
         {
            Func<DetectorArrayData, IEnumerable<float>> lIntervaModified = p_oDoseIntervalModifier ?? new Func<DetectorArrayData, IEnumerable<float>>(v => v.GetStreamData(mimenixDetectorDataTypes.DosePerInterval));
            lInts = lIntervaModified(p_oDetectorArrayData);
         }

         // Unlike the per-value overload, this one goes through Create. Replacement sets of
         // different lengths throw ArgumentException, and a modifier returning an empty set drops
         // that data type. The threshold is not passed on either.
         return Create(p_oDetectorArrayData.DetectorKey, lValues, lRates, lInts, p_oDetectorArrayData.DeactivatedChambers,
               p_oDetectorArrayData.MeasDuration,
               p_oDetectorArrayData.MeasDateTime, p_oDetectorArrayData.MeasTickCount, p_oDetectorArrayData.IntervalTime, p_oDetectorArrayData.GantryAngle, p_oDetectorArrayData.DataSubSet, p_oDetectorArrayData.MeasMode,
          p_oDetectorArrayData.MeasPreset, p_oDetectorArrayData.Inclinometer, p_oDetectorArrayData.LA48Orientation, p_oDetectorArrayData.Electrometer);

      }
      #endregion

      #region DetectorArrayDataProfile Creation.
      /// <summary>
      /// Creates an object of type  <see cref="IDetectorArrayData"/>.
      /// <para/>Useful for Fast Mode data, single dose interval data and LA48 profile outputs. 
      /// </summary>
      /// <param name="p_eDetectorKey">The detector type.</param>
      /// <param name="p_oDoseValues">The values in units "Dose".</param>
      /// <param name="p_oDoseRateValues">The values in units "Dose rate".</param>
      /// <param name="p_oDeactivatedChambers">The indices of the defective chambers.</param>
      /// <param name="p_fMeasTime">The measurement duration in seconds.</param>
      /// <param name="p_oMeasDateTime">The timestamp of measurement start as DateTime instance.</param>
      /// <param name="p_iMeasTickCount">The timestamp of measurement start as Tickcount instance. Note: in case of .NET data created in software debug environment or VS debug mode - the valie range might differ from release mode (see <see cref="Environment.TickCount"/>.</param>
      /// <param name="p_fIntervalTime">The interval time in seconds.</param>
      /// <param name="p_fGantryAngle">The measurement gantry angle at the time the first profile of every interval has been taken.</param>
      /// <param name="p_eDataSubSet">A flag of type mimenixDetectorProfileDirections that indicates the valid data directions of the data. At least 4 profiles are required to calculate a valid result of the center chamber. </param>
      /// <param name="p_eMeasType">Indicates the measurement type.</param>
      /// <param name="p_eMeasPreset">Indicates the type of measurement that was carried out. There are three measurements types: integral, fast, and movie.</param>
      /// <param name="p_eElectrometer">Element to identify the electrometer used in the underlaying device..</param>
      public static IDetectorArrayData CreateFromProfile(mimenixDetectorKey p_eDetectorKey, IProfileData p_oDoseValues, IProfileData p_oDoseRateValues,
          IList<int> p_oDeactivatedChambers,
          float p_fMeasTime, DateTime p_oMeasDateTime, int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle,
          mimenixDetectorProfileDirections p_eDataSubSet, mimenixDetectorMeasMode p_eMeasType, mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorElectrometer p_eElectrometer)
      {
         // Dose and dose rate profiles are passed as given, without any count check here. This
         // entry point takes no interval profile.
         return new DetectorArrayDataProfile(p_oDoseValues, p_oDoseRateValues,
            p_oDeactivatedChambers, p_eDetectorKey, p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, p_eDataSubSet, p_eMeasType, p_eMeasPreset, p_eElectrometer);
      }
      #endregion

      #region DetectorArrayDataProfiles Creation.
      /// <summary>
      /// Creates an object of type  <see cref="IDetectorArrayData"/>.
      /// <para/>Useful for movie mode data.
      /// </summary>
      /// <param name="p_oValues">The profiles; their data type decides whether they are used as dose, dose rate or interval values.</param>
      /// <param name="p_oDeactivatedChambers">The indices of the defective chambers.</param>
      /// <param name="p_fMeasTime">The measurement duration in seconds.</param>
      /// <param name="p_oMeasDateTime">The timestamp of measurement start as DateTime instance.</param>
      /// <param name="p_iMeasTickCount">The timestamp of measurement start as Tickcount instance.</param>
      /// <param name="p_fIntervalTime">The interval time in seconds.</param>
      /// <param name="p_fGantryAngle">The measurement gantry angle at the time the first profile of every interval has been taken.</param>
      /// <param name="p_eInclinometer">The internal inclinometer status at the time measurement was finished.</param>
      /// <param name="p_eElectrometer">Element to identify the electrometer used in the underlaying device..</param>
      /// <returns>The object of type <see cref="IDetectorArrayData"/></returns>
      public static IDetectorArrayData CreateFromMovieProfiles(IProfilesData p_oValues, IList<int> p_oDeactivatedChambers,
          float p_fMeasTime, DateTime p_oMeasDateTime, int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle, mimenixDetectorInclinometer p_eInclinometer, mimenixDetectorElectrometer p_eElectrometer)
      {
         // Exactly one slot is filled, matching the DataType of the profile set. A DataType
         // outside the three charge types leaves all three slots null.
         IProfilesData lDoseValues = p_oValues.DataType == mimenixDetectorDataTypes.Dose ? p_oValues : null;
         IProfilesData lDoseRateValues = p_oValues.DataType == mimenixDetectorDataTypes.Doserate ? p_oValues : null;
         IProfilesData lDoseIntervalValues = p_oValues.DataType == mimenixDetectorDataTypes.DosePerInterval ? p_oValues : null;
         // The detector key and measurement mode come from the profile set itself, not from the
         // caller.
         return new DetectorArrayDataProfiles(lDoseValues, lDoseRateValues, lDoseIntervalValues,
            p_oDeactivatedChambers, p_oValues.DetectorKey, p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, p_oValues.MeasMode, p_eInclinometer, p_eElectrometer);
      }

      /// <summary>
      /// Returns an IDetectorArrayData object that became a subset of the values that was specified with the dose and dose rate profiles.
      /// <para/>Useful for movie mode data.
      /// </summary>
      /// <param name="p_oDoseValues">The IProfilesData in units "Dose".</param>
      /// <param name="p_oDoseRateValues">The IProfilesData in units "Dose rate".</param>
      /// <param name="p_oDoseIntervalValues">The IProfilesData in units "Dose Integrated Over Time".</param>
      /// <param name="p_oDeactivatedChambers">The indices of the defective chambers.</param>
      /// <param name="p_fMeasTime">The measurement duration in seconds.</param>
      /// <param name="p_oMeasDateTime">The timestamp of measurement start as DateTime instance.</param>
      /// <param name="p_iMeasTickCount">The timestamp of measurement start as Tickcount instance. Note: in case of .NET data created in software debug environment or VS debug mode - the valie range might differ from release mode (see <see cref="Environment.TickCount"/>.</param>
      /// <param name="p_fIntervalTime">The interval time in seconds.</param>
      /// <param name="p_fGantryAngle">The measurement gantry angle at the time the first profile of every interval has been taken.</param>
      /// <param name="p_eInclinometer">The internal inclinometer status at the time measurement was finished. This value is the one returned by the function get_status().</param>
      /// <param name="p_eElectrometer">Element to identify the electrometer used in the underlaying device..</param>
      public static IDetectorArrayData CreateFromMovieProfiles(IProfilesData p_oDoseValues, IProfilesData p_oDoseRateValues, IProfilesData p_oDoseIntervalValues, IList<int> p_oDeactivatedChambers,
          float p_fMeasTime, DateTime p_oMeasDateTime, int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle, mimenixDetectorInclinometer p_eInclinometer, mimenixDetectorElectrometer p_eElectrometer)
      {
         // Key and mode are taken from the first non-null set, in the order dose, dose rate,
         // interval. Only when all three are null do they fall back to undefined and NoMode. Sets
         // that disagree are not reconciled; the earlier one wins.
         mimenixDetectorKey lDetectorKey = p_oDoseValues != null ? p_oDoseValues.DetectorKey : p_oDoseRateValues != null ? p_oDoseRateValues.DetectorKey : 
            p_oDoseIntervalValues != null ? p_oDoseIntervalValues.DetectorKey : mimenixDetectorKey.None;
         mimenixDetectorMeasMode lDetectorMeasMode = p_oDoseValues != null ? p_oDoseValues.MeasMode : p_oDoseRateValues != null ? p_oDoseRateValues.MeasMode : p_oDoseIntervalValues != null ? p_oDoseIntervalValues.MeasMode : mimenixDetectorMeasMode.None;
         return new DetectorArrayDataProfiles(p_oDoseValues, p_oDoseRateValues, p_oDoseIntervalValues,
            p_oDeactivatedChambers, lDetectorKey, p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, lDetectorMeasMode, p_eInclinometer, p_eElectrometer);
      }
      #endregion
   }
}
