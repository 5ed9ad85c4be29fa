using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>Which side of a dimension line the note describing it goes to.</summary>
    public interface ITextNotePossitionStrategy
    {
        PositionType GetPosition(Dimension dimension);
    }

    /// <summary>
    /// The note goes on the side reached by turning the dimension's direction counterclockwise in
    /// the view: above a dimension running to the right, left of one running up.
    /// </summary>
    public class CounterclockwiseStrategy : ITextNotePossitionStrategy
    {
        protected readonly View View;
        protected readonly FourBoundingPlanes ElementPlanes;

        public CounterclockwiseStrategy(View view, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionsPlanes)
        {
            View = view;
            ElementPlanes = elementPlanes;
        }

        public virtual PositionType GetPosition(Dimension dimension)
        {
            if (!(dimension?.Curve is Line line)) return PositionType.Undefined;
            XYZ turned = View.ViewDirection.CrossProduct(line.Direction);
            return SideOf(turned);
        }

        protected PositionType SideOf(XYZ vector)
        {
            double up = vector.DotProduct(View.UpDirection);
            double right = vector.DotProduct(View.RightDirection);
            if (System.Math.Abs(up) >= System.Math.Abs(right))
                return up >= 0 ? PositionType.Above : PositionType.Below;
            return right >= 0 ? PositionType.Right : PositionType.Left;
        }
    }

    /// <summary>The note goes on the side of the dimension line away from the element.</summary>
    public class OutsideOfElementStrategy : CounterclockwiseStrategy
    {
        public OutsideOfElementStrategy(View view, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionsPlanes)
            : base(view, elementPlanes, lastDimensionsPlanes)
        {
        }

        public override PositionType GetPosition(Dimension dimension)
        {
            if (!(dimension?.Curve is Line line) || ElementPlanes?.Left == null || ElementPlanes.Right == null
                || ElementPlanes.Top == null || ElementPlanes.Bottom == null)
                return base.GetPosition(dimension);
            XYZ middle = (ElementPlanes.Left.Origin + ElementPlanes.Right.Origin + ElementPlanes.Top.Origin + ElementPlanes.Bottom.Origin) / 4;
            XYZ point = line.Origin;
            XYZ away = point - middle;
            away = away - line.Direction * away.DotProduct(line.Direction);
            return SideOf(away);
        }
    }

    /// <summary>Picks the note strategy the settings' placement mode asks for.</summary>
    public class TexNotePositionStrategyPicker
    {
        private readonly View _view;
        private readonly SmartAssembliesSettingsVM _settings;
        private readonly FourBoundingPlanes _elementPlanes;
        private readonly FourBoundingPlanes _lastDimensionsPlanes;

        public TexNotePositionStrategyPicker(View view, SmartAssembliesSettingsVM settings, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionsPlanes)
        {
            _view = view;
            _settings = settings;
            _elementPlanes = elementPlanes;
            _lastDimensionsPlanes = lastDimensionsPlanes;
        }

        public ITextNotePossitionStrategy GetStrategy()
        {
            if (_settings.DimesnionPrioritys.NotePositioningSettings.TextNotePositionSetings.TextNotePlacementMode == TextNotePlacementMode.OutsideOfElement)
                return new OutsideOfElementStrategy(_view, _elementPlanes, _lastDimensionsPlanes);
            return new CounterclockwiseStrategy(_view, _elementPlanes, _lastDimensionsPlanes);
        }
    }
}
