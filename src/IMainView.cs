using System.Windows.Controls;

namespace TurboTax
{
    /// <summary>
    /// The main window as its view models see it (MainWin implements it).
    /// </summary>
    public interface IMainView
    {
        /// <summary>
        /// Closes the main window, which ends the application.
        /// </summary>
        void CloseApp();

        /// <summary>
        /// Shows the control in place of the forms list, or hides the list when it is null.
        /// </summary>
        void SetFormListContent(object control);

        /// <summary>
        /// The window as an owner for Windows Forms dialogs.
        /// </summary>
        System.Windows.Forms.IWin32Window GetWindowHandle();

        MenuItem FileMenuItem { get; }

        MenuItem DebugMenuItem { get; }
    }
}
