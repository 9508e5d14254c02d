// Stand-in for the vendor framework's WinForms owner handle over a WPF window (not the real library).
using System;
using System.Windows;
using System.Windows.Interop;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>Gives WinForms dialogs a WPF window as their owner.</summary>
    public class WinFormShim : System.Windows.Forms.IWin32Window
    {
        private readonly Window myWindow;

        public WinFormShim(Window window)
        {
            myWindow = window;
        }

        public IntPtr Handle
        {
            get { return new WindowInteropHelper(myWindow).Handle; }
        }
    }
}
