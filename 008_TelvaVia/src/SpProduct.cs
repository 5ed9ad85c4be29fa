using System;

/// <summary>
/// Product identity is kept as compile-time constants, so any change needs a rebuild.
/// </summary>
internal static class SpProduct
{
    /// <summary>
    /// Customer key
    /// </summary>
    public const string Vendor = "NORTHWIND-DESIGN";
    /// <summary>
    /// Product name
    /// </summary>
    public const string Name = "TOOLS 4 BIM";
    /// <summary>
    /// Product version
    /// </summary>
    public const string Version = "2021";
}
