namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Protocol used to reach the remote database
    /// </summary>
    public enum RemoteProtocol
    {
        /// <summary>
        /// None is 0, so it is the default value of an unset field.
        /// </summary>
        None = 0,
        Http = 1,
        Https = 2,
    }
}
