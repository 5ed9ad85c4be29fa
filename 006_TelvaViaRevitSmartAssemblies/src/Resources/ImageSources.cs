/*
 * Each property builds a new BitmapImage on every read from a pack URI into this assembly's
 * Resources folder; nothing is cached.
 */
using System;
using System.Windows.Media.Imaging;

namespace TelvaVia.Revit.SmartAssemblies.Resources
{
    /// <summary>The 16x16 icons of the Smart Assemblies windows and message boxes, from the assembly's resources.</summary>
    public static class ImageSources
    {
        public static BitmapImage CreateAssembly16x16 => Get("CreateAssembly_16x16.png");
        public static BitmapImage UpdateAssembly16x16 => Get("UpdateAssembly_16x16.png");
        public static BitmapImage ChangeConfiguration16x16 => Get("ChangeConfiguration_16x16.png");
        public static BitmapImage EditConfiguration16x16 => Get("EditConfiguration_16x16.png");

        private static BitmapImage Get(string fileName)
        {
            // The URI names the TelvaVia.Revit.SmartAssemblies assembly, so each png must be built
            // into it as a Resource under Resources/ with exactly this file name.
            return new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/" + fileName, UriKind.RelativeOrAbsolute));
        }
    }
}
