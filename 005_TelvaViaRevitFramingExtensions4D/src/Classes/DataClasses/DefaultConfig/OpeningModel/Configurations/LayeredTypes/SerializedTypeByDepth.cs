namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes
{
    /// <summary>A member type picked by the depth of the layer it is placed in.</summary>
    public class SerializedTypeByDepth : SerializedTypeBase
    {
        public SerializedTypeByDepth() { }

        public SerializedTypeByDepth(CommonTypeInfoBase typeInfo)
        {
            FamilyName = typeInfo.FamilyName;
            TypeName = typeInfo.TypeName;
            Depth = typeInfo.Depth;
        }

        public double Depth { get; set; }
    }
}
