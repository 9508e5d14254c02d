// Stand-in for the vendor framework's WinForms panel workspace (not the real library).
using System.Windows.Forms;
using Intuit.Ctg.Map.UI;

namespace Intuit.Ctg.Map.UI.WinForm
{
    /// <summary>An IWorkspace over a WinForms Panel: the shown control fills the panel.</summary>
    public class PanelWorkspaceProxy : IWorkspace
    {
        private readonly Panel myPanel;

        public PanelWorkspaceProxy(Panel panel)
        {
            myPanel = panel;
        }

        /// <summary>Replaces the panel's content with the control, docked to fill (null empties it).</summary>
        public void ShowWorkspaceControl(Control control)
        {
            if (myPanel == null)
            {
                return;
            }
            if (myPanel.InvokeRequired)
            {
                myPanel.Invoke(new MethodInvoker(delegate { ShowWorkspaceControl(control); }));
                return;
            }
            Logger.Instance().Info("Workspace " + myPanel.Name + " shows " + (control == null ? "nothing" : control.GetType().Name));
            myPanel.SuspendLayout();
            myPanel.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                myPanel.Controls.Add(control);
                control.Visible = true;
            }
            myPanel.ResumeLayout(true);
        }
    }
}
