/*
 * Keeps one ApplicationBase and one Computer from the Visual Basic runtime and returns those same
 * instances from its two read-only properties.
 */
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace Tallenex.Mui.My
{
    /// <summary>The application and computer objects the Mui library writes its debug logs with.</summary>
    internal static class MyProject
    {
        /// <summary>
        /// Static readonly fields are set once, when the class is first used, and are never
        /// replaced afterwards, so every caller shares these instances.
        /// </summary>
        private static readonly ApplicationBase m_application = new ApplicationBase();
        private static readonly Computer m_computer = new Computer();

        internal static ApplicationBase Application
        {
            get
            {
                return m_application;
            }
        }

        internal static Computer Computer
        {
            get
            {
                return m_computer;
            }
        }
    }
}
