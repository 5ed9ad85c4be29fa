// Stand-in for Slps.Engine (a code-protection runtime): ExecutionServices.ExecuteMethod would run a
// protected method body by its ids under a licence. Here no licence exists: it runs nothing and refuses.
using System;

namespace Slps.Engine.Execution.Internal
{
    public static class ExecutionServices
    {
        public static object ExecuteMethod(object instance, string methodId, string bodyId, object[] parameters, Type[] genericTypeArguments, Type[] genericMethodArguments)
        {
            throw new Slps.Engine.Licensing.LicenseRefusedException("The protected method " + methodId + " is not licensed here and was not run.");
        }
    }
}

namespace Slps.Engine.Licensing
{
}
