using System;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{
    /// <summary>
	/// Interface definition for usage from managed C# (and unmanaged C++) Code.
	/// </summary>
	/// <remarks>
	/// <para>
    /// Immutable configuration information for the inclinometer. 
    /// 
    /// Instances of this kind need to be obtained from a DeviceManager object provided by 
    /// class DeviceFactory51 or by method MultiDisplacement.DeviceConfig.Inclinometer
    /// </para>
	/// </remarks>
    [System.Obsolete("Use interface IInclinometerConfigImmutable2 instead if either functionality \"inverse rotation direction\"  or exact inclinometer type is of interrest because IInclinometerConfigImmutable does neither expose property IsRotationInverseToLinac nor property Inclinometer.")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IInclinometerConfigImmutable
    {
        /// <summary>
        /// Gets the type of the inclinometer
        /// </summary>
        /// <value>Type of the inclinometer</value>
        mimenixInclinometerType InclinometerType { get; }

        /// <summary>
        /// Gets the I/O-port of the inclinometer
        /// </summary>
        /// <remarks>Read from configuration settings (XML) variable 'Port' of node 'Inclinometer'.
        /// Needs to be mutated by method IInclinometerConfig::LoadFromConfiguration.
        /// </remarks>
        /// <value>I/O-port of the inclinometer</value>
        /// <seealso cref="O:MIMENIX.Interfaces.IInclinometerConfig.LoadFromConfiguration"/>
        long Port { get; }

        /// <summary>
        /// Gets the baud rate of the inclinometer
        /// </summary>
        /// <remarks>Read from configuration settings (XML) variable 'BaudRate' of node 'Inclinometer'.
        /// Needs to be mutated by method IInclinometerConfig::LoadFromConfiguration.
        /// </remarks>
        /// <value>Baud rate of the inclinometer</value>
        /// <seealso cref="O:MIMENIX.Interfaces.IInclinometerConfig.LoadFromConfiguration"/>
        long BaudRate { get; }

        /// <summary>
        /// Gets the gantry rotation mode
        /// </summary>
        /// <remarks>Parameter is read-only. It can not be changed by the user.</remarks>
        /// <value>Gantry rotation mode of the MCU. </value>
        mimenixGantryRotation GantryRotation { get; }

        /// <summary>
        /// Gets the sample rate of the inclinometer
        /// </summary>
        /// <remarks>Parameter is read-only. It can not be changed by the user.</remarks>
        /// <value>Sample rate of the inclinometer. </value>
        long SampleRate { get; }

        /// <summary>
        /// Gets the gantry up right position of the MCU
        /// </summary>
        /// <remarks>Read from configuration settings (XML) variable 'GantryUpRightPosition' of node 'Inclinometer'.
        /// Needs to be mutated by method IInclinometerConfig::LoadFromConfiguration.
        /// </remarks>
        /// <value>Gantry up-right position the rotation unit is mounted at.</value>
        /// <seealso cref="O:MIMENIX.Interfaces.IInclinometerConfig.LoadFromConfiguration"/>
        mimenixGantryUpRightPosition GantryUpRightPosition { get; }

        /// <summary>
        /// Gets the value to compensate a fixed mechanical inclination.
        /// </summary>
        /// <remarks>In case of using an uncorrected FASA inclinometer with an aligned-to-linac rotation
        /// unit, this value can be used to acquire a better inclination accuracy.
        /// Zero upright position can then be searched by assuming +/- 90 degrees as explaied below.
        /// The assumptions will deliver the inclination of the rotation unit.
        /// The inclination of the inclinometer can be obtained by subtracting the Tare Value.
        /// <para>
        /// Assuming gantry down-right position, the inclination of the inclinometer can be calculated as:<br/>
        /// Down-right Inclinometer Value = FASA_value - (90 - Tare Value).<br/>
        /// </para>
        /// <para>
        /// Assuming gantry up-right position, the inclination of the inclinometer can be calculated as:<br/>
        /// Up-right Inclinometer Value = (FASA_Raw_value - 180) + (90 + Tare Value).<br/>
        /// </para>
        /// </remarks>
        /// <value>Tare value of the inclinometer.</value>
        float TareValue { get; }

        /// <summary>
        /// Gets the indication for the use of an angle correction algorithm.
        /// </summary>
        /// <remarks>In case of using an uncorrected FASA inclinometer with an aligned-to-linac rotation
        /// unit, this indication set to false will automaticaly apply an iterative approach to compensate
        /// the fixed misalignment of the inclinometer, see TareValue.</remarks>
        /// <value>TRUE if the angle correction algorithm is to be used.</value>
        bool UseAngleCorrection { get; }

        /// <summary>
        /// Gets the information whether having to zero the inclination sensor in advanced before performing a measurement.
        ///  </summary>
        /// <value>TRUE, if zero of the inclinometer (FASA) is to be reset in advance
        /// before doing the measurement.</value>
        bool DoAskForZeroing { get; }

        /// <summary>
        /// Gets the number of decimal places for values of the inclinometer (FASA)
        /// </summary>
        /// <value>number of decimal places for inclination values in degrees.</value>
        int NrOfDecimalPlaces { get; }

        /// <summary>
        /// Gets the connection string of the inclinometer.
        /// </summary>
        /// <value> connection of the inclinometer. 
        /// </value>
        string Connection { get; }

        /// <summary>
        /// Gets the name of the correction file
        /// </summary>
        /// <remarks>Read from configuration settings (XML) variable 'CorrectionFile' of node 'Inclinometer'.
        /// Needs to be mutated by method IInclinometerConfig::LoadFromConfiguration.
        /// </remarks>
        /// <remarks>In case of performing an inclinometer correction, the name of the calibration
        /// file is to be passed.
        /// </remarks>
        /// <value>Name of the inclinometer calibration file.
        /// </value>
        /// <seealso cref="O:MIMENIX.Interfaces.IInclinometerConfig.LoadFromConfiguration"/>
        string CorrectionFile { get; }
    }
}
