/*
 * Holds one form set's validation text; HasError is true when that text contains the
 * case-sensitive substring "Error".
 */
namespace TurboTax.ViewModel;

public class K1AttribsValidationResult
{
	public string FormSetId { get; set; }

	public string ValidationResult { get; set; }

	public bool HasError => ValidationResult.Contains("Error");

	public K1AttribsValidationResult(string formsetId = "", string validationResult = "")
	{
		FormSetId = formsetId;
		ValidationResult = validationResult;
	}
}
