// Stand-in glue between the host's use-case stand-ins and the framework stand-ins (not the real library).
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Intuit.Ctg.Map.UI;
using Intuit.Spc.Foundations.Primary.Config;

namespace Intuit.Ctg.Wte.UseCase
{
    /// <summary>
    /// Reaches two things the framework stand-ins keep private: the ToolStripItem behind a menu
    /// proxy (to fill the recent-files drop-down) and a string setter on a configuration (to keep
    /// the recent-files list in the preferences).
    /// </summary>
    internal static class FrameworkAccess
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>The WinForms item behind the menu proxy, or null.</summary>
        internal static ToolStripItem ToolStripItemOf(IMenuItem menuItem)
        {
            if (menuItem == null)
            {
                return null;
            }
            FieldInfo field = menuItem.GetType().GetFields(Private).FirstOrDefault(f => typeof(ToolStripItem).IsAssignableFrom(f.FieldType));
            return field == null ? null : field.GetValue(menuItem) as ToolStripItem;
        }

        /// <summary>Sets a string value in the in-memory configuration (stored by StoreConfiguration).</summary>
        internal static void SetString(ISpcfConfiguration configuration, string key, string value)
        {
            MethodInfo set = configuration.GetType().GetMethod("Set", Private, null, new[] { typeof(string), typeof(string) }, null);
            if (set == null)
            {
                throw new System.NotSupportedException("The configuration object cannot hold a string value.");
            }
            set.Invoke(configuration, new object[] { key, value });
        }
    }
}
