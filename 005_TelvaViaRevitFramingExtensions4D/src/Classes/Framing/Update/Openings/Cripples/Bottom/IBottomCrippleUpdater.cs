using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings.Cripples.Bottom
{
    /// <summary>
    /// Places the cripple studs under an opening's sill.
    /// </summary>
    public interface IBottomCrippleUpdater
    {
        /// <summary>The custom connection the cripples are made from.</summary>
        CustomConnectionBase Block { get; }
    }
}
