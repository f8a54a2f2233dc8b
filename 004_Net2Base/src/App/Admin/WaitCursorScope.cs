using System;
using System.Windows.Forms;

namespace App.Admin
{
  public class WaitCursorScope : IDisposable
  {
    public WaitCursorScope(bool appStarting = false, bool showWait = false)
    {
      Cursor.Current = appStarting ? Cursors.AppStarting : Cursors.WaitCursor;
      if (showWait) Application.UseWaitCursor = true;

      Application.DoEvents();
    }
    public WaitCursorScope()
    {
      Cursor.Current = Cursors.WaitCursor;
      Application.UseWaitCursor = true;
      Application.DoEvents();
    }

    public void Dispose()
    {
      Cursor.Current = Cursors.Default;
      Application.UseWaitCursor = false;
    }
  }
}
