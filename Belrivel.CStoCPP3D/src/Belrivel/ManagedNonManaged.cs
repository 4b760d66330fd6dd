/*
 * Copies a managed string's UTF-16 code units into a native buffer, hands them to StringAssign for
 * the destination, then frees the buffer right after that call returns.
 */
using System;
using System.Runtime.InteropServices;
using pelravik.lib;

namespace Belrivel
{
    public class ManagedNonManaged
    {
        public static unsafe void ToString(string Source, pelravik.lib.String* pDest)
        {
            int i;
            int Length = Source.Length;
            UInt32 allocsize = (UInt32)(Length * sizeof(char));
            char *chars = (char *)_memory_manager.malloc(allocsize);

            for (i = 0; i < Length; i++)
            {
                chars[i] = Source[i];
            }

            _Module.StringAssign(pDest, chars, Length);

            _memory_manager.free(chars);
        }
    }
}
