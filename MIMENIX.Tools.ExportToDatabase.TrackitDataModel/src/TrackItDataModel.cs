namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the TrackIT data model.
    /// </summary>
    public class TrackitDataModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackitDataModel"/> class.
        /// </summary>
        public TrackitDataModel()
        {
            // Starts false, which is also the bool default.
            this.ExportLimits = false;
            // Every collection starts empty rather than null, so items can be added at once. The
            // version and name properties stay null until set.
            this.DataTypes = new List<DataType>();
            this.Limits = new List<Limit>();
            this.Measurements = new List<Measurement>();
            this.TreatmentUnits = new List<TreatmentUnit>();
            this.MeasuringSoftware = new List<MeasuringSoftware>();
            this.MeasuringEquipment = new List<MeasuringEquipment>();
        }

        /// <summary>
        /// Gets or sets the applications version.
        /// </summary>
        /// <value>The application version.</value>
        public Version ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets the converters assembly file version.
        /// </summary>
        /// <value>The converter assembly file version.</value>
        public string ConverterAssemblyFileVersion { get; set; }

        /// <summary>
        /// Gets or sets the name of the converter which was used by user plugin to create data model.
        /// </summary>
        /// <value>The name of the converter.</value>
        public string ConverterName { get; set; }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public IList<DataType> DataTypes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to export limits (HU-19).
        /// </summary>
        /// <value>A value indicating whether to export limits.</value>
        public bool ExportLimits { get; set; }

        /// <summary>
        /// Gets or sets the limits.
        /// </summary>
        /// <value>The limits.</value>
        public IList<Limit> Limits { get; set; }

        /// <summary>
        /// Gets or sets the measurements.
        /// </summary>
        /// <value>The measurements.</value>
        public IList<Measurement> Measurements { get; set; }

        /// <summary>
        /// Gets or sets the measuring equipment.
        /// </summary>
        /// <value>The measuring equipment.</value>
        public IList<MeasuringEquipment> MeasuringEquipment { get; set; }

        /// <summary>
        /// Gets or sets the measuring software.
        /// </summary>
        /// <value>The measuring software.</value>
        public IList<MeasuringSoftware> MeasuringSoftware { get; set; }

        /// <summary>
        /// Gets or sets the Track-IT application identifier.
        /// </summary>
        /// <value>The TrackIT application identifier.</value>
        public TrackItApplication TrackItApplicationIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the original Track-IT name.
        /// </summary>
        /// <value>The Track-IT name.</value>
        public string TrackitFileName { get; set; }

        /// <summary>
        /// Gets or sets the treatment units.
        /// </summary>
        /// <value>The treatment units.</value>
        public IList<TreatmentUnit> TreatmentUnits { get; set; }
    } // TrackitDataModel
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
