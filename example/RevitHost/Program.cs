/*
 * Runs one external command outside Revit. It checks the arguments, finds the command's class in
 * the TelvaVia.addin beside this executable, and loads the model with its stored selection. It
 * then queues the --select, --pick and --point answers, calls Execute, and prints the Result, the
 * message and the elements added, changed or deleted. The exit code is 0 for Succeeded, 1 for any
 * other result, 2 for bad arguments or an unknown command, and 3 when the class isn't in the built
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    /// <summary>
    /// Plays Revit's part for one command: reads TelvaVia.addin, opens the model file into the Revit
    /// stand-in, sets the selection and the pick answers, runs the command's Execute as Revit would and
    /// prints the Result, the message and what changed in the model.
    /// usage: RevitHost model.xml Command [--select 1,2] [--pick 5] [--pick 5,6] [--point x,y,z] ...
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new[] { "--select", "--pick", "--point" };
            // After the model and the command, arguments come in option/value pairs. "m.xml Cmd
            // --pick 5" has 4 arguments and passes; "m.xml Cmd --pick" has 3 and is rejected, as
            // is any word at an option position that isn't one of the three options.
            if (args.Length < 2 || args.Length % 2 == 1 || args.Skip(2).Where((a, i) => i % 2 == 0).Any(a => !options.Contains(a)))
            {
                Console.WriteLine("usage: RevitHost model.xml Command [--select ids] [--pick ids] [--point x,y,z] ...");
                return 2;
            }
            var here = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var manifest = XDocument.Load(Path.Combine(here, "TelvaVia.addin"));
            // A name matches exactly or as the last dotted part, so "Cmd" finds "A.B.Cmd"; the
            // first matching AddIn wins.
            var entry = manifest.Root.Elements("AddIn").FirstOrDefault(a =>
                (string)a.Element("FullClassName") == args[1] || ((string)a.Element("FullClassName")).EndsWith("." + args[1]));
            if (entry == null)
            {
                Console.WriteLine("No command " + args[1] + " in TelvaVia.addin.");
                return 2;
            }
            var className = (string)entry.Element("FullClassName");
            var assembly = Assembly.LoadFrom(Path.Combine(here, (string)entry.Element("Assembly")));
            var type = assembly.GetType(className);
            if (type == null)
            {
                Console.WriteLine(className + " is not in the build yet; not run.");
                return 3;
            }

            var doc = ModelReader.Load(args[0], out var selection);
            var uiDoc = new UIDocument(doc);
            // The model's stored selection is set first; any --select options are applied after
            // it, in command-line order.
            uiDoc.Selection.SetElementIds(selection);
            for (int i = 2; i + 1 < args.Length; i += 2)
            {
                // Pick and point answers go into one queue, in the order given on the command
                // line.
                if (args[i] == "--select") uiDoc.Selection.SetElementIds(ModelReader.Ids(args[i + 1]));
                else if (args[i] == "--pick") uiDoc.Selection.PickAnswers.Enqueue(ModelReader.Ids(args[i + 1]));
                else if (args[i] == "--point") uiDoc.Selection.PickAnswers.Enqueue(ModelReader.Point(args[i + 1]));
            }
            var app = new Autodesk.Revit.ApplicationServices.Application();
            // Attached before the command runs, so a command reaching the application through the
            // document finds it.
            doc.Application = app;
            var data = new ExternalCommandData(new UIApplication(app) { ActiveUIDocument = uiDoc });

            var result = Run(type, data, out var message);
            Console.WriteLine("Command: " + className);
            Console.WriteLine("Result: " + result);
            Console.WriteLine("Message: " + message);
            Report(doc);
            return result == Result.Succeeded ? 0 : 1;
        }

        /// <summary>Runs a command's Execute as Revit does; an exception out of it ends Failed with its text.</summary>
        public static Result Run(Type type, ExternalCommandData data, out string message)
        {
            message = "";
            var elements = new ElementSet();
            try
            {
                var command = (IExternalCommand)Activator.CreateInstance(type);
                // Activator needs a public parameterless constructor; a missing constructor, or a
                // type that isn't an IExternalCommand, ends below as Failed.
                return command.Execute(data, ref message, elements);
            }
            catch (Exception ex)
            {
                // Activator wraps a constructor's exception in TargetInvocationException, so the
                // inner exception's type and text are shown, for example
                // "InvalidOperationException: text". An exception from Execute that carries an
                // inner exception is reported by that inner one too.
                message = (ex.InnerException ?? ex).GetType().Name + ": " + (ex.InnerException ?? ex).Message;
                return Result.Failed;
            }
        }

        private static void Report(Document doc)
        {
            // Added and changed ids are looked up to describe the element; deleted ids print as
            // the bare id.
            foreach (var id in doc.Added) Console.WriteLine("added:   " + Describe(doc.GetElement(new ElementId(id))));
            foreach (var id in doc.Modified) Console.WriteLine("changed: " + Describe(doc.GetElement(new ElementId(id))));
            foreach (var id in doc.Deleted) Console.WriteLine("deleted: " + id);
            if (!doc.IsModified) Console.WriteLine("model unchanged");
        }

        /// <summary>
        /// Adds a location only for a point ("at x,y,z") or a bound curve ("from a to b"); an
        /// unbound curve has no end points to print.
        /// </summary>
        private static string Describe(Element e) => $"{e.Id} {e.GetType().Name} {e.Category?.Name} \"{e.Name}\"" +
            (e.Location is LocationPoint p ? " at " + Point(p.Point) : e.Location is LocationCurve c && c.Curve.IsBound ? " from " + Point(c.Curve.GetEndPoint(0)) + " to " + Point(c.Curve.GetEndPoint(1)) : "");

        /// <summary>
        /// Prints up to three decimals in the invariant culture, so (1.23456, 2, 0) prints as
        /// 1.235,2,0.
        /// </summary>
        private static string Point(XYZ p) => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###},{1:0.###},{2:0.###}", p.X, p.Y, p.Z);
    }
}
