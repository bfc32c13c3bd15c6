/*
 * Wraps a raw window handle so WinForms APIs taking an IWin32Window can use it.
 */
using System;
using System.Windows.Forms;

namespace BralaTroAddin
{
  public class MyWin32Window : IWin32Window
  {
    private IntPtr _hwnd;

    public MyWin32Window(IntPtr handle) {
      _hwnd = handle;

    }

    public IntPtr Handle
    {
      get { return _hwnd; }
    }
  }
}
