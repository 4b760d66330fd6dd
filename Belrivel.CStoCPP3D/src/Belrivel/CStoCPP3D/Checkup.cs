/*
 * Check always reports success and never assigns ErrorText.
 */
using System.Runtime.InteropServices;

namespace Belrivel.CStoCPP3D
{
    public class Checkup
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Check(ref string ErrorText)
        {
            return true;
        }
    }
}
