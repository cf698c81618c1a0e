/*
 * Hosts a native grid window inside WPF. BuildWindowCore creates the native instance, gets its
 * grid window, registers a callback and loads one demo module; DestroyWindowCore tears the
 * instance down. Native events come back through OnDemoEvent and are raised again as DemoEvent.
 * The first layout larger than the creation size is reported once, deferred through the
 * dispatcher. The action, option, directory and column methods pass _nativeHandle straight through
 * and return the native code unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace LiteGridTurbo.DemoShell
{
    public sealed class GridHost : HwndHost
    {
        private IntPtr _nativeHandle;
        private IntPtr _gridHwnd;
        private DemoEventSink _sink; // must be kept alive while native code holds it
        private readonly int _moduleId;
        /// <summary>
        /// Set once the first size above 100x100 has been queued, so later resizes never notify
        /// again.
        /// </summary>
        private bool _firstRealSizeSent;

        public event Action<int, int, int, string> DemoEvent;

        public IntPtr GridHandle { get { return _gridHwnd; } }
        public IntPtr NativeHandleForDiagnostics { get { return _nativeHandle; } }

        public GridHost(int moduleId)
        {
            _moduleId = moduleId;
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            // Created at 100x100, which is why OnRenderSizeChanged ignores sizes not larger than
            // this.
            _nativeHandle = NativeMethods.TurboDemo_Create(hwndParent.Handle, 100, 100);
            if (_nativeHandle == IntPtr.Zero)
                throw new InvalidOperationException("TurboDemo_Create returned null");
            _gridHwnd = NativeMethods.TurboDemo_GetGridHwnd(_nativeHandle);
            if (_gridHwnd == IntPtr.Zero)
            {
                // WPF never calls DestroyWindowCore for a window it did not get, so a failed build
                // destroys the native instance itself.
                DestroyWindowCore(new HandleRef(this, _gridHwnd));
                throw new InvalidOperationException("TurboDemo_GetGridHwnd returned null");
            }

            // Stored in _sink before being passed, so the garbage collector cannot reclaim the
            // delegate that native code calls.
            _sink = OnDemoEvent;
            NativeMethods.TurboDemo_SetEventSink(_nativeHandle, _sink);

            // Any nonzero return counts as failure, and the code is put into the exception
            // message.
            int rc = NativeMethods.TurboDemo_LoadDemoModule(_nativeHandle, _moduleId);
            if (rc != 0)
            {
                DestroyWindowCore(new HandleRef(this, _gridHwnd));
                throw new InvalidOperationException("TurboDemo_LoadDemoModule(" + _moduleId + ") returned " + rc);
            }

            return new HandleRef(this, _gridHwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            // The guard makes a second call harmless, for example after a failed build has already
            // destroyed the instance.
            if (_nativeHandle != IntPtr.Zero)
            {
                NativeMethods.TurboDemo_Destroy(_nativeHandle);
                _nativeHandle = IntPtr.Zero;
                _gridHwnd = IntPtr.Zero;
            }
            _sink = null;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo info)
        {
            base.OnRenderSizeChanged(info);
            if (_firstRealSizeSent || _nativeHandle == IntPtr.Zero)
                return;
            // A size of 100 or less on either side is skipped: 800x600 proceeds, while 800x100
            // returns without setting the flag.
            if (info.NewSize.Width <= 100 || info.NewSize.Height <= 100)
                return;
            _firstRealSizeSent = true;
            // Loaded priority sits below Render, so the notification runs after the pending layout
            // and render pass.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                // Checked again because the host may be destroyed between queuing and running.
                if (_nativeHandle != IntPtr.Zero)
                    NativeMethods.TurboDemo_NotifyFirstRealSize(_nativeHandle);
            }));
        }

        private void OnDemoEvent(int eventId, int p1, int p2, string text)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave it null.
            var handler = DemoEvent;
            if (handler != null)
                handler(eventId, p1, p2, text);
        }

        public int ExecuteAction(int actionId)
        {
            return NativeMethods.TurboDemo_ExecuteDemoAction(_nativeHandle, actionId);
        }

        public int SetOption(int optionId, int value)
        {
            return NativeMethods.TurboDemo_SetDemoOption(_nativeHandle, optionId, value);
        }

        public int LoadDirectory(string path, bool recurse)
        {
            return NativeMethods.TurboDemo_LoadDirectoryPath(_nativeHandle, path, recurse ? 1 : 0);
        }

        public int LoadDirectory(string path, int mode)
        {
            return NativeMethods.TurboDemo_LoadDirectoryPathMode(_nativeHandle, path, mode);
        }

        // Show or hide one grid column.
        public int SetColumnVisible(int colIndex, bool visible)
        {
            return NativeMethods.TurboDemo_SetColumnVisible(_nativeHandle, colIndex, visible ? 1 : 0);
        }
    }
}
