/*
 * Supplies the splash window's bindable background image path and status text. In design mode a
 * fixed pack URI is used; at run time SetProductBackground picks an image from the product
 * attributes configuration. Both properties raise change notifications on every set, and the
 * status text starts with a localized waiting message that UpdateStatusText can replace.
 */
namespace TurboTax
{
    using Intuit.Ctg.Map;
    using Intuit.Ctg.Map.Base.Config;
    using Intuit.Ctg.Map.ViewModel;
    using Intuit.Ctg.Wte.Kernel.Config;
    using Intuit.Ctg.Wte.Service.Entitlement;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using TurboTax.Resources;

    /// <summary>
    /// View Model class for Splash Screen
    /// </summary>
    public class SplashScreenViewModel : ViewModelBase
    {
        /// <summary>
        /// Win32 call that reads an integer value from an INI file section and key, returning the
        /// given default when the key is absent.
        /// </summary>
        [DllImport("kernel32.dll")]
        #pragma warning disable S4200
        private static extern uint GetPrivateProfileInt(
            string lpAppName,
            string lpKeyName,
            int nDefault,
            string lpFileName);
        #pragma warning restore S4200

        #region Private Variables
        private string myStatusText = string.Empty;
        private string myBackgroundSource = string.Empty;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashScreenViewModel"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public SplashScreenViewModel()
        {
            // Design mode skips the configuration lookup and shows a fixed image.
            if (IsInDesignMode)
            {
                this.BackgroundSource = "pack://application:,,,/TurboTax;component/Images/ttwin_homebiz_splash.png";
            }
            else
            {
                SetProductBackground();
            }

            this.StatusText = CS_Resource.Please_give_us_a_moment_as_we_get_things_ready___;
        }

        /// <summary>
        /// Gets or sets the status text.
        /// </summary>
        public string StatusText
        {
            get
            {
                return this.myStatusText;
            }

            set
            {
                this.myStatusText = value;
                // Raised even when the value is unchanged, so each set refreshes the binding.
                this.OnPropertyChanged("StatusText");
            }
        }

        /// <summary>
        /// Gets or sets the background source.
        /// </summary>
        /// <value>The background source.</value>
        public string BackgroundSource
        {
            get
            {
                return this.myBackgroundSource;
            }

            set
            {
                this.myBackgroundSource = value;
                this.OnPropertyChanged("BackgroundSource");
            }
        }

        /// <summary>
        /// Updates the status text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void UpdateStatusText(string text)
        {
            this.StatusText = text;
        }

        /// <summary>
        /// Determines the display product
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        private void SetProductBackground()
        {
            IBaseConfiguration productAttributes = ConfigManager.GetConfiguration(ConfigConst.ProductAttributes);
            if (productAttributes != null)
            {
                // A missing Product entry defaults to the TTForm1040 name, which leads to the
                // individual image.
                string product = productAttributes.GetString(
                    "Product",
                    VariantConst.ProductNames.TTForm1040.ToString());
                // Only a case-insensitive match with TTForm1120 selects the business image; every
                // other product name, including the default, gets the individual image.
                if (product.Equals(VariantConst.ProductNames.TTForm1120.ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    this.BackgroundSource = "/TurboTax;component/Images/ttwin_business_splash.png";
                }
                else
                {
                    this.BackgroundSource = "/TurboTax;component/Images/ttwin_individual_splash.png";
                }
            }
            else
            {
                // Without product attributes the individual image is also used, so
                // BackgroundSource is never left empty at run time.
                this.BackgroundSource = "/TurboTax;component/Images/ttwin_individual_splash.png";
            }
        }

        /// <summary>
        /// Reads the INI.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="section">The section.</param>
        /// <param name="entry">The entry.</param>
        /// <returns>True if value is non zero</returns>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        private bool ReadIni(string file, string section, string entry)
        {
            // The default of 0 means a missing file, section or key reads as false; any nonzero
            // value, such as 1 or 5, reads as true.
            uint result = GetPrivateProfileInt(section, entry, 0, file);
            return result != 0;
        }
    }
}
