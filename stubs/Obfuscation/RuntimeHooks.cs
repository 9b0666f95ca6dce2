// Stand-ins for the runtime hooks of the same tool: the real ones set up its protection at
// start-up. Here each hook does nothing.

internal class GwHIBRONHxyOfk4i39
{
    internal class kjnCeBciTFAQFDfOsu
    {
        internal static void tElpUbEz0LAhw()
        {
        }
    }
}

namespace FDJSQ2026.Model
{
    public partial class TestInfo
    {
        private static void K5PgfJ9n5Hi5kJ71V2h(object instance)
        {
        }
    }
}

namespace RuntimeSupport
{
    internal partial class ModuleHelper
    {
        private static void InitializeInstance(object instance)
        {
        }
    }
}
