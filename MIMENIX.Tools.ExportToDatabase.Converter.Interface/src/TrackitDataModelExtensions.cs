/*
 * Converts between an XML content tree and a Track-it data model, in both directions. The
 * Deserialize overloads each read one named section (RadiationUnits, MeasuringDevices,
 * MeasuringSoftwares, DataTypes, Measurements) into a model collection. The Serialize overloads
 * write the same element and attribute names back out. Reading has a fixed order: measurements
 * resolve their data-type, radiation-unit, device and software references by searching the model's
 * already filled lists, so those lists must be read first. The only shared state is a static
 * logger, which records added entities and unknown sequence part types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using DataType = MIMENIX.Tools.ExportToDatabase.TrackitDataModel.DataType;
using log4net;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Paired extension methods: each Deserialize overload appends to the collection it extends,
    /// and each Serialize overload adds one child section to the target element. A missing source
    /// section is skipped and does not raise an error, but malformed numbers, dates or base64 text
    /// inside a present section throw.
    /// </summary>
    public static class TrackitDataModelExtensions
    {
        /// <summary>
        /// Fills every list of the model from one content node by appending; lists that already
        /// hold entries keep them. Measurements are read last because they look up their references
        /// in the four lists filled before them.
        /// </summary>
        public static void Deserialize(this TrackitDataModel.TrackitDataModel p_oTrackitDataModel, XElement p_oContentNode)
        {
            Deserialize(p_oTrackitDataModel.DataTypes, p_oContentNode);
            Deserialize(p_oTrackitDataModel.TreatmentUnits, p_oContentNode);
            Deserialize(p_oTrackitDataModel.MeasuringSoftware, p_oContentNode);
            Deserialize(p_oTrackitDataModel.MeasuringEquipment, p_oContentNode);
            // This overload also receives the whole model, so each measurement can find its
            // DataType by Guid and its unit, device and software by Id.
            Deserialize(p_oTrackitDataModel.Measurements, p_oTrackitDataModel, p_oContentNode);
          }

        /// <summary>
        /// Reads RadiationUnits/RadiationUnit elements into TreatmentUnit objects. An element needs
        /// both a Name child and an id attribute; if either is missing, the element is skipped
        /// without a message.
        /// </summary>
        public static void Deserialize(this IList<TreatmentUnit> p_oListOfTreatmentUnits,
            XElement p_oContentNode)
        {
            var l_oRadiationUnitsSubNode = p_oContentNode.Element("RadiationUnits");
            if (l_oRadiationUnitsSubNode == null)
                return;

            foreach (var l_oRadiationUnitSubNode in l_oRadiationUnitsSubNode.Elements("RadiationUnit"))
            {
                var l_oNameNode = l_oRadiationUnitSubNode?.Element("Name");
                if (l_oNameNode == null)
                    continue;

                var l_oRadiationUnitRefNode = l_oRadiationUnitSubNode.Attribute("id");
                if (l_oRadiationUnitRefNode == null)
                    continue;

                // Convert.ToInt64 throws FormatException on text such as "abc" and
                // OverflowException beyond the long range, which stops the whole read. An id of
                // "12" becomes 12.
                var l_oTreatmentUnit = new TreatmentUnit(l_oNameNode.Value)
                {
                    Id = Convert.ToInt64(l_oRadiationUnitRefNode.Value)
                };

                // Entries are appended without a duplicate check. If two units share an id, both
                // are kept, and later reference lookups with FirstOrDefault return the first one.
                p_oListOfTreatmentUnits.Add(l_oTreatmentUnit);
                msro_oLogger.Debug($@"Track-it data model: added radiation unit: {l_oTreatmentUnit.Name}");
            }
        }

        /// <summary>
        /// Same shape as the radiation unit reader, applied to MeasuringDevices/MeasuringDevice. It
        /// needs a Name child and an id attribute, and the id must parse as a long.
        /// </summary>
        public static void Deserialize(this IList<MeasuringEquipment> p_oListOfMeasuringEquipment, XElement p_oContentNode)
        {
            var l_oMeasuringDevicesSubNode = p_oContentNode.Element("MeasuringDevices");
            if (l_oMeasuringDevicesSubNode == null)
                return;

            foreach (var l_oMeasuringDevice in l_oMeasuringDevicesSubNode.Elements("MeasuringDevice"))
            {
                var l_oNameNode = l_oMeasuringDevice.Element("Name");
                if (l_oNameNode == null)
                    continue;

                var l_oMeasuringDeviceRefNode = l_oMeasuringDevice.Attribute("id");
                if (l_oMeasuringDeviceRefNode == null)
                    continue;

                var l_oMeasuringEquipment = new MeasuringEquipment(l_oNameNode.Value)
                {
                    Id = Convert.ToInt64(l_oMeasuringDeviceRefNode.Value)
                };

                p_oListOfMeasuringEquipment.Add(l_oMeasuringEquipment);
                msro_oLogger.Debug($@"Track-it data model: added measuring equipment: {l_oMeasuringEquipment.Name}");
            }
        }

        /// <summary>
        /// Same shape again, applied to MeasuringSoftwares/MeasuringSoftware. Entries lacking a
        /// Name or an id are skipped, and ids go through Convert.ToInt64.
        /// </summary>
        public static void Deserialize(this IList<MeasuringSoftware> p_oListOfMeasuringSoftware, XElement p_oContentNode)
        {
            var l_oMeasuringSoftwaresSubNode = p_oContentNode.Element("MeasuringSoftwares");
            if (l_oMeasuringSoftwaresSubNode == null)
                return;

            foreach (var l_oMeasuringSoftwareSubNode in l_oMeasuringSoftwaresSubNode.Elements("MeasuringSoftware"))
            {
                var l_oNameNode = l_oMeasuringSoftwareSubNode?.Element("Name");
                if (l_oNameNode == null)
                    continue;

                var l_oMeasuringSoftwareRefNode = l_oMeasuringSoftwareSubNode.Attribute("id");
                if (l_oMeasuringSoftwareRefNode == null)
                    continue;

                var l_oMeasuringSoftware = new MeasuringSoftware(l_oNameNode.Value)
                {
                    Id = Convert.ToInt64(l_oMeasuringSoftwareRefNode.Value)
                };

                p_oListOfMeasuringSoftware.Add(l_oMeasuringSoftware);
                msro_oLogger.Debug($@"Track-it data model: added measuring software: {l_oMeasuringSoftware.Name}");
            }
        }

        /// <summary>
        /// Reads comments from a container element that may hold either a single direct Comment or
        /// a Comments list. The same container shape is used under AdminData and under each
        /// AnalyzeValue.
        /// </summary>
        public static void Deserialize(this ICollection<Comment> p_oListOfComments,
            XElement p_oAdminData)
        {
            var l_oCommentsNode = p_oAdminData.Element("Comments");
            var l_oCommentNode = p_oAdminData.Element("Comment");

            if (l_oCommentsNode == null && l_oCommentNode == null)
                return; 

            // A direct Comment child takes precedence. Its text becomes one comment and the method
            // returns, so a Comments list beside it is ignored and no attachments are read in this
            // form.
            if (l_oCommentNode != null)
            {
                var l_oComment = new Comment(l_oCommentNode.Value);
                p_oListOfComments.Add(l_oComment);
                return; 
            }

            var l_oCommentSubNodes = l_oCommentsNode.Elements("Comment");

            // The element sequence is turned into a list before iteration, so the loop works on a
            // fixed snapshot.
            foreach (var l_oCommentSubNode in l_oCommentSubNodes as IList<XElement> ?? l_oCommentSubNodes.ToList())
            {
                Comment l_oComment;

                // The Text child carries the comment text. Without it, the whole element's Value
                // is used, which joins the text of all its descendants.
                var l_oTextNode = l_oCommentSubNode.Element("Text");
                if (l_oTextNode != null)
                {
                    l_oComment = new Comment(l_oTextNode.Value);
                }
                else
                {
                    l_oComment = new Comment(l_oCommentSubNode.Value);
                }

                // The comment is added before its attachments are read; the attachments are then
                // added to the same instance through l_oComment.
                p_oListOfComments.Add(l_oComment);

                var l_oAttachmentsNode = l_oCommentSubNode.Element("Attachments");
                if (l_oAttachmentsNode == null)
                    continue;

                var l_oAttachmentSubNodes = l_oAttachmentsNode.Elements("Attachment");

                foreach (var l_oAttachmentSubNode in
                    l_oAttachmentSubNodes as IList<XElement> ?? l_oAttachmentSubNodes.ToList())
                {
                    // An attachment is kept only when both FileName and Data hold non-blank text.
                    // Otherwise it is skipped, while the comment itself stays.
                    var l_strFileName = l_oAttachmentSubNode.Element("FileName")?.Value;
                    var l_strData = l_oAttachmentSubNode.Element("Data")?.Value;
                    if (string.IsNullOrWhiteSpace(l_strFileName) || string.IsNullOrWhiteSpace(l_strData))
                        continue;

                    // Data must be valid base64. Text such as "%%" makes Convert.FromBase64String
                    // throw FormatException, which aborts the read.
                    var l_oAttachment = new Attachment(l_strFileName, Convert.FromBase64String(l_strData));
                    l_oComment.Attachments.Add(l_oAttachment);
                }
            }
        }

        /// <summary>
        /// Reads Parameters/Parameter elements. Each one becomes a Parameter whose ParameterType is
        /// built from the name, valuetype, unit and precision attributes, and whose value is the
        /// element text.
        /// </summary>
        public static void Deserialize(
            this ICollection<Parameter> p_oListOfParameters,
            XElement p_oTarget)
        {
            var l_oParameterSubNode = p_oTarget.Element("Parameters");
            var l_oParameterSubNodes = l_oParameterSubNode?.Elements("Parameter");
            if (l_oParameterSubNodes == null)
                return;

            foreach (var l_oParameterNode in l_oParameterSubNodes)
            {
                // <Parameter name="Extraction ratio" valuetype="Double" precision="10">0</Parameter>
                var l_strNameNode = l_oParameterNode.Attribute("name")?.Value;
                // The name attribute is the only required part. A parameter without it, or with a
                // blank name, is dropped.
                if (string.IsNullOrWhiteSpace(l_strNameNode))
                    continue;

                int? l_iPrecision = null;
                var l_strValueTypeNode = l_oParameterNode.Attribute("valuetype")?.Value;
                var l_strUnitNode = l_oParameterNode.Attribute("unit")?.Value;
                var l_strPrecisionNode = l_oParameterNode.Attribute("precision")?.Value;

                if (!string.IsNullOrWhiteSpace(l_strPrecisionNode))
                {
                    // Precision is parsed with the current UI culture. A value that does not
                    // parse, e.g. "ten", leaves precision null without any error.
                    var l_bParsedOk = int.TryParse(l_strPrecisionNode,
                        NumberStyles.Integer, 
                        CultureInfo.CurrentUICulture.NumberFormat,
                        out var l_iResult);
                    if (l_bParsedOk)
                       l_iPrecision = l_iResult;
                }

                // Without a valuetype attribute, the type stays at the enum's zero value. Unknown
                // text, such as "Foo", becomes String through ToParameterValueType.
                var l_oParameterValueType = new ParameterValueType();
                if (!string.IsNullOrWhiteSpace(l_strValueTypeNode))
                    l_strValueTypeNode.ToParameterValueType(out l_oParameterValueType);
               

                var l_oParameterType = new ParameterType(l_strNameNode, l_oParameterValueType, l_iPrecision)
                {
                };

                // The unit is set only when it has non-blank text. Otherwise ParameterType.Unit
                // keeps whatever the constructor gave it.
                if (!string.IsNullOrWhiteSpace(l_strUnitNode))
                    l_oParameterType.Unit = l_strUnitNode;

                // The value stays as raw element text here. No conversion according to the value
                // type takes place in this method.
                var l_oParameter = new Parameter(l_oParameterType, l_oParameterNode.Value);
                p_oListOfParameters.Add(l_oParameter);
            }
        }

        /// <summary>
        /// Reads DataTypes/DataType elements. The id attribute becomes the DataType's Guid, which
        /// AnalyzeValue data-type-ref attributes later match against.
        /// </summary>
        public static void Deserialize(
            this IList<DataType> p_oListOfDatatypes,
            XElement p_oTarget)
        {
            var l_oDataTypeSubNode = p_oTarget.Element("DataTypes");
            var l_oDataTypeSubNodes = l_oDataTypeSubNode?.Elements("DataType");
            if (l_oDataTypeSubNodes == null)
                return;

            foreach (var l_oDataTypeNode in l_oDataTypeSubNodes)
            {
                // Every child is optional here. Missing ones arrive as null and are passed on to
                // the DataType constructor and initializer as they are.
                var l_strNameNode = l_oDataTypeNode?.Attribute("id")?.Value;
                var l_strName = l_oDataTypeNode?.Element("Name")?.Value;
                var l_strValueType = l_oDataTypeNode?.Element("ValueType")?.Value;
                var l_strDefinition = l_oDataTypeNode?.Element("Definition")?.Value;
                var l_strUnit = l_oDataTypeNode?.Element("Unit")?.Value;
                var l_strPrecision = l_oDataTypeNode?.Element("Precision")?.Value;

                // Both a missing ValueType and an unknown one yield Long. The second case comes
                // from the default branch of ToAnalyzeValueType.
                var l_oAnalyzeValueType = AnalyzeValueType.Long;
                if (l_strValueType != null)
                    l_strValueType.ToAnalyzeValueType(out l_oAnalyzeValueType);

                int? l_iPrecision = null;
                // Precision parsing matches the parameter reader: current UI culture, with null on
                // blank or unparsable text. A missing Precision element therefore reads as null,
                // not 3.
                if (!string.IsNullOrWhiteSpace(l_strPrecision))
                {
                    var l_bParsedOk = int.TryParse(l_strPrecision,
                        NumberStyles.Integer,
                        CultureInfo.CurrentUICulture.NumberFormat,
                        out var l_iResult);
                    if (l_bParsedOk)
                        l_iPrecision = l_iResult;
                }

                var l_oDataType =
                    new DataType(l_strName, l_strDefinition, l_oAnalyzeValueType, l_iPrecision)
                    {
                        Guid = l_strNameNode,
                        Unit = l_strUnit,
                    };

                p_oListOfDatatypes.Add(l_oDataType);
            }
        }

        /// <summary>
        /// Reads AnalyzeData/AnalyzeValue elements of one measurement into DataPoints. Each element
        /// is bound to a DataType already in the model through its data-type-ref attribute.
        /// </summary>
        public static void Deserialize(this ICollection<DataPoint> p_oListOfDataPoints,
            TrackitDataModel.TrackitDataModel p_oTrackitDataModel, XElement p_oTarget)
        {
            var l_oAnalyzeDataNode = p_oTarget.Element("AnalyzeData");
            var l_oAnalyzeValueSubNodes = l_oAnalyzeDataNode?.Elements("AnalyzeValue");
            if (l_oAnalyzeValueSubNodes == null)
                return;

            foreach (var l_oAnalyzeValueSubNode in l_oAnalyzeValueSubNodes)
            {
                var l_strDataTypeRef = l_oAnalyzeValueSubNode?.Attribute("data-type-ref")?.Value;
                // An unknown or missing data-type-ref leaves the DataType null, which the
                // DataPoint constructor rejects with an ArgumentNullException.
                var l_oDataType = p_oTrackitDataModel.DataTypes.FirstOrDefault(x => x.Guid == l_strDataTypeRef);
                // An AnalyzeValue without a Value child, or with blank text, is skipped before any
                // DataPoint is built. A null DataType therefore only matters for elements that do
                // carry a value.
                var l_oValue = l_oAnalyzeValueSubNode?.Element("Value");
                if (string.IsNullOrWhiteSpace(l_oValue?.Value))
                    continue;

                var l_oDataPoint = new DataPoint(l_oDataType, BaseTypes.ToDouble(l_oValue.Value));
                p_oListOfDataPoints.Add(l_oDataPoint);
                
                // Comments are gathered into a temporary list and then copied into the point's own
                // Comments collection. This lets the ICollection<Comment> reader fill them, with
                // the AnalyzeValue element serving as its container.
                var l_oListOfComments = new List<Comment>();
                Deserialize(l_oListOfComments, l_oAnalyzeValueSubNode);
                foreach (var l_oNextComment in l_oListOfComments)
                {
                    l_oDataPoint.Comments.Add(l_oNextComment);
                }
            }
        }

        /// <summary>
        /// Reads MeasData/MeasValues blocks into top-level DataSequences. Profile and PDD blocks
        /// may additionally carry Positions and ChamberNumbers, which become child sequences.
        /// </summary>
        public static void Deserialize(this ICollection<DataSequence> p_oListOfDataSequences,
            TrackitDataModel.TrackitDataModel p_oTrackitDataModel, XElement p_oTarget)
        {
            var l_oMeasDataNode = p_oTarget.Element("MeasData");
            if (l_oMeasDataNode == null)
                return;

            // NOTE: MULTIPLE MeasValues ARE POSSIBLE!
            foreach (var l_oMeasValuesNode in l_oMeasDataNode.Elements("MeasValues"))
            {
                // A block without a Values element adds nothing. Its Positions and ChamberNumbers
                // are also ignored, because children are attached only to a parent sequence.
                var l_oValuesNode = l_oMeasValuesNode.Element("Values");
                if (l_oValuesNode == null)
                    continue;

                var l_oPositionsNode = l_oMeasValuesNode.Element("Positions");
                var l_oChamberNumbersNode = l_oMeasValuesNode.Element("ChamberNumbers");

                // The name attribute is copied onto the main sequence and onto any child sequence
                // built from this block.
                var l_strName = l_oMeasValuesNode.Attribute("name")?.Value;
                var l_strValueType = l_oMeasValuesNode.Attribute("type")?.Value;

                // A missing or unknown type attribute maps to String. Its Values are
                // then kept as raw decoded bytes.
                ToMeasValueType(l_strValueType, out var l_oMeasValueType);

                var l_strUnit = l_oValuesNode.Attribute("unit")?.Value;
                DataSequence l_oNextDataSequence = null;

                // The cases split by how the base64 payload is stored. String, Boolean, Long and
                // UserDefined keep the decoded bytes, while Double, Profile and PDD pass them
                // through ConverterUtilities.ByteArrayToDouble.
                switch (l_oMeasValueType)
                {
                    case TrackitDataModel.MeasValueType.String:
                    case TrackitDataModel.MeasValueType.Boolean:
                    case TrackitDataModel.MeasValueType.Long:
                    case TrackitDataModel.MeasValueType.UserDefined:
                        // Blank Values text leaves l_oNextDataSequence null, so nothing is added
                        // for this block. Non-blank text that is not valid base64 throws
                        // FormatException.
                        if (!string.IsNullOrWhiteSpace(l_oValuesNode.Value))
                        {
                            l_oNextDataSequence = new DataSequence(
                                Convert.FromBase64String(l_oValuesNode.Value),
                                l_oMeasValueType,
                                SequenceSubType.Values)
                            {
                                Name = l_strName,
                                MeasurementType = l_oMeasValueType,
                                Unit = l_strUnit
                            };
                        }
  
                        break;

                    // Double blocks get no child sequences. Positions or ChamberNumbers elements
                    // beside their Values are ignored.
                    case TrackitDataModel.MeasValueType.Double:
                        if (!string.IsNullOrWhiteSpace(l_oValuesNode.Value))
                        {
                            l_oNextDataSequence = new DataSequence(ConverterUtilities.ByteArrayToDouble(
                                Convert.FromBase64String(l_oValuesNode.Value)),
                                l_oMeasValueType,
                                SequenceSubType.Values)
                            {
                                Name = l_strName,
                                MeasurementType = l_oMeasValueType,
                                Unit = l_strUnit
                            };
                        }

                        break;

                    // Profile and PDD share one branch. Values are read first, and the Positions
                    // and ChamberNumbers children are attached afterwards only if that produced a
                    // sequence.
                    case TrackitDataModel.MeasValueType.Profile:
                    case TrackitDataModel.MeasValueType.PDD:
                        if (!string.IsNullOrWhiteSpace(l_oValuesNode.Value))
                        {
                            l_oNextDataSequence = new DataSequence(ConverterUtilities.ByteArrayToDouble(
                                Convert.FromBase64String(l_oValuesNode.Value)),
                                l_oMeasValueType,
                                SequenceSubType.Values)
                            {
                                Name = l_strName,
                                MeasurementType = l_oMeasValueType,
                                Unit = l_strUnit
                            };
                        }

                        // Positions carry their own unit attribute, separate from the Values unit.
                        // An empty Positions element decodes to an empty byte array rather than
                        // throwing.
                        if (l_oPositionsNode != null && l_oNextDataSequence != null)
                        {
                            var l_strPositionUnit = l_oPositionsNode.Attribute("unit") ?.Value;

                            var l_oPositionDataSequence = new DataSequence(ConverterUtilities.ByteArrayToDouble(
                                    Convert.FromBase64String(l_oPositionsNode.Value)),
                                l_oMeasValueType,
                                SequenceSubType.Positions)
                            {
                                Name = l_strName,
                                MeasurementType = l_oMeasValueType,
                                Unit = l_strPositionUnit
                            };

                            l_oNextDataSequence.ChildSequences.Add(l_oPositionDataSequence);
                        }

                        // ChamberNumbers get no unit. They use the same value type as the parent
                        // and are tagged with SequenceSubType.ChamberNumbers, so the writer emits
                        // them under their own element name.
                        if (l_oChamberNumbersNode != null && l_oNextDataSequence != null)
                        {
                            var l_oChamberNumbersDataSequence = new DataSequence(ConverterUtilities.ByteArrayToDouble(
                                    Convert.FromBase64String(l_oChamberNumbersNode.Value)),
                                l_oMeasValueType,
                                SequenceSubType.ChamberNumbers)
                            {
                                Name = l_strName,
                                MeasurementType = l_oMeasValueType
                            };

                            l_oNextDataSequence.ChildSequences.Add(l_oChamberNumbersDataSequence);
                        }

                        break;

                    // XCC and MCC blocks are recognised, but no sequence is built for them, so
                    // they are dropped on read.
                    case TrackitDataModel.MeasValueType.XCC:
                    case TrackitDataModel.MeasValueType.MCC:
                        break;

                    // ToMeasValueType returns only the nine values handled above. This branch is
                    // reached only if some other MeasValueType value arrives here.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Only the parent sequence goes into the collection. Positions and ChamberNumbers
                // are reachable through its ChildSequences.
                if (l_oNextDataSequence != null)
                    p_oListOfDataSequences.Add(l_oNextDataSequence);
            }
        }

        /// <summary>
        /// Reads Measurements/Measurement elements. It builds each Measurement from its guid and
        /// AdminData/Date, links references by id, then reads comments, parameters, analyze values
        /// and sequences.
        /// </summary>
        public static void Deserialize(this IList<Measurement> p_oListOfMeasurements,
            TrackitDataModel.TrackitDataModel p_oTrackitDataModel, XElement p_oTarget)
        {
            var l_oMeasurementsNode = p_oTarget.Element("Measurements");
            if (l_oMeasurementsNode == null)
                return;

            var l_oMeasurementSubNodes = l_oMeasurementsNode.Elements("Measurement");

            foreach (var l_oMeasurementSubNode in l_oMeasurementSubNodes)
            {
                // A measurement needs an AdminData element, a non-blank Date and a non-blank guid
                // attribute. If any is missing, it is silently skipped.
                var l_strGuid = l_oMeasurementSubNode?.Attribute("guid")?.Value;
                var l_oAdminData = l_oMeasurementSubNode?.Element("AdminData");
                if (l_oAdminData == null)
                    continue;

                var l_strDate = l_oAdminData.Element("Date")?.Value;
                if (string.IsNullOrWhiteSpace(l_strDate) || string.IsNullOrWhiteSpace(l_strGuid))
                    continue;

                // Convert.ToDateTime parses with the current culture. The writer produces ISO 8601
                // text through ConverterUtilities, and unparsable text throws FormatException.
                var l_oMeasurement = new Measurement(Convert.ToDateTime(l_strDate))
                {
                    Guid = l_strGuid
                };

                var l_strRadiationUnitRef = l_oMeasurementSubNode.Attribute("radiation-unit-ref")?.Value;
                if (!string.IsNullOrWhiteSpace(l_strRadiationUnitRef))
                {
                    // The reference text is converted inside the lambda, so it is parsed once per
                    // candidate unit. Non-numeric text throws only when TreatmentUnits has at
                    // least one entry, and an id with no match leaves TreatmentUnit null.
                    var l_oRadiationUnit = p_oTrackitDataModel.TreatmentUnits.FirstOrDefault(x => x.Id == Convert.ToInt64(l_strRadiationUnitRef));
                    l_oMeasurement.TreatmentUnit = l_oRadiationUnit;
                }

                var l_strMeasuringDevRef = l_oMeasurementSubNode.Attribute("measuring-device-ref")?.Value;
                if (!string.IsNullOrWhiteSpace(l_strMeasuringDevRef))
                {
                    // Device and software lookups use ?. on the model list. A null list therefore
                    // yields a null reference instead of an exception.
                    var l_oMeasuringEquipment =
                        p_oTrackitDataModel.MeasuringEquipment?.FirstOrDefault(x => x.Id == Convert.ToInt64(l_strMeasuringDevRef));
                    l_oMeasurement.MeasuringEquipment = l_oMeasuringEquipment;
                }

                var l_strMeasuringSoftwareRef = l_oMeasurementSubNode.Attribute("measuring-software-ref")?.Value;
                if (!string.IsNullOrWhiteSpace(l_strMeasuringSoftwareRef))
                {
                    var l_oMeasuringSoftware =
                        p_oTrackitDataModel.MeasuringSoftware?.FirstOrDefault(x => x.Id == Convert.ToInt64(l_strMeasuringSoftwareRef));
                    l_oMeasurement.MeasuringSoftware = l_oMeasuringSoftware;
                }

                // Comments and parameters come from AdminData, but analyze values and measurement
                // data come from the Measurement element itself. This mirrors the layout that
                // Serialize writes.
                Deserialize(l_oMeasurement.Comments, l_oAdminData);
                Deserialize(l_oMeasurement.Parameters, l_oAdminData);
                Deserialize(l_oMeasurement.DataPoints, p_oTrackitDataModel, l_oMeasurementSubNode);
                Deserialize(l_oMeasurement.DataSequences, p_oTrackitDataModel, l_oMeasurementSubNode);

                p_oListOfMeasurements.Add(l_oMeasurement);
            }
        }

        /// <summary>
        /// Writes every treatment unit as RadiationUnit with an id attribute and a Name child.
        /// Unlike the device and software writers, an empty list still adds an empty RadiationUnits
        /// element.
        /// </summary>
        public static void Serialize(
            this IList<TreatmentUnit> p_oListOfTreatmentUnits,
            XElement p_oTarget)
        {
            var l_oRadiationUnitsNode = new XElement("RadiationUnits");
            foreach (var l_oTreatmentUnit in p_oListOfTreatmentUnits)
            {
                var l_oRadiationUnitNode = new XElement("RadiationUnit");
                l_oRadiationUnitNode.SetAttributeValue("id", l_oTreatmentUnit.Id);
                var l_oNameNode = new XElement("Name", new XText(l_oTreatmentUnit.Name));
                l_oRadiationUnitNode.Add(l_oNameNode);
                l_oRadiationUnitsNode.Add(l_oRadiationUnitNode);
            }
            p_oTarget.Add(l_oRadiationUnitsNode);
        }

        public static void Serialize(
            this IList<MeasuringEquipment> p_oListOfMeasuringEquipment,
            XElement p_oTarget)
        {
            var l_oMeasuringDevicesNode = new XElement("MeasuringDevices");
            foreach (var l_oMeasuringEquipment in p_oListOfMeasuringEquipment)
            {
                var l_oMeasuringDeviceNode = new XElement("MeasuringDevice");
                l_oMeasuringDeviceNode.SetAttributeValue("id", l_oMeasuringEquipment.Id);
                var l_oNameNode = new XElement("Name", new XText(l_oMeasuringEquipment.Name));
                l_oMeasuringDeviceNode.Add(l_oNameNode);
                l_oMeasuringDevicesNode.Add(l_oMeasuringDeviceNode);
            }

            // The MeasuringDevices element is added only when at least one device was written. An
            // empty list leaves the target unchanged.
            if (l_oMeasuringDevicesNode.HasElements)
                p_oTarget.Add(l_oMeasuringDevicesNode);
        }

        /// <summary>
        /// Mirrors the device writer for software entries: the id goes into an attribute and the
        /// name into a child element, and no section is written for an empty list.
        /// </summary>
        public static void Serialize(
           this IList<MeasuringSoftware> p_oListOfMeasuringSoftware,
           XElement p_oTarget)
        {
            var l_oMeasuringSoftwaresNode = new XElement("MeasuringSoftwares");
            foreach (var l_oMeasuringSoftware in p_oListOfMeasuringSoftware)
            {
                var l_oMeasuringSoftwareNode = new XElement("MeasuringSoftware");
                l_oMeasuringSoftwareNode.SetAttributeValue("id", l_oMeasuringSoftware.Id);
                var l_oNameNode = new XElement("Name", new XText(l_oMeasuringSoftware.Name));
                l_oMeasuringSoftwareNode.Add(l_oNameNode);
                l_oMeasuringSoftwaresNode.Add(l_oMeasuringSoftwareNode);
            }

            if (l_oMeasuringSoftwaresNode.HasElements)
                p_oTarget.Add(l_oMeasuringSoftwaresNode);
        }

        /// <summary>
        /// Writes a Comments list in the form the comment reader's Comments branch expects:
        /// Comment/Text, plus an optional Attachments/Attachment with FileName and base64 Data.
        /// </summary>
        public static void Serialize(this ICollection<Comment> p_oListOfComments, XElement p_oTarget)
        {
            // An empty collection returns early, so no Comments element appears at all.
            if (p_oListOfComments.Count == 0)
                return;

            var l_oCommentsNode = new XElement("Comments");
            foreach (var l_oComment in p_oListOfComments)
            {
                // A comment is left out only when its trimmed text is blank and its attachment
                // collection exists and is empty. A blank comment with attachments is still
                // written, with an empty Text element.
                if (string.IsNullOrWhiteSpace(l_oComment.Text.Trim()) && l_oComment.Attachments?.Count == 0)
                    continue;

                var l_oCommentNode = new XElement("Comment", new XElement("Text",
                    new XText(l_oComment.Text.Trim())));

                l_oCommentsNode.Add(l_oCommentNode);

                // When there are no attachments, or the collection is null, no Attachments element
                // is added.
                if (!(l_oComment.Attachments?.Count > 0))
                    continue;

                var l_oAttachmentsNode = new XElement("Attachments");

                foreach (var l_oAttachment in l_oComment.Attachments)
                {
                    var l_oAttachmentNode = new XElement("Attachment");
                    // FileName and Data are each written only when present. The reader needs both,
                    // so an attachment written with one of them is skipped when read back.
                    if (!string.IsNullOrWhiteSpace(l_oAttachment.FileName))
                    {
                        var l_oFileNameNode = new XElement("FileName", new XText(l_oAttachment.FileName.Trim()));
                        l_oAttachmentNode.Add(l_oFileNameNode);
                    }

                    if (l_oAttachment.Data != null)
                    {
                        var l_oData = new XElement("Data", new XText(Convert.ToBase64String(l_oAttachment.Data)));
                            l_oAttachmentNode.Add(l_oData);
                    }

                    // Attachments with neither FileName nor Data are left out, and an Attachments
                    // element with no kept entries is not attached.
                    if (l_oAttachmentNode.HasElements)
                        l_oAttachmentsNode.Add(l_oAttachmentNode);
                }

                if (l_oAttachmentsNode.HasElements)
                    l_oCommentNode.Add(l_oAttachmentsNode);
            }

            // If every comment was filtered out, nothing is written.
            if (l_oCommentsNode.HasElements)
                p_oTarget.Add(l_oCommentsNode);
        }

        /// <summary>
        /// Writes each parameter with its value as text and its type data as attributes. The
        /// Parameters element is added even when the list is empty.
        /// </summary>
        public static void Serialize(this ICollection<Parameter> p_oListOfParameters, XElement p_oTarget)
        {
            var l_oParametersNode = new XElement("Parameters");
            foreach (var l_oParameter in p_oListOfParameters)
            {
                var l_oParameterNode = new XElement("Parameter", new XText(l_oParameter.Value));
                l_oParameterNode.SetAttributeValue("name", l_oParameter.ParameterType.Name);
                // The value type is written by its enum name, e.g. "Double", which
                // ToParameterValueType maps back on read.
                l_oParameterNode.SetAttributeValue("valuetype", l_oParameter.ParameterType.ValueType.ToString());

                // The unit is omitted when blank, and precision is omitted when null or -1. A
                // precision of 10 is written as precision="10".
                l_oParameterNode.SetAttributeIfNotNull("unit", l_oParameter.ParameterType.Unit);
                l_oParameterNode.SetAttributeIfNotNull("precision", l_oParameter.ParameterType.Precision, -1);

                l_oParametersNode.Add(l_oParameterNode);
            }

            p_oTarget.Add(l_oParametersNode);
        }

        /// <summary>
        /// Writes each DataType with an id attribute holding its Guid, plus Name and ValueType
        /// children. Definition, Precision and Unit are added only when they carry information.
        /// </summary>
        public static void Serialize(this IList<DataType> p_oListOfDatatypes, XElement p_oTarget)
        {
            var l_oDataTypesNode = new XElement("DataTypes");
            foreach (var l_oDataType in p_oListOfDatatypes)
            {
                var l_oDataTypeNode = new XElement("DataType");
                l_oDataTypeNode.SetAttributeValue("id", l_oDataType.Guid);

                var l_oNameNode = new XElement("Name");
                var l_oValueTypeNode = new XElement("ValueType");
                var l_oDefinitionNode = new XElement("Definition");
                var l_oUnitNode = new XElement("Unit");
                var l_oPrecicionNode = new XElement("Precision");

                l_oNameNode.Value = l_oDataType.Name;
                // The ValueType enum name, e.g. "Double", is what ToAnalyzeValueType parses back.
                // A value outside Boolean, Double and Long reads back as Long.
                l_oValueTypeNode.Value = l_oDataType.ValueType.ToString();

                l_oDataTypeNode.Add(l_oNameNode);
                l_oDataTypeNode.Add(l_oValueTypeNode);

                if (!string.IsNullOrWhiteSpace(l_oDataType.Definition))
                {
                    l_oDefinitionNode.Value = l_oDataType.Definition;
                    l_oDataTypeNode.Add(l_oDefinitionNode);
                }

                // A precision of 3 is left out, as is a null one. Any other value, e.g. 5, is
                // written as <Precision>5</Precision>.
                if (l_oDataType.Precision.HasValue && l_oDataType.Precision.Value != 3)
                {
                    l_oPrecicionNode.Value = l_oDataType.Precision.ToString();
                    l_oDataTypeNode.Add(l_oPrecicionNode);
                }

                if (!string.IsNullOrWhiteSpace(l_oDataType.Unit))
                {
                    l_oUnitNode.Value = l_oDataType.Unit;
                    l_oDataTypeNode.Add(l_oUnitNode);
                }

                l_oDataTypesNode.Add(l_oDataTypeNode);
            }

            p_oTarget.Add(l_oDataTypesNode);
        }

        /// <summary>
        /// Writes each Measurement with its guid and reference-id attributes, an AdminData block,
        /// an AnalyzeData block and, if any sequence was written, a MeasData block.
        /// </summary>
        public static void Serialize(this IList<Measurement> p_oListOfMeasurements, XElement p_oTarget)
        {
            var l_oMeasurementsNode = new XElement("Measurements");
            foreach (var l_oMeasurement in p_oListOfMeasurements)
            {
                var l_oMeasurementNode = new XElement("Measurement");
                l_oMeasurementNode.SetAttributeValue("guid", l_oMeasurement.Guid);
                // Reference attributes appear only when the linked object exists. The reader
                // treats a missing attribute as no link.
                l_oMeasurementNode.SetAttributeIfNotNull("radiation-unit-ref", l_oMeasurement.TreatmentUnit?.Id);
                l_oMeasurementNode.SetAttributeIfNotNull("measuring-device-ref", l_oMeasurement.MeasuringEquipment?.Id);
                l_oMeasurementNode.SetAttributeIfNotNull("measuring-software-ref", l_oMeasurement.MeasuringSoftware?.Id);

                var l_oAdminDataNode = new XElement("AdminData");
                // A null local date leaves out the Date element. The reader then skips the whole
                // measurement, because it requires a Date.
                if (l_oMeasurement.DateLocal.HasValue)
                    l_oAdminDataNode.Add(new XElement("Date",
                        ConverterUtilities.GetDateTimeAsISO8601String(l_oMeasurement.DateLocal.Value)));


                l_oMeasurement.Comments.Serialize(l_oAdminDataNode);

                // Parameters are written only when the collection is non-null and non-empty, so no
                // empty Parameters element appears under AdminData.
                if ((l_oMeasurement.Parameters?.Any() == true))
                    l_oMeasurement.Parameters.Serialize(l_oAdminDataNode);

                l_oMeasurementNode.Add(l_oAdminDataNode);

                var l_oAnalyzeDataNode = new XElement("AnalyzeData");
                foreach (var l_oDataPoint in l_oMeasurement.DataPoints)
                {
                    var l_oAnalyzeValueNode = new XElement("AnalyzeValue");
                    // The DataType's Guid is used as the reference, matching the DataType id
                    // attribute that the DataPoint reader looks up.
                    l_oAnalyzeValueNode.SetAttributeValue("data-type-ref", l_oDataPoint.DataType.Guid);
                    l_oAnalyzeValueNode.Add(new XElement("Value", l_oDataPoint.Value));
                    // Point comments go directly under AnalyzeValue, where the DataPoint reader
                    // passes that element to the comment reader.
                    l_oDataPoint.Comments.Serialize(l_oAnalyzeValueNode);
                    l_oAnalyzeDataNode.Add(l_oAnalyzeValueNode);
                }

                l_oMeasurementNode.Add(l_oAnalyzeDataNode);

                var l_oMeasDataNode = new XElement("MeasData");
                // Only top-level sequences start a MeasValues block. Child sequences are written
                // inside their parent's block, so they are not emitted twice.
                foreach (var l_oDataSequence in l_oMeasurement.DataSequences.Where(s => s.ParentSequence == null))
                {
                    var l_oMeasValuesNode = new XElement("MeasValues");
                    l_oMeasValuesNode.SetAttributeValue("name", l_oDataSequence.Name);
                    // The type attribute takes the enum's name, which ToMeasValueType turns back
                    // into the same value.
                    l_oMeasValuesNode.SetAttributeValue("type", l_oDataSequence.MeasurementType);

                    // The parent normally writes Values, and each child adds Positions or
                    // ChamberNumbers as siblings within the same MeasValues element, according to
                    // its SequencePartType.
                    l_oDataSequence.Serialize(l_oMeasValuesNode);

                    foreach (var l_oChildSequence in l_oDataSequence.ChildSequences)
                    {
                        l_oChildSequence.Serialize(l_oMeasValuesNode);
                    }
                    
                    l_oMeasDataNode.Add(l_oMeasValuesNode);
                }

                // MeasData is added only when it holds at least one block, while AnalyzeData is
                // always added, even if it is empty.
                if (l_oMeasDataNode.HasElements)
                    l_oMeasurementNode.Add(l_oMeasDataNode);

                l_oMeasurementsNode.Add(l_oMeasurementNode);
            }

            p_oTarget.Add(l_oMeasurementsNode);
        }

        /// <summary>
        /// Writes one sequence's byte payload as base64 under the element name chosen by its
        /// SequencePartType. Only Values and Positions get a unit attribute.
        /// </summary>
        public static void Serialize(this DataSequence p_oDataSequence, XElement p_oTarget)
        {
            var l_oSequenceType = p_oDataSequence.SequencePartType;
            switch (l_oSequenceType)
            {
                case SequenceSubType.Values:
                    var l_oValuesNode =
                        new XElement("Values", Convert.ToBase64String(p_oDataSequence.Values));
                    // SetAttributeValue with a null value adds no attribute, so a sequence without
                    // a unit produces a bare Values element.
                    l_oValuesNode.SetAttributeValue("unit", p_oDataSequence.Unit);
                    p_oTarget.Add(l_oValuesNode);
                    break;

                case SequenceSubType.Positions:
                    var l_oPositionsNode =
                        new XElement("Positions", Convert.ToBase64String(p_oDataSequence.Values));
                    l_oPositionsNode.SetAttributeValue("unit", p_oDataSequence.Unit);
                    p_oTarget.Add(l_oPositionsNode);
                    break;

                case SequenceSubType.ChamberNumbers:
                    var l_oChamberNumbersNode =
                        new XElement("ChamberNumbers", Convert.ToBase64String(p_oDataSequence.Values));
                    p_oTarget.Add(l_oChamberNumbersNode);
                    break;

                // Sequences of type None produce no element.
                case SequenceSubType.None:
                    // Nothing to do
                    break;

                // Values outside the four known part types are logged as a warning and not
                // written.
                default:
                    msro_oLogger.Warn($@"Unrecognized sequence part type: {p_oDataSequence.SequencePartType}");
                    break;
            }
        }

        /// <summary>
        /// Writes Limits/Limit elements. Each holds reference attributes, LimitLower, LimitUpper
        /// and BaseLine children, and the limit's parameters; an empty list writes nothing.
        /// </summary>
        public static void Serialize(this IList<Limit> p_oListOfLimits, XElement p_oTarget)
        {
            if (p_oListOfLimits.Count == 0)
                return;

            var l_oLimitsNode = new XElement("Limits");
            foreach (var l_oLimit in p_oListOfLimits)
            {
                var l_oLimitNode = new XElement("Limit");

                l_oLimitNode.SetAttributeValue("data-type-ref", l_oLimit.DataType.Guid);
                // A null reference passes null to SetAttributeValue, which leaves the attribute
                // out. Only the data-type-ref attribute requires its object to be present.
                l_oLimitNode.SetAttributeValue("measuring-software-ref", l_oLimit.MeasuringSoftware?.Id);
                l_oLimitNode.SetAttributeValue("radiation-unit-ref", l_oLimit.TreatmentUnit?.Id);
                l_oLimitNode.SetAttributeValue("measuring-device-ref", l_oLimit.MeasuringEquipment?.Id);

                // All three bound elements are always added. Each stays empty when its value is
                // null and otherwise holds the BaseTypes.ToStoreString text.
                var l_oLowerLimitNode = new XElement("LimitLower");
                if (l_oLimit.LowerLimit.HasValue)
                    l_oLowerLimitNode.Value = BaseTypes.ToStoreString(l_oLimit.LowerLimit.Value);

                var l_oUpperLimitNode = new XElement("LimitUpper");
                if (l_oLimit.UpperLimit.HasValue)
                    l_oUpperLimitNode.Value = BaseTypes.ToStoreString(l_oLimit.UpperLimit.Value);

                var l_oBaseLineNode = new XElement("BaseLine");
                if (l_oLimit.BaseLine.HasValue)
                    l_oBaseLineNode.Value = BaseTypes.ToStoreString(l_oLimit.BaseLine.Value);

                l_oLimitNode.Add(l_oLowerLimitNode);
                l_oLimitNode.Add(l_oUpperLimitNode);
                l_oLimitNode.Add(l_oBaseLineNode);

                // The limit's parameters go inside its Limit element, and an empty Parameters
                // element appears even when there are none.
                l_oLimit.Parameters.Serialize(l_oLimitNode);

                l_oLimitsNode.Add(l_oLimitNode);
            }

            p_oTarget.Add(l_oLimitsNode);
        }

        #region == 'PRIVATE' SECTION ==

        /// <summary>
        /// Writes a long as an attribute only when it has a value. Calls with null, e.g. a missing
        /// TreatmentUnit Id, leave the element unchanged.
        /// </summary>
        public static void SetAttributeIfNotNull(this XElement p_oXElement,
            string p_strAttribute, long? p_iValue)
        {
            if (p_iValue.HasValue)
                p_oXElement.SetAttributeValue(p_strAttribute, p_iValue.ToString());
        }

        /// <summary>
        /// Writes an int attribute unless it is null or equal to p_iExclude. With p_iExclude -1, a
        /// value of -1 is dropped and 0 is written.
        /// </summary>
        public static void SetAttributeIfNotNull(this XElement p_oXElement,
            string p_strAttribute, int? p_iValue, int p_iExclude)
        {
            if (p_iValue.HasValue && p_iValue != p_iExclude)
                p_oXElement.SetAttributeValue(p_strAttribute, p_iValue.ToString());
        }

        /// <summary>
        /// Writes a string attribute only when it is non-blank, so "" and "  " are both left out.
        /// </summary>
        public static void SetAttributeIfNotNull(this XElement p_oXElement,
            string p_strAttribute, string p_strValue)
        {
            if (!string.IsNullOrWhiteSpace(p_strValue))
                p_oXElement.SetAttributeValue(p_strAttribute, p_strValue);
        }

        /// <summary>
        /// Maps a valuetype attribute text to ParameterValueType. Matching is an exact,
        /// case-sensitive comparison, so "double" falls through to String.
        /// </summary>
        public static void ToParameterValueType(this string p_strValueType, out ParameterValueType p_oValueType)
        {
            switch (p_strValueType)
            {
                case "Area":
                    p_oValueType = ParameterValueType.Area;
                    break;
                case "Boolean":
                    p_oValueType = ParameterValueType.Boolean;
                    break;
                case "Double":
                    p_oValueType = ParameterValueType.Double;
                    break;
                case "Long":
                    p_oValueType = ParameterValueType.Long;
                    break;
                case "Modality":
                    p_oValueType = ParameterValueType.Modality;
                    break;
                case "String":
                    p_oValueType = ParameterValueType.String;
                    break;
                // Unknown text, as well as null, becomes String. The out parameter is therefore
                // always assigned.
                default:
                    p_oValueType = ParameterValueType.String;
                    break;
            }
        }

        /// <summary>
        /// Maps a DataType ValueType text to AnalyzeValueType by exact, case-sensitive comparison.
        /// Only Boolean, Double and Long are recognised.
        /// </summary>
        public static void ToAnalyzeValueType(this string p_strValueType, out AnalyzeValueType p_oValueType)
        {
            switch (p_strValueType)
            {
                case "Boolean":
                    p_oValueType = AnalyzeValueType.Boolean;
                    break;
                case "Double":
                    p_oValueType = AnalyzeValueType.Double;
                    break;
                case "Long":
                    p_oValueType = AnalyzeValueType.Long;
                    break;
                // Anything else, e.g. "Double " with a trailing space, becomes Long.
                default:
                    p_oValueType = AnalyzeValueType.Long;
                    break;
            }
        }

        /// <summary>
        /// Unknown or null text becomes String.
        /// </summary>
        public static void ToMeasValueType(this string p_strValueType, out MeasValueType p_oValueType)
        {
            // Matching is case-sensitive, so "profile" does not match "Profile" and ends as
            // String. The DataSequence reader then keeps its Values as raw bytes and adds no
            // Positions child.
            switch (p_strValueType)
            {
                case "Boolean":
                    p_oValueType = MeasValueType.Boolean;
                    break;
                case "Double":
                    p_oValueType = MeasValueType.Double;
                    break;
                case "Long":
                    p_oValueType = MeasValueType.Long;
                    break;
                case "MCC":
                    p_oValueType = MeasValueType.MCC;
                    break;
                case "PDD":
                    p_oValueType = MeasValueType.PDD;
                    break;
                case "Profile":
                    p_oValueType = MeasValueType.Profile;
                    break;
                case "String":
                    p_oValueType = MeasValueType.String;
                    break;
                case "UserDefined":
                    p_oValueType = MeasValueType.UserDefined;
                    break;
                case "XCC":
                    p_oValueType = MeasValueType.XCC;
                    break;
                default:
                    p_oValueType = MeasValueType.String;
                    break;
            }
        }

        /// <summary>
        /// Returns the Name of a DisplayAttribute on the enum member with the given value. It
        /// returns null when the member or the attribute is missing.
        /// </summary>
        public static string GetDisplayName(this Enum p_eEnumValue)
        {
            if (p_eEnumValue == null)
                return null;

            // The lookup goes by the enum's ToString text. A combined flags value such as "A, B",
            // or an undefined numeric value such as "7", matches no member and so returns null.
            var l_oMember = p_eEnumValue.GetType().GetMember(p_eEnumValue.ToString()).FirstOrDefault();
            if (l_oMember == null)
                return null;

            var l_oAttributes = l_oMember.GetCustomAttribute<DisplayAttribute>();
            return l_oAttributes?.Name;
        }

        /// <summary>
        /// Shared logger for all methods here. In a static field initializer, the current method
        /// belongs to this class, so the logger is named after it.
        /// </summary>
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
