/*
 * Holds the record of one export as returned by ServerInteraction.ExportAsync. It has plain
 * settable properties and no logic. ExportLogic logs its DatabaseChanges and passes the whole
 * object back to its caller.
 */
using System;
using Newtonsoft.Json;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Represents an import descriptor.
    /// </summary>
    public class ImportDescriptor
    {
        public long       Id                   { get; set; }
        public string     Guid                 { get; set; }
        public DateTime   Date                 { get; set; }
        public string     UserName             { get; set; }
        public string     IpAddress            { get; set; }
        public string     HostName             { get; set; }
        public string     ExportClient         { get; set; }
        public long       MeasurementsCreated  { get; set; }
        public long       MeasurementsSkipped  { get; set; }
        /// <summary>
        /// The count written to the debug log after a successful export.
        /// </summary>
        public long       DatabaseChanges      { get; set; }
    }
}
