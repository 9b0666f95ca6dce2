/*
 * Partial helper whose instance constructor passes each new object to InitializeInstance, while
 * Touch and the static constructor have empty bodies.
 */
using System.Web;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using RuntimeSupport;
using NPOI.SS.Formula.Functions;

namespace RuntimeSupport
{
    internal partial class ModuleHelper
    {
        private static bool initialized;

        /// <summary>
        /// NoInlining keeps each call to this empty method a real call that the JIT cannot fold
        /// away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Touch()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleHelper()
        {
            InitializeInstance(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleHelper()
        {
            return;
        }
    }
}
