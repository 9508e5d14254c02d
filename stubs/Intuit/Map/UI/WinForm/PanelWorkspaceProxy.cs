// Stand-in for the vendor framework's WinForms panel workspace (not the real library).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Intuit.Ctg.Map.UI;

namespace Intuit.Ctg.Map.UI.WinForm
{
    /// <summary>An IWorkspace over a WinForms Panel: the shown control fills the panel beside the panel's own controls.</summary>
    public class PanelWorkspaceProxy : IWorkspace
    {
        /// <summary>The controls workspaces have shown, so a later show or null removes only those.</summary>
        private static readonly HashSet<Control> myShown = new HashSet<Control>();

        private readonly Panel myPanel;

        public PanelWorkspaceProxy(Panel panel)
        {
            myPanel = panel;
        }

        /// <summary>Replaces the control a workspace showed in the panel with this one, docked to fill (null removes it).</summary>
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
            foreach (Control shown in myPanel.Controls.Cast<Control>().Where(c => myShown.Contains(c) && c != control).ToList())
            {
                myPanel.Controls.Remove(shown);
                myShown.Remove(shown);
            }
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                myShown.Add(control);
                myPanel.Controls.Add(control);
                control.BringToFront();
                control.Visible = true;
            }
            myPanel.ResumeLayout(true);
        }
    }
}
