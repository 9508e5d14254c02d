// Stand-in for the vendor framework's window-message payload (not the real library).
using System;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>A WM_COMMAND message (lParam first, as the callers pass it); nothing reads its parameters.</summary>
    public class WinMessageEventArgs : EventArgs
    {
        public WinMessageEventArgs(IntPtr lParam, IntPtr wParam)
        {
        }
    }
}
