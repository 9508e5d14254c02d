using Intuit.Ctg.Wte.UseCase;

namespace TurboTax
{
    /// <summary>
    /// The main view model as the other view models read it.
    /// </summary>
    public interface IMainViewModel
    {
        /// <summary>
        /// True while an overlay covers the main window; the side-bar commands wait until it closes.
        /// </summary>
        bool OverlayVisibility { get; }

        /// <summary>
        /// The mode the tax return is shown in.
        /// </summary>
        DisplayTaxReturnMode TaxReturnDisplayMode { get; }
    }
}
