// Stand-in for the Revit API (Autodesk.Revit.UI.UIControlledApplication).
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        public UIControlledApplication(Autodesk.Revit.ApplicationServices.Application application) { ControlledApplication = application; }
        public Autodesk.Revit.ApplicationServices.Application ControlledApplication { get; }
    }
}
