using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The turn of a section view in its own plane, about its view direction.</summary>
    public class ViewSectionRotater
    {
        public Transform GeSectionViewRotateTransform(ViewSection view, ViewSectionRotation rotation)
        {
            double angle = rotation == ViewSectionRotation.Clockwise ? -Math.PI / 2
                : rotation == ViewSectionRotation.CounterClockwise ? Math.PI / 2
                : rotation == ViewSectionRotation.UpsideDown ? Math.PI : 0;
            return Transform.CreateRotation(XYZ.BasisZ, angle);
        }
    }
}
