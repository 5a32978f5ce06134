/*
 * Works as a command-line front end over the threat model. Run picks a command by its first
 * argument and the argument count. Each command loads the plugin or the analytics it needs, and
 * model files are read and written with XmlSerializer over ThreatModel. Load links Guid references
 * after reading, so the commands can follow a threat's call, role and countermeasures. Main turns
 * any exception into a message on the error stream and exit code 1, and Usage is the text thrown
 * for a bad command line.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using BranoRex.Torpedo2.TMAnalytics;
using BranoRex.Torpedo2.TMObjectModel;
using BranoRex.Torpedo2.TMObjectModel.Interfaces;
using Object = BranoRex.Torpedo2.TMObjectModel.Object;

namespace BranoRex.Torpedo2.Example
{
    /// <summary>
    /// Does the host program's part: loads the plugins through the plugin loader, runs them on
    /// model files, and writes the analytics' pages.
    /// </summary>
    public static class Program
    {
        private const string Usage =
            "usage: Example import <plugin.dll> <input file> <model file>\n" +
            "       Example export <plugin.dll> <model file> [<output file>]\n" +
            "       Example risk <plugin.dll> <model file> <threat name>\n" +
            "       Example report <dacm|cacm|som|profile|priority> <model file> [<component or object name>]";

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                return Run(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        private static int Run(string[] args)
        {
            // With no arguments the command is empty and matches nothing, so the call falls
            // through to the usage error.
            string command = args.Length > 0 ? args[0] : "";
            if (command == "import" && args.Length == 4)
                return Import(args[1], args[2], args[3]);
            // The output file is optional here, and Export decides whether the plugin needs one.
            if (command == "export" && (args.Length == 3 || args.Length == 4))
                return Export(args[1], args[2], args.Length == 4 ? args[3] : null);
            if (command == "risk" && args.Length == 4)
                return Risk(args[1], args[2], args[3]);
            if (command == "report" && (args.Length == 3 || args.Length == 4))
                return Report(args[1], args[2], args.Length == 4 ? args[3] : null);
            throw new ArgumentException(Usage);
        }

        private static int Import(string dll, string inputFile, string modelFile)
        {
            // The as cast turns a loaded plugin that isn't an IThreatModelImport into null, which
            // is reported the same way as no plugin at all.
            IThreatModelImport plugin = new PluginLoader.PluginLoader().LoadImportExportPlugin(dll) as IThreatModelImport;
            if (plugin == null)
                throw new ArgumentException("no import plugin in " + dll);
            ThreatModel tm;
            using (FileStream input = File.OpenRead(inputFile))
                tm = plugin.Import(input);
            // The plugin signals a failed import with null. Save isn't reached then, so the model
            // file is not created or touched.
            if (tm == null)
                throw new InvalidDataException("the plugin could not import " + inputFile);
            Save(tm, modelFile);
            Console.WriteLine("imported " + inputFile + " into " + modelFile);
            return 0;
        }

        private static int Export(string dll, string modelFile, string outputFile)
        {
            IThreatModelExport plugin = new PluginLoader.PluginLoader().LoadImportExportPlugin(dll) as IThreatModelExport;
            if (plugin == null)
                throw new ArgumentException("no export plugin in " + dll);
            ThreatModel tm = Load(modelFile);
            bool ok;
            // ShowFileUI decides whether the plugin gets a stream. When it is true an output file
            // is required and is created, and otherwise the plugin is given null.
            if (plugin.ShowFileUI)
            {
                if (outputFile == null)
                    throw new ArgumentException("this plugin writes a file: give an output file\n" + Usage);
                using (FileStream output = File.Create(outputFile))
                    ok = plugin.Export(output, tm);
            }
            else
                ok = plugin.Export(null, tm);
            Console.WriteLine(ok ? "export succeeded" : "export failed");
            return ok ? 0 : 1;
        }

        private static int Risk(string dll, string modelFile, string threatName)
        {
            BranoRex.Torpedo2.TMObjectModel.Interfaces.ICalculateRisk plugin = new PluginLoader.PluginLoader().LoadRiskPlugin(dll);
            if (plugin == null)
                throw new ArgumentException("no risk plugin in " + dll);
            ThreatModel tm = Load(modelFile);
            Threat threat = null;
            // The groups are searched in the order confidentiality, integrity, availability. The
            // threat == null test keeps the first match, so with duplicate names the earliest
            // threat in that order is rated.
            foreach (TMObjectCollection group in new TMObjectCollection[] { tm.Threats.ConfidentialityThreats, tm.Threats.IntegrityThreats, tm.Threats.AvailabilityThreats })
            {
                foreach (Threat t in group.Collection)
                {
                    if (threat == null && t.Name == threatName)
                        threat = t;
                }
            }
            if (threat == null)
                throw new ArgumentException("no threat named " + threatName);
            // A missing or empty parameter table is passed to the plugin as null rather than as an
            // empty table.
            XMLHashTable riskParams = threat.RiskParams != null && threat.RiskParams.Dictionary.Count > 0 ? threat.RiskParams : null;
            RiskReturn risk = plugin.CalculateRisk(tm, threat, riskParams);
            // A null result leaves the model file unchanged and still exits with 0.
            if (risk == null)
            {
                Console.WriteLine("no rating chosen; " + modelFile + " is unchanged");
                return 0;
            }
            // Only Impact, Probability and RiskParams are taken from the result, so Risk and
            // RiskRating keep their saved values.
            threat.Impact = risk.Impact;
            threat.Probability = risk.Probability;
            threat.RiskParams = risk.RiskRatingParams;
            // The model is saved before printing, so the printed values are the ones now in the
            // file.
            Save(tm, modelFile);
            Console.WriteLine("Impact: " + threat.Impact + ", Probability: " + threat.Probability);
            foreach (string key in threat.RiskParams.Dictionary.Keys)
                Console.WriteLine(key + ": " + threat.RiskParams.Dictionary[key]);
            return 0;
        }

        private static int Report(string kind, string modelFile, string name)
        {
            AnalyticGenerator generator = new AnalyticGenerator();
            string page;
            // Each kind loads the model itself. The profile kind also needs a name, and without
            // one it falls to the usage error.
            if (kind == "dacm")
                page = generator.GenerateDataACM(Load(modelFile));
            else if (kind == "cacm")
                page = generator.GenerateComponentACM(Load(modelFile));
            else if (kind == "som")
                page = generator.GenerateSOM(Load(modelFile));
            else if (kind == "priority")
                page = generator.GenerateMitigationPriorityList(Load(modelFile));
            else if (kind == "profile" && name != null)
            {
                ThreatModel tm = Load(modelFile);
                // FindComponentOrObject throws when nothing matches, so a profile is never
                // generated for null.
                page = generator.GenerateComponentProfile(tm, FindComponentOrObject(tm, name));
            }
            else
                throw new ArgumentException(Usage);
            Console.Out.Write(page);
            return 0;
        }

        private static TMBaseObject FindComponentOrObject(ThreatModel tm, string name)
        {
            // Components are taken in order, and each is checked before its own objects, so the
            // first match in that walk is returned.
            foreach (Component c in tm.ApplicationDecompositionGroup.ComponentsGroup.Collection)
            {
                if (c.Name == name)
                    return c;
                foreach (Object o in c.Objects)
                {
                    if (o.Name == name)
                        return o;
                }
            }
            throw new ArgumentException("no component or object named " + name);
        }

        /// <summary>
        /// Reads a model file with the serializer that wrote it, then links its references.
        /// </summary>
        private static ThreatModel Load(string modelFile)
        {
            ThreatModel tm;
            using (FileStream input = File.OpenRead(modelFile))
                tm = (ThreatModel)new XmlSerializer(typeof(ThreatModel)).Deserialize(input);
            // A Threat's Call and Role are XmlIgnore and saved only as Guids, so they stay null
            // after deserializing until the references are linked.
            tm.resolveGuids();
            return tm;
        }

        private static void Save(ThreatModel tm, string modelFile)
        {
            // File.Create replaces an existing model file, so saving overwrites the model in
            // place.
            using (FileStream output = File.Create(modelFile))
                new XmlSerializer(typeof(ThreatModel)).Serialize(output, tm);
        }
    }
}
