using System;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class AssemblyTransformUtils
    {
        /// <summary>
        /// Sets the assembly's frame from the main element's facing (AssemblyUtils.SetAssemblyTransform);
        /// a sloped framing member faces the same way as its horizontal projection. Nothing is set
        /// unless isProceedStatement. True when the frame changed.
        /// </summary>
        public static bool SetAssemblyTransformSmartAssemblies(AssemblyInstance assembly, XYZ orientation, Element mainElement,
            Func<Element, bool> isSlopedFraming, bool isFlippedFrontView, bool isProceedStatement, bool updateByDc, bool isMaket)
        {
            if (!isProceedStatement || orientation == null)
                return false;
            if (isSlopedFraming != null && isSlopedFraming(mainElement))
                orientation = new XYZ(orientation.X, orientation.Y, 0);
            return assembly.SetAssemblyTransform(orientation, mainElement, isFlippedFrontView);
        }
    }
}
