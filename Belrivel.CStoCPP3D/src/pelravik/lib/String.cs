/*
 * Fixed 92-byte value type for a native string; copying and destruction are forwarded to
 * _Module.StringCopy and StringDestruct on raw pointers.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace pelravik.lib
{
    [StructLayout(LayoutKind.Sequential, Size = 92)]
    [UnsafeValueType, NativeCppClass, DebugInfoInPDB, MiscellaneousBits(0x40)]
    public struct String
    {
        [SpecialName]
        public static unsafe void op_Assign(String* cs_this, String* lpstrOther)
        {
            _Module.StringCopy(cs_this, lpstrOther);
        }

        [SpecialName]
        public static unsafe void op_Destructor(String* cs_this)
        {
            _Module.StringDestruct(cs_this);
        }
    }
}
