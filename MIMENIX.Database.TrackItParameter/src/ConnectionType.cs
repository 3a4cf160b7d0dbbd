using System.Runtime.Serialization;

namespace MIMENIX.Database.TrackItParameter
{
  /// <summary>
  /// Enum of the different connection types that serve data to the application.
  /// </summary>
  [DataContract(Namespace = "http://www.company.example")]
  public enum ConnectionType
  {
    /// <summary>
    /// If the application does not define a main connection type.
    /// </summary>
    [EnumMember]
    None = 0,

    /// <summary>
    /// If the application handles icm files directly.
    /// </summary>
    [EnumMember]
    Local,

    /// <summary>
    /// If the application communicates with application server to get icm files.
    /// </summary>
    [EnumMember]
    WebApi
  }
}
