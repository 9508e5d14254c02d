using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TurboTax.Tests
{
    /// <summary>
    /// Runs test bodies on their own UI thread, with the per-user files (preferences, log, autosave) in a folder of
    /// the test run (removed when the run ends), and reads the private state of the program's objects.
    /// </summary>
    internal static class Ui
    {
        public static readonly string UserFolder = Path.Combine(Path.GetTempPath(), "turbotax-tests-" + Guid.NewGuid().ToString("N"));

        static Ui()
        {
            Directory.CreateDirectory(UserFolder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", UserFolder);
            EventHandler remove = delegate
            {
                try
                {
                    Directory.Delete(UserFolder, true);
                }
                catch (IOException)
                {
                }
            };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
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

        /// <summary>
        /// Runs the body on a UI thread; the windows it leaves open go away and the engine and the file dialog choice
        /// are reset even when it fails, so no later test waits on them or starts from them.
        /// </summary>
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
                finally
                {
                    Application.OpenForms.Cast<Form>().ToList().ForEach(form => form.Dispose());
                    IntuitTaxInterop.AppManager.Instance().Dispose();
                    Intuit.Ctg.Map.UI.WinForm.CommonDialogPromptProxy.UseInternalDialog = false;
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

        /// <summary>Runs the action, answering OK to each modal dialog it shows; returns their titles.</summary>
        public static List<string> AnswerDialogs(Action action)
        {
            List<string> titles = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        titles.Add(dialog.Text);
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
            return titles;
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
