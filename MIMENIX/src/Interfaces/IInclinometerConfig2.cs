using System;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{
    /// <summary>
	/// Interface definition for usage from managed C# (and unmanaged C++) Code.
	/// </summary>
	/// <remarks>
	/// Configuration information for the inclinometer.
	/// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IInclinometerConfig2 : IInclinometerConfig, IInclinometerConfigImmutable2
    {
        /// <summary>
        /// Gets/Sets type of inclinometer
        /// </summary>
        /// <value>Type of the inclinometer</value>
        /// <seealso cref="Interfaces.IInclinometerConfig.UseAngleCorrection"/>
        /// <seealso cref="Interfaces.IInclinometerConfig.TareValue"/>
        new mimenixInclinometer Inclinometer { get; set; }

        /// <summary>
        /// Indicates that measuring direction matches the linac rotation direction IEC54089,
        ///                               e.g. a clockwise rotation of simulator rotation unit
        ///                                    is followed by a clockwise rotation of the inclinometer.
        /// </summary>
        /// <remarks>Parameter is permanently read from or written to configuration settings (XML) variable 'RURotationDirection' of node 'Inclinometer' inside property setter/getter.
        /// </remarks>
        /// <value>Returns measuring direction that matches mimenixRURotationDirection</value>
        new mimenixRURotationDirection RURotationDirection { get; set; }


        /// <summary>
        /// Copies from the immutable view, so every IInclinometerConfigImmutable2 implementation,
        /// not only mutable ones, can serve as a source.
        /// </summary>
        void CopyFrom(IInclinometerConfigImmutable2 p_cInclinometerConfig);

        /// <summary>
        /// Redeclared with new so one member satisfies both base interfaces; a class implementing
        /// it explicitly must cover each declaration.
        /// </summary>
        new mimenixInclinometerMounting InclinometerMounting { get; set; }
    }
}
