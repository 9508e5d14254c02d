// Stand-in for the vendor framework's UI abstractions (not the real library).
using System.Windows.Forms;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>A host area into which a controller puts its view.</summary>
    public interface IWorkspace
    {
        /// <summary>Shows the control in the area (null clears it).</summary>
        void ShowWorkspaceControl(Control control);
    }

    /// <summary>A toolkit-neutral menu item a controller may enable or hide.</summary>
    public interface IMenuItem
    {
        bool Enabled { get; set; }

        bool Visible { set; }
    }

    /// <summary>A dialog shown through the "DialogPrompt" command; ShowModal's result goes back to the publisher.</summary>
    public interface IDialogPrompt
    {
        object ShowModal();
    }
}
