/*
 * Writes four typed settings (a string, an integer, a double and a bool) into the application
 * section for a path under the program's base directory. A second, separately initialized
 * configuration object then reads them back and prints them. Next the program writes a small
 * directory-structure definition into the bundle data path for that same path. Finally it
 * initializes a network manager, shows its configuration dialog and prints the result along with
 * the manager's text form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MIMENIX.ApplicationData;

namespace ApplicationDataSettings
{
    /// <summary>
    /// Writes and reads back typed settings of an application "Tools\Viewer", then opens the
    /// network configuration dialog. An optional argument closes the dialog after that many seconds.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string strAppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIMENIX", "Tools", "Viewer");

            ELLETRAConfiguration oConfig = new MIMENIXApplicationData();
            oConfig.Initialize(strAppPath, eConfigurationSection.SECTION_APPLICATION);
            oConfig.SetString("Display/Title", "Viewer");
            oConfig.SetInt32("Display/Width", 800);
            oConfig.SetDouble("Measurement/Factor", 1.25);
            oConfig.SetBool("Measurement/AutoSave", true);

            // The values are read through a second object initialized with the same path and
            // section, not through the writer.
            ELLETRAConfiguration oRead = new MIMENIXApplicationData();
            oRead.Initialize(strAppPath, eConfigurationSection.SECTION_APPLICATION);
            Console.WriteLine("Configuration file: " + oRead.ConfigurationDocument);
            Console.WriteLine("Display/Title = " + oRead.GetString("Display/Title", ""));
            Console.WriteLine("Display/Width = " + oRead.GetInt32("Display/Width", 0));
            Console.WriteLine("Measurement/Factor = " + oRead.GetDouble("Measurement/Factor", 0));
            Console.WriteLine("Measurement/AutoSave = " + oRead.GetBool("Measurement/AutoSave", false));

            // The directory structure description the dialog checks on Ok (shipped with a bundle).
            string strDefinition = Path.Combine(new MIMENIXApplicationData().GetBundleDataPath(strAppPath), "Administration", "NetworkAccessDefinition.xml");
            // CreateDirectory does nothing when the folder exists, and WriteAllText replaces any
            // earlier definition on each run.
            Directory.CreateDirectory(Path.GetDirectoryName(strDefinition));
            File.WriteAllText(strDefinition, "<MIMENIX><Version>1.0.0.0</Version><Content><SettingsDirectoryStructure><Folder><Name>Settings</Name>" +
                                             "<FileExtension>xml</FileExtension></Folder></SettingsDirectoryStructure></Content></MIMENIX>");

            ELLETRANetworkManager oNetwork = new MIMENIXNetworkManager();
            oNetwork.Initialize(strAppPath);
            if (args.Length > 0)
            {
                // The argument counts seconds, so for example "5" gives a 5000 ms interval.
                // int.Parse throws on text that is not a whole number.
                Timer oClose = new Timer { Interval = int.Parse(args[0]) * 1000 };
                // Stopping the timer first means it fires once, and then only the first form in
                // Application.OpenForms is closed.
                oClose.Tick += delegate { oClose.Stop(); foreach (Form oForm in Application.OpenForms) { oForm.Close(); break; } };
                oClose.Start();
            }
            // The timer is started before this call so that its Tick can arrive while the dialog
            // is open.
            Console.WriteLine("Network configuration: " + oNetwork.ShowNetworkConfiguration());
            Console.WriteLine(oNetwork.ToString());
            return 0;
        }
    }
}
