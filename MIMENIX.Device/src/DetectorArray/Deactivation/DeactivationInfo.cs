namespace MIMENIX.Device.DetectorArray.Deactivation
{
  using System.Runtime.InteropServices;
  using System;

  /// <summary>
  /// Deactivation types for user tracking of deactivated chambers.
  /// </summary>
  [ComVisible(false)]
  public enum DeactivationType
  {
    /// <summary>
    /// No Deactivation into account.
    /// </summary>
    None = 0x00,

    /// <summary>
    /// Centre chamber deactivated.
    /// </summary>
    CenterChamber = 0x02,

    /// <summary>
    /// Only single chambers are deactivated.
    /// Chambers are also considered as single chamber if there are only a maximum of 3 chambers in one row deactivated.
    /// </summary>
    SingleChambers = 0x01,

    /// <summary>
    /// Only a maximum of 3 chambers are deactivated.
    /// </summary>
    ThreeOrLess = 0x04,

    /// <summary>
    /// More then 3 chambers are deactivated.
    /// </summary>
    MoreThanThree = 0x08,

    /// <summary>
    /// More than 1% of the chambers are deactivated.
    /// </summary>
    MoreThanOnePercent = 0x10,

    /// <summary>
    /// More than 10% of the chambers are deactivated.
    /// </summary>
    MoreThanTenPercent = 0x20,

    /// <summary>
    /// Invalid to return through COM interface.
    /// </summary>
    Invalid = -1
  }


  /// <summary>
  /// Deactivation parameter return by <see cref="IDeactivatedChambers.GetDeactivationInfo"/>.
  /// </summary>
  [ComVisible(false)]
  public struct DeactivationInfo
  {
    /// <summary>
    /// Type of parameter.
    /// </summary>
    public DeactivationType Type;

    /// <summary>
    /// Packed message of the rule. Depending on it's type this variable content different information's.
    /// For a deactivation of type <see cref="DeactivationType.ThreeOrLess"/>, <see cref="Message"/> contains the chamber numbers in a semicolon separated list.
    /// </summary>
    public string Message;

    /// <summary>
    /// If the type is an single chamber type, info where the single chamber is located.
    /// </summary>
    public int ChamberNumber;
  }
}
