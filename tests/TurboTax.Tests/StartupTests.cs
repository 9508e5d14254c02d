/*
 * Checks how the main window starts and how it stores and restores its bounds. One test goes
 * through the program's real entry point and reads the window once the message loop goes idle. The
 * others seed the preferences XML with WritePreferences before starting the window, and afterwards
 * read back with Preference what closing wrote. Each test first clears the per-user folder with
 * Ui.NewUser so no earlier test's preferences leak in, and all window work runs inside Ui.Run on
 * its own UI thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Intuit.Ctg.Wte.UseCase;
using Xunit;

namespace TurboTax.Tests
{
    public class StartupTests
    {
        /// <summary>
        /// Loads the file anew on each call, so it sees what the window wrote on closing; returns
        /// the value of the first Setting with that key, or null when there is none.
        /// </summary>
        private static string Preference(string key)
        {
            return XDocument.Load(Ui.PreferencesFile).Descendants("Setting")
                .Where(s => (string)s.Attribute("key") == key).Select(s => (string)s.Attribute("value")).FirstOrDefault();
        }

        /// <summary>
        /// Arguments alternate key and value, so the count must be even; for example ("A", "1",
        /// "B", "2") writes two Setting elements.
        /// </summary>
        private static void WritePreferences(params string[] keyValues)
        {
            // NewUser deletes the app folder, so it has to exist again before Save.
            Directory.CreateDirectory(Ui.AppFolder);
            XElement root = new XElement("Configuration");
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                root.Add(new XElement("Setting", new XAttribute("key", keyValues[i]), new XAttribute("value", keyValues[i + 1])));
            }
            new XDocument(root).Save(Ui.PreferencesFile);
        }

        [Fact]
        public void ProgramStartsInHomeModeWithProductTitleAndStoresBoundsOnClose()
        {
            Ui.NewUser();
            // Each starts at the opposite of the expected value, so the asserts fail if the idle
            // handler never reaches the window.
            string title = null;
            DisplayTaxReturnMode mode = DisplayTaxReturnMode.NoTaxReturn;
            bool editMenuShown = true;
            Ui.Run(() =>
            {
                EventHandler idle = null;
                // Program.Main blocks in its message loop, so the only way to inspect the window
                // is from an Idle handler that waits until Main is visible.
                idle = (sender, e) =>
                {
                    Main main = Application.OpenForms.OfType<Main>().FirstOrDefault();
                    if (main == null || !main.Visible)
                    {
                        return;
                    }
                    // Unsubscribes before closing so the handler acts once, even though closing
                    // raises further idle events.
                    Application.Idle -= idle;
                    title = main.Text;
                    mode = Ui.Get<DisplayTaxReturnMode>(main, "myTaxReturnDisplayMode");
                    editMenuShown = Ui.Get<ToolStripMenuItem>(main, "editStripMenuItem").Visible;
                    main.Close();
                };
                Application.Idle += idle;
                // The entry point is static and non-public, so it is found by reflection; an empty
                // array means no file argument.
                typeof(Main).Assembly.GetType("TurboTax.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new string[0] });
            });

            Assert.Equal("Tax Return Deluxe 2023", title);
            Assert.Equal(DisplayTaxReturnMode.TRM, mode);
            Assert.False(editMenuShown);
            // Closing must have saved the size and the default status-bar setting.
            Assert.NotNull(Preference("TurboTax.App.MainWindow.SizeWidth"));
            Assert.Equal("true", Preference("TurboTax.App.ShowStatusBar"));
        }

        [Fact]
        public void SavedBoundsAreRestored()
        {
            Ui.NewUser();
            // Saved position 30,20, size 700×500, not maximized.
            WritePreferences("TurboTax.App.MainWindow.LocationX", "30", "TurboTax.App.MainWindow.LocationY", "20",
                "TurboTax.App.MainWindow.SizeWidth", "700", "TurboTax.App.MainWindow.SizeHeight", "500",
                "TurboTax.App.MainWindow.MainWindowStateMaximized", "false");
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                Assert.Equal(new Rectangle(30, 20, 700, 500), main.Bounds);
                main.Close();
            });
            // Closing writes the restored width back unchanged.
            Assert.Equal("700", Preference("TurboTax.App.MainWindow.SizeWidth"));
        }

        [Fact]
        public void AnInvalidSavedValueKeepsTheValuesReadBeforeIt()
        {
            Ui.NewUser();
            // The width is not a number and no height is saved, so reading stops at the width.
            WritePreferences("TurboTax.App.MainWindow.LocationX", "30", "TurboTax.App.MainWindow.LocationY", "20",
                "TurboTax.App.MainWindow.SizeWidth", "wide", "TurboTax.App.MainWindow.MainWindowStateMaximized", "false");
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                // The width failed to read, so it and the height keep their defaults.
                Assert.Equal(new Rectangle(30, 20, 1024, 768), main.Bounds);
                main.Close();
            });
        }
    }
}
