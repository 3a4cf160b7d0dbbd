/*
 * Builds a Trackit XML document from a TrackitDataModel and writes it to the file the model names.
 * ConverterBase supplies the base document, and each section of the model is added under its
 * Content element in a fixed order: data types, optional limits, treatment units, measuring
 * equipment, measuring software, then measurements. The work runs in a background task, and any
 * exception is logged instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using log4net;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    public class SerializerToTrackit
    {
        /// <summary>
        /// The logger variable for this class.
        /// </summary>
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static async System.Threading.Tasks.Task SerializeToTrackitFormatAsync(TrackitDataModel.TrackitDataModel p_oTrackitDataModel)
        {
            // Awaiting Task.Run moves the building and the file write onto a thread-pool thread.
            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // A null model ends the task without writing a file or logging anything.
                    if (p_oTrackitDataModel == null)
                    {
                        return;
                    }
                    IList<string> errors = new List<string>();
                    var doc = ConverterBase.CreateOutputDocument(p_oTrackitDataModel.ApplicationVersion, p_oTrackitDataModel.ConverterName, p_oTrackitDataModel.ConverterAssemblyFileVersion, errors);
                    // If the document, its root or the Content element is missing, no sections are
                    // added, but the write below still runs.
                    XElement body = doc?.Document?.Root?.Element("Content");
                    if (body != null)
                    {
                        // Output Reference Data Types first
                        p_oTrackitDataModel.DataTypes.Serialize(body);

                        if (p_oTrackitDataModel.ExportLimits)
                        {
                            // Limits are exported second
                            p_oTrackitDataModel.Limits.Serialize(body);
                        }

                        // Output measurement related data
                        p_oTrackitDataModel.TreatmentUnits.Serialize(body);
                        p_oTrackitDataModel.MeasuringEquipment.Serialize(body);
                        p_oTrackitDataModel.MeasuringSoftware.Serialize(body);
                        p_oTrackitDataModel.Measurements.Serialize(body);
                    }

                    // Write the document to the output file
                    var settings = new XmlWriterSettings
                    {
                        Indent = true,
                        IndentChars = "\t"
                    };
                    // XmlWriter.Create creates or overwrites the file at TrackitFileName and
                    // indents it with tabs.
                    using (XmlWriter writer = XmlWriter.Create(p_oTrackitDataModel.TrackitFileName, settings))
                    {
                        doc?.WriteTo(writer);
                        writer.Flush();
                    }
                }
                catch (Exception exc)
                {
                    // The exception is logged and not rethrown, so the returned task still
                    // completes normally after a failure.
                    msro_oLogger.Error(exc);
                }
            });
        }
    }
}
