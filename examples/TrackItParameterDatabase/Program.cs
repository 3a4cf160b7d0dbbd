/*
 * Opens the database file through ContextFactory, lists the template parameters, and adds "Chamber
 * type" only if no parameter by that name exists yet. It saves, then disposes the context. Only
 * after that does a separate IDatabaseInterface open the same file to read the parameter, the
 * parameter count and the units back. The read-back therefore depends on SaveChanges having run
 * inside the using block.
 */
using System;
using System.IO;
using System.Linq;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

// Creates the TrackIt parameter database in the folder given on the command line (or opens the one
// there), lists its template parameters, adds one parameter and reads it back.
internal static class Program
{
    private static int Main(string[] args)
    {
        // Exactly one argument is accepted. Anything else prints the usage text to standard error
        // and exits with code 1.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: mono TrackItParameterDatabase.exe <folder>");
            return 1;
        }

        // A relative folder is resolved against the current directory, and the file name inside it
        // is fixed.
        string file = Path.Combine(Path.GetFullPath(args[0]), "TrackItParameters.sqlite");
        using (var context = ContextFactory.Create<TrackItParametersContext>(file))
        {
            Console.WriteLine($"Database {file}");
            foreach (var parameter in context.TrackItParametersResolved().Where(p => p.IsTemplate).OrderBy(p => p.Name).ToList())
            {
                // The null-conditional leaves the unit column blank for a parameter that has no
                // unit.
                Console.WriteLine($"  {parameter.Name,-22} {parameter.ValueType,-9} {parameter.TrackItUnit?.UnitSymbol,-3} {string.Join(", ", parameter.TrackItPossibleValues.Select(v => v.Value))}");
            }

            // Because of this name check, a second run adds nothing and reads back the parameter
            // stored by the earlier run.
            if (!context.TrackItParameters.Any(p => p.Name == "Chamber type"))
            {
                var added = new TrackItParameter("Chamber type") { ValueType = ParameterValueType.Enum, Comment = "added by the example" };
                added.TrackItPossibleValues.Add(new TrackItPossibleValue("Farmer"));
                added.TrackItPossibleValues.Add(new TrackItPossibleValue("Semiflex"));
                added.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.BeamAdjust, added, true, false, true));
                context.TrackItParameters.Add(added);
                context.SaveChanges();
            }
        }

        IDatabaseInterface database = DatabaseInterfaceFactory.CreateTrackItParametersInterface(file);
        // Single throws if no parameter, or more than one parameter, has this name.
        TrackItParameter readBack = database.GetTrackItParameters().Single(p => p.Name == "Chamber type");
        Console.WriteLine($"Read back: {readBack.Name} (id {readBack.Id}, {readBack.ValueType}, {readBack.Comment}): " +
            $"{string.Join(", ", readBack.TrackItPossibleValues.Select(v => v.Value))}; shown in " +
            string.Join(", ", readBack.TrackItApplicationSettings.Where(s => s.IsShow).Select(s => (TrackItApplication)s.ApplicationId)));
        Console.WriteLine($"{database.GetTrackItParameterCount()} parameters, units: " +
            string.Join(" ", database.GetTrackItUnits(u => true).Select(u => u.UnitSymbol)));
        return 0;
    }
}
