namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations
{
    /// <summary>
    /// The element groups a rule without a category stands for (saved as the rule's GroupId).
    /// </summary>
    public enum ElementTypeGroup
    {
        PointBased = 1,
        Hosted = 2,
        AdaptiveHosted = 3,
        Column = 4,
        FrameCurveBased = 6
    }
}
