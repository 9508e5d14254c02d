/*
 * Builds the list of K1 attribute validation rows for display. In design mode it shows two fixed
 * sample rows. Otherwise it parses text read from a resolved print service into id/result pairs.
 * Setting Results raises a change notification.
 */
using System;
using System.Collections.ObjectModel;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Map.ViewModel;
using Intuit.Ctg.Wte.Service.Print;

namespace TurboTax.ViewModel;

public class ValidateK1AttribsViewModel : ViewModelBase
{
	private ObservableCollection<K1AttribsValidationResult> myResults = new ObservableCollection<K1AttribsValidationResult>();

	public ObservableCollection<K1AttribsValidationResult> Results
	{
		get
		{
			return myResults;
		}
		set
		{
			myResults = value;
			OnPropertyChanged("Results");
		}
	}

	public ValidateK1AttribsViewModel()
	{
		if (base.IsInDesignMode)
		{
			LoadDesignDate();
		}
		else
		{
			LoadRunTimeData();
		}
	}

	private void LoadDesignDate()
	{
		ObservableCollection<K1AttribsValidationResult> observableCollection = new ObservableCollection<K1AttribsValidationResult>();
		observableCollection.Add(new K1AttribsValidationResult("S2012US1065", "All OK."));
		observableCollection.Add(new K1AttribsValidationResult("S2012US1120S", "All OK."));
		Results = observableCollection;
	}

	private void LoadRunTimeData()
	{
		ObservableCollection<K1AttribsValidationResult> observableCollection = new ObservableCollection<K1AttribsValidationResult>();
		string validationResults = string.Empty;
		// When no service resolves, the text stays empty and the single error row below is shown.
		IPdfPrintService pdfPrintService = Ioc.TryResolve<IPdfPrintService>();
		if (pdfPrintService != null)
		{
			validationResults = pdfPrintService.K1AttribValidationResult;
		}
		if (!string.IsNullOrEmpty(validationResults))
		{
			// Entries are split on '~' and each is read as "id:result", so "A:OK~B:Error x" gives
			// two rows. An entry without exactly one colon, including a result that itself
			// contains ':', is dropped.
			string[] formSetResults = validationResults.Split('~');
			foreach (string formSetResult in formSetResults)
			{
				string[] idAndResult = formSetResult.Split(':');
				if (idAndResult.Length == 2)
				{
					observableCollection.Add(new K1AttribsValidationResult(idAndResult[0], idAndResult[1]));
				}
			}
		}
		else
		{
			// The message contains "Error", so HasError is true for this row.
			observableCollection.Add(new K1AttribsValidationResult("Error", "Error - Could not validate K1 Attributes.\nPlease open/create a tax return and then try again."));
		}
		Results = observableCollection;
	}
}
