/*
 * Native callback signature: stdcall with Unicode text, carrying an event id, two integers and a
 * string.
 */
using System.Runtime.InteropServices;

namespace LiteGridTurbo.DemoShell
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
    public delegate void DemoEventSink(
        int eventId,
        int p1,
        int p2,
        [MarshalAs(UnmanagedType.LPWStr)] string text);
}
