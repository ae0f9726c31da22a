// Stand-in for MFC's CDC (the native device-context class of the Microsoft Foundation Classes).
// MFC is native Windows code and is not here; the graphics wrapper only keeps a pointer to one,
// so this is an opaque native struct of MFC's 32-bit size, as the C++/CLI compiler emits it.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
public struct CDC
{
}
