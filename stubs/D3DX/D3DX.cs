// Stand-in for the native D3DX structures (d3dx9 headers) that Belrivel.Tools reads and writes only
// through pointers to their floats: the same sizes, compiled into the assembly that uses them.
using System.Runtime.InteropServices;

/// <summary>Three floats: x, y, z.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct D3DXVECTOR3
{
}

/// <summary>Sixteen floats, row by row.</summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct D3DXMATRIX
{
}

/// <summary>Four floats: r, g, b, a.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _D3DCOLORVALUE
{
}
