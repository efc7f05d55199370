/*
 * Throws with msg on a false condition; the calls exist only in DEBUG builds.
 */
using System.Diagnostics;

namespace Common
{
    public class DebugUtils
    {
        [Conditional("DEBUG")]
        public static void Assert(bool b, string msg = "") {
            if (!b) {
                throw new System.Exception(msg);
            }
        }
    }
}
