/*
 * Declares the platform-invoke surface the shell uses: exports of TurboDemoCore.dll, plus
 * GetClientRect from user32 and LoadLibraryW from kernel32. The engine exports are bound by
 * ordinal rather than by name. Every engine export except TurboDemo_Create takes an IntPtr handle
 * of the kind TurboDemo_Create returns as its first argument. Text comes back by filling a
 * StringBuilder whose size the caller chooses, and a delegate passed to TurboDemo_SetEventSink
 * lets native code call into managed code.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace LiteGridTurbo.DemoShell
{
    /// <summary>
    /// The fields must stay in the order Left, Top, Right, Bottom to match the Win32 RECT layout,
    /// which GetClientRect fills by position. A C# struct uses sequential layout by default, which
    /// keeps that order.
    /// </summary>
    public struct RECT
    {
        /// <summary>
        /// For a client rectangle, Left and Top are 0, so Right and Bottom equal the width and
        /// height. For example, an 800 by 600 client area yields Right 800 and Bottom 600.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// Every engine import names this one constant, so renaming the binary means changing only
        /// this line. The DLL is located through the normal Windows search when the first engine
        /// call is made.
        /// </summary>
        internal const string Dll = "TurboDemoCore.dll";

        /// <summary>
        /// EntryPoint "#1" binds by export ordinal, so the C# method names are only labels. Each
        /// number must match the DLL's ordinal exactly, because a shifted ordinal can call a
        /// different function with no load-time error.
        /// </summary>
        [DllImport(Dll, EntryPoint = "#1", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr TurboDemo_Create(IntPtr parent, int width, int height);

        [DllImport(Dll, EntryPoint = "#2", CallingConvention = CallingConvention.StdCall)]
        internal static extern void TurboDemo_Destroy(IntPtr handle);

        [DllImport(Dll, EntryPoint = "#3", CallingConvention = CallingConvention.StdCall)]
        internal static extern void TurboDemo_Resize(IntPtr handle, int width, int height);

        [DllImport(Dll, EntryPoint = "#4", CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_LoadDemoModule(IntPtr handle, int moduleId);

        [DllImport(Dll, EntryPoint = "#5", CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_SetDemoOption(IntPtr handle, int optionId, int value);

        [DllImport(Dll, EntryPoint = "#6", CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_ExecuteDemoAction(IntPtr handle, int actionId);

        /// <summary>
        /// The marshaller hands native code a function pointer but does not keep the delegate
        /// alive. The caller must hold a reference for as long as the engine may call back, or the
        /// garbage collector can reclaim it.
        /// </summary>
        [DllImport(Dll, EntryPoint = "#7", CallingConvention = CallingConvention.StdCall)]
        internal static extern void TurboDemo_SetEventSink(IntPtr handle, DemoEventSink sink);

        [DllImport(Dll, EntryPoint = "#8", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr TurboDemo_GetGridHwnd(IntPtr handle);

        /// <summary>
        /// With CharSet.Unicode the StringBuilder crosses as a UTF-16 buffer. bufferChars counts
        /// characters, not bytes, so pass the builder's capacity.
        /// </summary>
        [DllImport(Dll, EntryPoint = "#9", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_GetStatusText(IntPtr handle, [Out] StringBuilder buffer, int bufferChars);

        [DllImport(Dll, EntryPoint = "#10", CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_GetRowCountForDiagnostics(IntPtr handle);

        /// <summary>
        /// Uses the same buffer convention as TurboDemo_GetStatusText: a caller-sized UTF-16
        /// StringBuilder whose size is given in characters.
        /// </summary>
        [DllImport(Dll, EntryPoint = "#11", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_GetCellTextForDiagnostics(IntPtr handle, int row, int col, [Out] StringBuilder buffer, int bufferChars);

        [DllImport(Dll, EntryPoint = "#12", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_LoadDirectoryPath(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string path, int recurse);

        [DllImport(Dll, EntryPoint = "#13", CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_SetColumnVisible(IntPtr handle, int colIndex, int visible);

        [DllImport(Dll, EntryPoint = "#14", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int TurboDemo_LoadDirectoryPathMode(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string path, int mode);

        [DllImport(Dll, EntryPoint = "#15", CallingConvention = CallingConvention.StdCall)]
        public static extern void TurboDemo_NotifyFirstRealSize(IntPtr handle);

        /// <summary>
        /// SetLastError keeps the Win32 error code, so after a false return
        /// Marshal.GetLastWin32Error can report the cause. It must be read before any other call
        /// that sets the error code.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool GetClientRect(IntPtr hWnd, out RECT rect);

        /// <summary>
        /// Returns IntPtr.Zero when the library cannot be loaded. Because SetLastError is set,
        /// Marshal.GetLastWin32Error then gives the reason.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibraryW([MarshalAs(UnmanagedType.LPWStr)] string lpFileName);
    }
}
