using Ac.Products;

namespace TelvaVia.Revit.TrussRT
{
    /// <summary>
    /// This component's id in the product catalogue.
    /// </summary>
    public static class CurrentComponentId
    {
        public const string Id = "TrussRT";
    }

    /// <summary>
    /// This component as the product catalogue describes it; its parameters may carry the "EHelpUrl" and
    /// "UpdateUrl" addresses.
    /// </summary>
    public static class CurrentComponent
    {
        public static Component Component { get; } = new Component { Id = CurrentComponentId.Id, Name = "TrussRT", DisplayName = "Truss RT" };
    }

    /// <summary>
    /// The product package this component ships in (SpProduct's name and version), and its installed copy.
    /// </summary>
    public static class CurrentPackage
    {
        public static Package Package { get; } = NewPackage();

        public static InstalledPackage InstalledPackage { get; } = new InstalledPackage { Id = SpProduct.Name, Version = SpProduct.Version };

        private static Package NewPackage()
        {
            var package = new Package { Id = SpProduct.Name, Name = SpProduct.Name };
            package.Components.Add(CurrentComponent.Component);
            return package;
        }
    }
}
