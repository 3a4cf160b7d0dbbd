/*
 * Holds one task list read from a PQATaskList element: its name and modality (Particle), null when
 * missing. Its directory and measurement files start empty and are filled by RadiationUnit after
 * folder matching.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.PQASoftToTrackIt {
  public class TaskList {
    public TaskList (XElement p_oTaskList) {
      MeasurementFiles = new List<FileInfo>();
      Read(p_oTaskList);
    }
    public string Modality { get; set; }
    public string TaskListName { get; set; }
    public string TaskListDirectory { get; set; }
    public List<FileInfo> MeasurementFiles { get; }

    private void Read (XContainer p_oTaskList) {
      TaskListName = p_oTaskList.Element("Name")?.Value;
      Modality = p_oTaskList.Element("Particle")?.Value;
    }
  }
}
