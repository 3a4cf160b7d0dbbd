/*
 * Derives a slice direction for matrix A and for matrix B from the plane-direction commands in the
 * Manipulations command sequence. Read scans every Command whose name attribute matches the
 * plane-direction command and reads its TargetMatrix and PlaneDirection items. It then writes the
 * lowercased direction into one or both properties. Commands are applied in document order, so the
 * last command naming a matrix decides its direction.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using log4net;

    internal class Manipulations
    {
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both directions start as null and stay null when the output has no Manipulations element
        /// or no matching command.
        /// </summary>
        public Manipulations()
        {
            this.SliceDirectionA = null;
            this.SliceDirectionB = null;
        }

        public string SliceDirectionA { get; private set; }

        public string SliceDirectionB { get; private set; }

        public void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading manipulations...");

            // Without a Manipulations element Read returns here, before the completion message is
            // logged.
            if (p_oVeriSoftOutputContent.Element("Manipulations") == null)
            {
                msro_oLogger.Debug("No manipulations found.");
                return;
            }

            XElement manipulations = p_oVeriSoftOutputContent.Element("Manipulations");
            // The ?. before Elements short-circuits the whole chain, so a missing CommandSequence
            // gives null rather than an empty sequence. The sequence is lazy and is enumerated
            // once by the loop.
            IEnumerable<XElement> planeDirectionCommands = manipulations?.Element("CommandSequence")
                                    ?.Elements("Command")
                                    .Where(x => x.Attribute("name")?.Value == "MIMENIX.VeriSoft.Command.cCmdParameterPlaneDirection");

            if (planeDirectionCommands != null)
            {
                foreach (XElement planeDirectionCommand in planeDirectionCommands)
                {
                    // Missing Data gives null, and FirstOrDefault takes the first TargetMatrix
                    // item when there are several.
                    string targetMatrix = planeDirectionCommand.Element("Data")?.Elements("Item")
                                                                               .Where(x => x.Attribute("name")?.Value == "TargetMatrix")
                                                                               .Select(a => a.Value).FirstOrDefault();

                    string planeDirection = planeDirectionCommand.Element("Data")?.Elements("Item")
                                                                                .Where(x => x.Attribute("name")?.Value == "PlaneDirection")
                                                                                .Select(a => a.Value).FirstOrDefault();

                    if (!string.IsNullOrWhiteSpace(targetMatrix))
                    {
                        // Example: a command with TargetMatrix "A" and "Axial", followed by one
                        // with "AB" and "Sagittal", leaves both properties as "sagittal". Matching
                        // is case-sensitive, so "ab" falls to the default branch and changes
                        // nothing. A null PlaneDirection sets the chosen properties back to null.
                        switch (targetMatrix)
                        {
                            case "AB":
                                this.SliceDirectionA = planeDirection?.ToLower();
                                this.SliceDirectionB = planeDirection?.ToLower();
                                break;
                            case "A":
                                this.SliceDirectionA = planeDirection?.ToLower();
                                break;
                            case "B":
                                this.SliceDirectionB = planeDirection?.ToLower();
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            msro_oLogger.Debug("Reading manipulations completed sucessfully.");
        }

        public override int GetHashCode()
        {
            // Starts from 269 and, for each non-null direction, multiplies by 47 and adds its
            // hash; with both null the result is 269.
            int result = 269;
            if (this.SliceDirectionA != null)
            {
                result = (result * 47) + this.SliceDirectionA.GetHashCode();
            }

            if (this.SliceDirectionB != null)
            {
                result = (result * 47) + this.SliceDirectionB.GetHashCode();
            }

            return result;
        }
    }
}
