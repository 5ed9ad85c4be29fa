using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// An entry of a priority list that can be switched on or off.
    /// </summary>
    public partial class PriorityItemOnOff<T> : INotifyPropertyChanged
    {
        private T _item;
        private bool _isSelected;

        public PriorityItemOnOff() { }

        public PriorityItemOnOff(T item, bool isSelected)
        {
            _item = item;
            _isSelected = isSelected;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public T Item { get => _item; set { _item = value; OnPropertyChanged(); } }
        public bool IsSelected { get => _isSelected; set { _isSelected = value; OnPropertyChanged(); } }
    }

    /// <summary>The kinds of things the dimensioning can give priority to.</summary>
    public enum DimensionableItemType
    {
        Unknown,
        HostedMasses,
        HostedElements,
        HostedSteelElements,
        Openings,
        CutHole,
        ClosedLoopHoles,
        TotalDimenison,
        CutOpeningByDepth,
        CutOpeningNonStandart,
        Rebar,
        Assembly,
        CUTS,
        CastInPlaceConcrete,
        Chamfers,
        ClosedLoopHole,
        CopesHeight,
        CutsHeight,
        EdgesAndFaces,
        Families,
        GravityPoint,
        GravityPointSize,
        GridSize,
        HoldesAndCuts,
        HostedConstructionSteelElements_Concrete,
        HostedConstructionSteelElements_Steel,
        HostedMass,
        HostedMassesHeightConcrete,
        HostedMassesHeightSteel,
        HostedMassesHeightSteelAndConcrete,
        HostedOpeningsAndHolesPosition,
        HostedOpeningsAndHolesSize,
        HostedSolid,
        Notches,
        NotchesHeight,
        Opening,
        OpeningAndHoles,
        Rebor,
        SmartDimensions,
        SteelGrids,
        TotalHostedElementsHeight,
        TotalWidth,
        VolumeMeasurement
    }
}
