/*
 * Wraps a raw window handle in the Windows Forms IWin32Window interface, so that the handle can be
 * passed to APIs which expect that interface.
 */
using System;
using Microsoft.Office.Interop.Access;
using BralaTro.Common;
using BralaTro.Common.Interop;
using BralaTro.Log;
using Ribbon = BralaTro.CustomUI.Ribbon;

namespace MelreTia
{
    public class MyWin32Window : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Set once by the constructor and returned unchanged by Handle.
        /// </summary>
        private IntPtr _hwnd;
        
        public MyWin32Window(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
