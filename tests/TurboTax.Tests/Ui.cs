using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TurboTax.Tests
{
    /// <summary>
    /// Runs test bodies on their own UI thread, with the per-user files (preferences, log, autosave) in a folder of
    /// the test run, and reads the private state of the program's objects.
    /// </summary>
    internal static class Ui
    {
        public static readonly string UserFolder = Path.Combine(Path.GetTempPath(), "turbotax-tests-" + Guid.NewGuid().ToString("N"));

        static Ui()
        {
            Directory.CreateDirectory(UserFolder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", UserFolder);
        }

        public static string AppFolder => Path.Combine(UserFolder, "TurboTax");

        public static string PreferencesFile => Path.Combine(AppFolder, "WntaPreferences.xml");

        /// <summary>Removes the per-user files so a test starts as a new user.</summary>
        public static void NewUser()
        {
            if (Directory.Exists(AppFolder))
            {
                Directory.Delete(AppFolder, true);
            }
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("The UI thread did not finish.");
            }
            if (failure != null)
            {
                throw new Exception("UI thread failed: " + failure.Message, failure);
            }
        }

        /// <summary>Creates and shows the main form as Program.Main does, and runs its Shown handlers.</summary>
        public static Main Start(params string[] args)
        {
            Main main = new Main(args);
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static T Get<T>(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return method.Invoke(target, args);
        }
    }
}
