namespace TurboTax
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class UserPrompts
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal UserPrompts()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TurboTax.UserPrompts", typeof(UserPrompts).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        internal static string AlreadyRunningCaption
        {
            get
            {
                return ResourceManager.GetString("AlreadyRunningCaption", resourceCulture);
            }
        }

        internal static string AlreadyRunningDifferenceUser
        {
            get
            {
                return ResourceManager.GetString("AlreadyRunningDifferenceUser", resourceCulture);
            }
        }

        internal static string EasyStepFailed
        {
            get
            {
                return ResourceManager.GetString("EasyStepFailed", resourceCulture);
            }
        }

        internal static string EasyStepStartFailed
        {
            get
            {
                return ResourceManager.GetString("EasyStepStartFailed", resourceCulture);
            }
        }

        internal static string ExitAppMenuText
        {
            get
            {
                return ResourceManager.GetString("ExitAppMenuText", resourceCulture);
            }
        }

        internal static string formsRemoveMenuText
        {
            get
            {
                return ResourceManager.GetString("formsRemoveMenuText", resourceCulture);
            }
        }

        internal static string OpenFile
        {
            get
            {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }

        internal static string RecoverFileCommandLinePrompt
        {
            get
            {
                return ResourceManager.GetString("RecoverFileCommandLinePrompt", resourceCulture);
            }
        }

        internal static string RecoveryAreYouSurePrompt
        {
            get
            {
                return ResourceManager.GetString("RecoveryAreYouSurePrompt", resourceCulture);
            }
        }

        internal static string RecoveryFile
        {
            get
            {
                return ResourceManager.GetString("RecoveryFile", resourceCulture);
            }
        }

        internal static string RecoveryFilePrompt
        {
            get
            {
                return ResourceManager.GetString("RecoveryFilePrompt", resourceCulture);
            }
        }

        internal static string SaveFileMenuText
        {
            get
            {
                return ResourceManager.GetString("SaveFileMenuText", resourceCulture);
            }
        }
    }
}
