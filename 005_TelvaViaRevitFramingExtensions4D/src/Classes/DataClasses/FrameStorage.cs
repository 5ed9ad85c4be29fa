using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// Keeps frames on their host: one text parameter per layer, named ParameterPrefix plus the
    /// layer index, holds the frame as XML. Framing members name their host in HostParameter.
    /// </summary>
    public static class FrameStorage
    {
        public const string ParameterPrefix = "TelvaVia Frame ";
        public const string HostParameter = "TelvaVia Host Of Frame";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(TotalFrame));

        public static void Save(Element host, int layer, TotalFrame frame)
        {
            Parameter p = host.LookupParameter(ParameterPrefix + layer);
            if (p == null || p.IsReadOnly)
                throw new InvalidOperationException("The host has no frame data parameter for layer " + layer + ".");
            frame.LayerInfo.MainLayer = layer;
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, frame);
                p.Set(writer.ToString());
            }
        }

        /// <summary>The frames stored on the host, in layer order; empty when it holds none.</summary>
        public static List<TotalFrame> Load(Element host)
        {
            return host.GetOrderedParameters()
                .Where(p => p.Definition.Name.StartsWith(ParameterPrefix) && !string.IsNullOrWhiteSpace(p.AsString()))
                .Select(p => (TotalFrame)Serializer.Deserialize(new StringReader(p.AsString())))
                .OrderBy(f => f.LayerInfo.MainLayer)
                .ToList();
        }
    }
}
