/*
 * Pairs a vertical and a horizontal sheet size and labels both for display. Each SheetDimensions
 * can report its width and length swapped while flipped. It can also check whether a piece fits in
 * either orientation, so flipping changes what the properties read but not the fit result.
 */
using System.Security.Permissions;
using System.Xml.Serialization; 
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using TelvaVia.Utilities;
 
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions
{
    public class SheatingDimensions
    {

        SheetDimensions vertical = new SheetDimensions();
        SheetDimensions horizontal = new SheetDimensions();

        public SheatingDimensions()
        {

        }

        public SheetDimensions Vertical
        {
            get => vertical;
            set => vertical = value;
        }


        public SheetDimensions Horizontal
        {
            get => horizontal;
            set => horizontal = value;
        }


        /// <summary>
        /// Part configurations get the shorter captions. The DisplayImage keys become the suffix of
        /// the hovered tab image name, and the empty secondary key keeps the unsuffixed 3D image.
        /// </summary>
        public void InitDisplayAttributes( bool isPart)
        {
            Horizontal.DisplayName = Localization.GetString("globalCaptionHorizontalSheating");
            if (isPart) Horizontal.DisplayName = Localization.GetString("globalCaptionHorizontal");
            Horizontal.DisplayImage = "2";
            Horizontal.DisplayImageSecondary = "";
            Vertical.DisplayName = Localization.GetString("globalCaptionVerticalSheating");
            if (isPart) Vertical.DisplayName = Localization.GetString("globalCaptionVertical");
            Vertical.DisplayImage = "1";
            Vertical.DisplayImageSecondary = "";
        }
    }


    public class SheetDimensions : UiGroupCaption
    {
        double width;

        /// <summary>
        /// While flipped, the getter returns the stored length, but the setter always writes the
        /// raw width field. Setting Width during a flip therefore changes what Length reads.
        /// </summary>
        public double Width
        {
            get
            {
                if (dimensionsFliped) return length;
                return width;
            }
            set => width = value;
        }

        [XmlIgnore] public double Height { get; set; }

        double length;

        public double Length
        {
            get
            {
                if(dimensionsFliped) return width;
                return length;
            }
            set => length = value;
        }

        /// <summary>
        /// Private, so XML serialization skips it and a deserialized instance starts unflipped.
        /// </summary>
        bool dimensionsFliped;

        internal void Flip(bool flip)
        {
            dimensionsFliped = flip;
        }

        /// <summary>
        /// Example: with Length 2500 and Width 1250, a 1200 by 2400 piece fails the first test
        /// because 2400 exceeds 1250. It passes the second test (1200 within 1250, 2400 within
        /// 2500), so the result is true.
        /// </summary>
        internal bool AllowsDimensions(double d1, double d2)
        {
            if (DoubleUtilities.IsLessOrEqual(d1, Length) && DoubleUtilities.IsLessOrEqual(d2, Width)) return true;
            
            if (DoubleUtilities.IsLessOrEqual(d1, Width) && DoubleUtilities.IsLessOrEqual(d2, Length)) return true;

            return false;
        }
    }
}
