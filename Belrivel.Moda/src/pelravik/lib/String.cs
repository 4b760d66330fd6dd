/*
 * Fixed-size struct whose static assign and destroy helpers take raw pointers and forward them to
 * Module1.
 */
using System;
using System.Runtime.InteropServices;

namespace pelravik.lib {
	/// <summary>
	/// Size fixes the struct at 92 bytes although it declares no fields.
	/// </summary>
	[StructLayout ( LayoutKind.Sequential, Size = 92 )]
	public unsafe struct String {
		unsafe public static void _op_Assign ( pelravik.lib.String* a, pelravik.lib.String* f ) {
			Module1.ja ( a, f );
		}

		unsafe public static void _dtor ( pelravik.lib.String* a ) {
				Module1.kq ( a );
		}
	}
}
