namespace TurboTax
{
    using System.Runtime.CompilerServices;
    using System.Windows;

    using Intuit.Ctg.Map;

    /// <summary>
    /// Splash Screen View
    /// </summary>
    public partial class SplashScreenView : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplashScreenView"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public SplashScreenView()
        {
            this.InitializeComponent();

            this.ViewModel = new SplashScreenViewModel();
            this.DataContext = this.ViewModel;
        }

        /// <summary>
        /// Gets or sets ViewModel
        /// </summary>
        public SplashScreenViewModel ViewModel { get; set; }
    }
}
