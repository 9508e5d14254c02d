// Stand-in for the vendor framework's WinForms helpers (not the real library).
using System.Drawing;
using System.Windows.Forms;
using Intuit.Ctg.Map.UI;

namespace Intuit.Ctg.Map.UI.WinForm
{
    /// <summary>Whether open/save prompts use the product's own file dialogs.</summary>
    public static class CommonDialogPromptProxy
    {
        public static bool UseInternalDialog { get; set; }
    }

    public static class FormUtilities
    {
        /// <summary>
        /// Moves and, when larger than the screen, shrinks a window rectangle so it lies wholly
        /// within the working area of the screen it overlaps most (the primary screen when none).
        /// </summary>
        public static void PositionWithinScreenBounds(ref Point location, ref Size size)
        {
            Rectangle area = Screen.FromRectangle(new Rectangle(location, size)).WorkingArea;
            size = new Size(System.Math.Min(size.Width, area.Width), System.Math.Min(size.Height, area.Height));
            int x = System.Math.Max(area.Left, System.Math.Min(location.X, area.Right - size.Width));
            int y = System.Math.Max(area.Top, System.Math.Min(location.Y, area.Bottom - size.Height));
            location = new Point(x, y);
        }
    }

    /// <summary>An IMenuItem over a WinForms ToolStripItem.</summary>
    public class ToolStripMenuItemProxy : IMenuItem
    {
        private readonly ToolStripItem myItem;

        public ToolStripMenuItemProxy(ToolStripItem item)
        {
            myItem = item;
        }

        /// <summary>Item number <paramref name="index"/> of the menu's drop-down.</summary>
        public ToolStripMenuItemProxy(ToolStripDropDownItem menu, int index)
            : this(menu.DropDownItems[index])
        {
        }

        /// <summary>The WinForms item (for other stand-ins in this assembly).</summary>
        internal ToolStripItem Item
        {
            get { return myItem; }
        }

        public bool Enabled
        {
            get { return myItem.Enabled; }
            set { myItem.Enabled = value; }
        }

        public bool Visible
        {
            set { myItem.Visible = value; }
        }
    }
}
