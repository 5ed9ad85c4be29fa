/*
 * Carries the settings that decide how a marking configuration UI is built. The first class holds
 * on/off switches for its nodes and tabs, plus a per-category map. The second holds WPF Visibility
 * values for the controls inside one category's tab. Neither class has logic, only defaults.
 */
using TelvaVia.CommonControls;
using System.Collections.Generic;
using System.Windows;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    public class MarkingConfigUISettings
    {
        /// <summary>
        /// A new instance builds the common settings tab, details, filters and plates, studs, CLT
        /// panel and module marking by default. Frame naming, part filters, material and both
        /// member type tabs stay off until set.
        /// </summary>
        public bool AddCommonSettingsTab { get; set; } = true;

        public bool AddDetailsNode { get; set; } = true;
        public bool AddFrameNamingNode { get; set; } = false;
        public bool AddFiltersNode { get; set; } = true;
        public bool AddPartFiltersTab { get; set; } = false;
        public bool AddPlatesMarkingNode { get; set; } = true;
        public bool AddStudsMarkingNode { get; set; } = true;
        public bool AddCltPanelsMarkingNode { get; set; } = true;
        public bool AddModuleMarkingNode { get; set; } = true;
        public bool AddMaterialTab { get; set; } = false;
        public bool AddMemberTypeNameTab { get; set; } = false;
        public bool AddMemberTypeIdNameTab { get; set; } = false;

        /// <summary>
        /// Starts empty. Reading a category that has no entry through the indexer throws
        /// KeyNotFoundException, and assigning through the indexer replaces an existing entry.
        /// </summary>
        public Dictionary<MarkingUiCategory, MarkingTabUISettings> TabsUiSettings = new Dictionary<MarkingUiCategory, MarkingTabUISettings>();

    }

    public class MarkingTabUISettings
    {

        /// <summary>
        /// Properties without an initializer take the enum default, which for WPF Visibility is
        /// Visible, so these controls show unless set.
        /// </summary>
        public Visibility EnablePrintElementPositionMarkingVisible { get; set; }
        public Visibility PrintElementPositionMarkingVisible { get; set; }
        public Visibility MarkingTextSettingsVisible { get; set; }
        public Visibility MarkingTextSizeVisible { get; set; }
        public Visibility MarkingTextPositionVisible { get; set; }
        public Visibility PositionElementMarkingTextSettingsVisible { get; set; }
        public Visibility PositionElementMarkingTextSizeVisible { get; set; }
        public Visibility PrintElementPositionSideLayoutMarkingVisible { get; set; }
        public Visibility PrintElementPositionGroupVisible { get; set; }
        public Visibility PrintElementPositionVisible { get; set; }
        public Visibility IncludeRotatedPrintElementPositionVisible { get; set; }
        public Visibility IncludeWithCutEndsPrintElementPositionVisible { get; set; }

        public Visibility MarkingTextYesNoBtlVisible { get; set; }
        public Visibility MarkingTextVerticalBtlVisible { get; set; }
        public Visibility MarkingTextHorizontalBtlVisible { get; set; }

        public Visibility ElementMarkingHeightOfTextVisible { get; set; }
        public Visibility PositionElementMarkingHeightOfTextVisible { get; set; }

        /// <summary>
        /// Only the properties initialized to Collapsed start hidden.
        /// ElementMarkingTextCrossMeasOffsetVisible has no initializer, so it stays Visible.
        /// </summary>
        public Visibility PrintDetailPositionLinesVisible { get; set; } = Visibility.Collapsed;

        public Visibility MoveOverlappingPositionMarksVisible { get; set; } = Visibility.Collapsed;

        public Visibility ProjectLeftElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Collapsed;
        public Visibility ProjectRightElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Collapsed;
        public Visibility ElementMarkingTextCrossMeasOffsetVisible { get; set; }
        public Visibility ElementAnnotationTabVisible { get; set; } = Visibility.Collapsed;
    }

}
