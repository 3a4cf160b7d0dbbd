using System;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Read-only extension of IInclinometerConfigImmutable adding Inclinometer, which can also hold
    /// the modular rotation unit values that mimenixInclinometerType lacks.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IInclinometerConfigImmutable2 : IInclinometerConfigImmutable
    {
        /// <summary>
        /// Gets the type of the inclinometer
        /// </summary>
        /// <value>Type of the inclinometer</value>
        mimenixInclinometer Inclinometer { get;  }

        /// <summary>
        /// Indicates that measuring direction matches the linac rotation direction IEC54089,
        ///                               e.g. a clockwise rotation of simulator rotation unit
        ///                                    is followed by a clockwise rotation of the inclinometer.
        /// </summary>
        /// <value>Returns measuring direction that matches mimenixRURotationDirection</value>
        mimenixRURotationDirection RURotationDirection { get; }

        /// <summary>
        /// Gets the mounting of the inclinometer.
        /// </summary>
        mimenixInclinometerMounting InclinometerMounting { get; }
    }
}
