/*
 * Wraps a raw window handle in an IWin32Window so it can be passed as a dialog owner.
 */
using System;

namespace BralaTro.Extensions
{
    class MyWin32Window : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;

        public MyWin32Window(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
