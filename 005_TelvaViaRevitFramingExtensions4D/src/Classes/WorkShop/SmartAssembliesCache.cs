/*
 * Reads the dimensioning configurations from the configuration folder and keeps them in a static
 * list. The list is read again only after Clear or when the folder path changes.
 */
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The dimensioning configurations of the configuration folder, read once until they are saved again.</summary>
    public static class SmartAssembliesCache
    {
        private static List<SmartAssembliesSettingsVM> _all;
        /// <summary>
        /// The folder the cached list was read from; a different path forces a reread.
        /// </summary>
        private static string _readFrom;

        /// <summary>Every dimensioning configuration, in name order; a file that can't be read is left out.</summary>
        public static List<SmartAssembliesSettingsVM> GetAllDimensioningConfigsFull(Document document)
        {
            string path = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            if (_all == null || _readFrom != path)
            {
                _readFrom = path;
                _all = Directory.Exists(path)
                    ? Directory.GetFiles(path, "*.xml").Select(Read).Where(c => c != null).OrderBy(c => c.ConfigurationName).ToList()
                    : new List<SmartAssembliesSettingsVM>();
            }
            // A new list each call, so adding or removing entries does not touch the cache; the
            // configuration objects are shared.
            return _all.ToList();
        }

        public static void Clear()
        {
            // Only the list is reset; the next GetAllDimensioningConfigsFull reads the folder
            // again.
            _all = null;
        }

        internal static SmartAssembliesSettingsVM Read(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            // XmlSerializer reports malformed or mismatched XML as InvalidOperationException, so
            // only that is turned into null; file access errors still propagate.
            try
            {
                using (var reader = new StreamReader(file))
                {
                    return (SmartAssembliesSettingsVM)new XmlSerializer(typeof(SmartAssembliesSettingsVM)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
