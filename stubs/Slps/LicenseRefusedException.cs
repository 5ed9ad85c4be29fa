// Stand-in for Slps.Engine (Slps.Engine.Licensing.LicenseRefusedException).
using System;

namespace Slps.Engine.Licensing
{
    /// <summary>Stand-in: the refusal of the protection runtime.</summary>
    public class LicenseRefusedException : Exception
    {
        public LicenseRefusedException(string message) : base(message) { }
    }
}
