/*
 * Builds a radiation unit from either a room folder or a single measurement file inside it. A file
 * path is taken to sit at room\tasklist\datefolder\file. The room folder's RoomTasks.xtsk supplies
 * the unit's name, linac name and one TaskList per PQATaskList element. Subfolders of the room are
 * then matched to those task lists by name to set each TaskListDirectory and collect measurement
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using log4net;
using MIMENIX.Tools.ExportToDatabase.Converter.PQASoftToTrackIt.Properties;

namespace MIMENIX.Tools.ExportToDatabase.Converter.PQASoftToTrackIt {
  class RadiationUnit {
    public string Name { get; set; }
    public string Directory { get; set; }
    public string RadiationUnitName { get; set; }
    public IList<TaskList> ListOfTaskLists { get; set; }

    protected static readonly ILog msro_oLogger =
      LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public RadiationUnit(string l_strInput) {
      ListOfTaskLists = new List<TaskList>();
      XDocument oDoc;
      string strRoomTasksPath, strDirectories = string.Empty;
      var isMeasFolder = false;
      if (File.Exists(l_strInput)) {
        var oFileInfo = new FileInfo(l_strInput);
        // For Room\TL1\Day1\a.pmea, this gives Room, and strDirectories gives Room\TL1, the task
        // list folder that holds the file.
        strRoomTasksPath = oFileInfo.Directory?.Parent?.Parent?.FullName;
        strDirectories = oFileInfo.Directory?.Parent?.FullName;
        if (string.IsNullOrWhiteSpace(strRoomTasksPath)) {
          msro_oLogger.Error(Resource.LOGERROR_MissingRoomFile);
          throw new ArgumentException(Resource.LOGERROR_MissingRoomFile);
        }
        isMeasFolder = true;
      } else {
        // Any input that is not an existing file is treated as the room folder; its validity is
        // only checked through the RoomTasks.xtsk test below.
        strRoomTasksPath = l_strInput;
      }

      var oDirInfo = new DirectoryInfo(strRoomTasksPath);
      if (!File.Exists(Path.Combine(strRoomTasksPath, "RoomTasks.xtsk"))) {
        msro_oLogger.Error(Resource.LOGERROR_MissingRoomFile);
        throw new ArgumentException(Resource.LOGERROR_MissingRoomFile);
      }

      oDoc = XDocument.Load(Path.Combine(strRoomTasksPath, "RoomTasks.xtsk"));
      var oNameElement = oDoc.Root?.Element("Name");
      var oLinacName = oDoc.Root?.Element("LinacName");
      Name = oNameElement?.Value;
      RadiationUnitName = oLinacName?.Value;
      Directory = strRoomTasksPath;
      var taskListElements = oDoc.Root?.Element("TaskLists")?.Elements("PQATaskList");
      // Without a TaskLists element, Name, RadiationUnitName and Directory are still set, but the
      // list stays empty and no folders are scanned.
      if (taskListElements == null) {
        return;
      }
      foreach (var oTaskList in taskListElements) {
        var oTaskListElement = new TaskList(oTaskList);
        ListOfTaskLists.Add(oTaskListElement);
      }

      foreach (var oTaskListDirectory in oDirInfo.EnumerateDirectories()) {
        // The match ignores case, and folders that name no task list are skipped.
        var oList = ListOfTaskLists.FirstOrDefault(x => x.TaskListName.ToLower() == oTaskListDirectory.Name.ToLower());
        if (oList == null) {
          continue;
        }
        oList.TaskListDirectory = oTaskListDirectory.FullName;
        if (isMeasFolder) {
          // In single-file mode only the task list whose folder holds the input file receives it.
          if (strDirectories.ToLower() == oList.TaskListDirectory.ToLower()) {
            oList.MeasurementFiles.Add(new FileInfo(l_strInput));
          }
        } else {
          // Only .pmea files one level down, in the date folders, are collected, not files lying
          // directly in the task list folder.
          foreach (var oDateDirectory in oTaskListDirectory.EnumerateDirectories()) {
            oList.MeasurementFiles.AddRange(oDateDirectory.GetFiles("*.pmea"));
          }
        }
      }
    }
  }
}
