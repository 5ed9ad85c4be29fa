using System;
using System.Resources;

namespace Tallenex.Gui
{
    /// <summary>
    /// Unit system
    /// </summary>
    [Serializable]
    enum MyUnitSystem
    {
        /// <summary>
        /// Undefined is -1 so that it stays apart from the valid systems, which start at zero and
        /// can be used directly as indexes.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// The numeric values are fixed explicitly because the enum is serializable; renumbering
        /// would change how stored values read back.
        /// </summary>
        Metric = 0,      // Millimeters
        Imperial = 1     // Feet
    }

    /// <summary>
    /// Unit type
    /// </summary>
    [Serializable]
    enum MyUnitType
    {
        /// <summary>
        /// Only Length is pinned to zero; the others follow in declaration order, so inserting a
        /// member shifts every later stored value.
        /// </summary>
        Length = 0,    // Length (mm, ft)
        /// <summary>
        /// Slope angle is kept apart from Angle because the two have different ranges, 0..45° here
        /// against 0..90° below.
        /// </summary>
        SlopeAngle,    // Slope angle 0..45°
        NumberInt,     // Number integer
        Angle,         // Angle: 0..90°
    }
}

namespace Tallenex.Gui.Forms
{
    /// <summary>
    /// GUI Control interface
    /// </summary>
    internal interface GuiControlInterface
    {
        /// <summary>
        /// Check form`s controls
        /// </summary>
        /// <param name="showError">put inavlid data into error provider</param>
        /// <param name="ignoreSoftLimits">ignore soft limits</param>
        /// <param name="ignoreReadOnly">process also inconditionally Protected controls</param>
        bool GuiCheck(bool showError = false, bool ignoreSoftLimits = false, bool ignoreReadOnly = false);

        /// <summary>
        /// Refresh control values from configuration data.
        /// </summary>
        void GuiRefresh();
    }

    /// <summary>
    /// GUI Form interface
    /// </summary>
    internal interface GuiFormInterface
    {
        /// <summary>
        /// Form-level counterparts of GuiCheck and GuiRefresh, with the same flag defaults, so a
        /// form can be checked or refreshed as a whole.
        /// </summary>
        bool GuiCheckAll(bool showError = false, bool ignoreSoftLimits = false, bool ignoreReadOnly = false);
        void GuiRefreshAll();
    }
}

namespace Tallenex.Mui.Forms
{
    /// <summary>
    /// MUI Control interface
    /// </summary>
    internal interface MuiControlInterface
    {
        /// <summary>
        /// MuiName is used as stored by MuiRefresh, while SetMuiText builds the resource name
        /// instead.
        /// </summary>
        string MuiName { get; set; }    // Resource name
        string MuiVariant { get; set; }    // Resource variant (null - use as is)
        string MuiFormat { get; set; }    // Format to modify MUI criterium for user message
        string MuiArg0 { get; set; }    // Any parameter which is specific for the Control type: "units" - for Units, "choices" - for Choices
        string MuiArg1 { get; set; }    // Any parameter which is specific for the Control type: "Cell_DataType.numUpDn" - for NumericUpDown
        string MuiArg2 { get; set; }

        /// <summary>
        /// Translate control based on stored resource name.
        /// </summary>
        void MuiRefresh();

        /// <summary>
        /// Translate control based on constructed resource name.
        /// </summary>
        void SetMuiText();
    }

    /// <summary>
    /// MUI Form interface
    /// </summary>
    internal interface MuiFormInterface
    {
        string MuiName { get; set; }    // Resource name
        string MuiVariant { get; set; }    // Resource variant (null - use as is)
        /// <summary>
        /// Only the form carries a message resource; controls have no such property and name just
        /// their own resource.
        /// </summary>
        string MuiResource { get; set; }   // Resource of the user messages. Can be redefined from this default.

        string MuiFormat { get; set; }    // Format to modify MUI criterium for user message
        string MuiArg0 { get; set; }    // Any parameter which is specific for the Control type: "units" - for Units, "choices" - for Choices
        string MuiArg1 { get; set; }    // Any parameter which is specific for the Control type: "Cell_DataType.numUpDn" - for NumericUpDown
        string MuiArg2 { get; set; }

        /// <summary>
        /// Translate form based on stored resource name.
        /// </summary>
        void MuiRefresh();

        /// <summary>
        /// Translate form based on constructed resource name.
        /// </summary>
        void SetMuiText();

        /// <summary>
        /// Translate form and its controls based on stored resource names.
        /// </summary>
        void MuiRefreshAll();
    }
}
