// Stand-in assembly setting for the host's use-case stand-ins (not the real library).
using System.Runtime.CompilerServices;

// The tests may replace TaxReturnUseCaseController.ShowFileDialog and UseCaseUi.AskPassword to answer the file and
// password dialogs, and set EntitlementService.IsPaid, which no code of the program sets.
[assembly: InternalsVisibleTo("TurboTax.Tests")]
