// Stand-in for the host's PDF print service (not the real library); it prints and validates nothing.
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace Intuit.Ctg.Wte.Service.Print
{
    /// <summary>PDF print service: the K-1 result names the open return's formset (none when no return is open).</summary>
    public class PdfPrintService : IPdfPrintService
    {
        public string K1AttribValidationResult
        {
            get
            {
                string formset = TaxDataModelService.Instance.ActiveFormsetId;
                return formset == null ? string.Empty : formset + ":Not validated, this build has no print service.";
            }
        }
    }
}
