// Stand-in for the vendor framework's use-case message keys (not the real library).
namespace Intuit.Ctg.Wte.UseCase
{
    /// <summary>Use-case command keys; each value is the constant's own full name.</summary>
    public static class Commands
    {
        public const string CloseTaxReturn = "Intuit.Ctg.Wte.UseCase.Commands.CloseTaxReturn";
        public const string NewTaxReturn = "Intuit.Ctg.Wte.UseCase.Commands.NewTaxReturn";
        public const string OpenTaxReturn = "Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn";
        public const string PrintTaxReturn = "Intuit.Ctg.Wte.UseCase.Commands.PrintTaxReturn";
        public const string RequestExit = "Intuit.Ctg.Wte.UseCase.Commands.RequestExit";
        public const string SaveTaxReturn = "Intuit.Ctg.Wte.UseCase.Commands.SaveTaxReturn";
        public const string TaxReturnClosed = "Intuit.Ctg.Wte.UseCase.Commands.TaxReturnClosed";
        public const string TransferTaxReturn = "Intuit.Ctg.Wte.UseCase.Commands.TransferTaxReturn";
    }

    /// <summary>Use-case event keys; each value is the constant's own full name.</summary>
    public static class UseCaseEvents
    {
        public const string LiveCommunityStatus = "Intuit.Ctg.Wte.UseCase.UseCaseEvents.LiveCommunityStatus";
        public const string TaxFormNavigatedEvent = "Intuit.Ctg.Wte.UseCase.UseCaseEvents.TaxFormNavigatedEvent";
        public const string UserEnteredFormsModeFromInterview = "Intuit.Ctg.Wte.UseCase.UseCaseEvents.UserEnteredFormsModeFromInterview";
        public const string UserExpandedSplitView = "Intuit.Ctg.Wte.UseCase.UseCaseEvents.UserExpandedSplitView";
    }
}
