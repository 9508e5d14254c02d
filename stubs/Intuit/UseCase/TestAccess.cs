// Stand-in assembly setting for the host's use-case stand-ins (not the real library).
using System.Runtime.CompilerServices;

// The tests may replace TaxReturnUseCaseController.ShowFileDialog to answer the file dialogs.
[assembly: InternalsVisibleTo("TurboTax.Tests")]
