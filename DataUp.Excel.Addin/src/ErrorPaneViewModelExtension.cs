/*
 * Turns a flat list of validation errors into the per-sheet grouping shown in the error pane.
 * Errors are first merged into one ErrorDetailViewModel per control name and sheet, with their
 * cell addresses joined. Those entries are then sorted into one SheetViewModel per name in the
 * sheets argument. The pane's SheetDetails collection is replaced only after the whole new list is
 * built. Nothing changes when the pane or the error list is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataUp.Excel.BizLogic;
using System.Windows;
using System.ComponentModel;

namespace DataUp.Excel.Addin
{
    public static class ErrorPaneViewModelExtension
    {
        public static void Update(this ErrorPaneViewModel errorPaneViewModel, IEnumerable<ErrorDetail> errors, IEnumerable<string> sheets)
        {
            if (errorPaneViewModel != null && errors != null)
            {
                List<ErrorDetailViewModel> errorsViewModels = new List<ErrorDetailViewModel>();
                // Remove-all is enabled whenever there is at least one error.
                errorPaneViewModel.EnableRemoveAll = (errors.Count() > 0);
                // Distinct compares the control and sheet names by value, so several errors for
                // one control on one sheet yield a single entry.
                var groups = errors.Select(err => Tuple.Create(err.ControlName, err.SheetName)).Distinct();
                foreach (var item in groups)
                {
                    var controlName = item.Item1;
                    var sheetName = item.Item2;
                    var groupErrors = errors.Where(err => err.ControlName == controlName && string.Compare(err.SheetName, sheetName, true) == 0);
                    // For example, errors at $A$1 and $B$2 give ErrorAddress "$A$1,$B$2" and
                    // DisplayErrorAddress "A1,B2". The other fields come only from the first error
                    // of the group.
                    string addresses = string.Join(",", groupErrors.Select(err => err.ErrorAddress));
                    var firstError = groupErrors.FirstOrDefault();
                    errorsViewModels.Add(new ErrorDetailViewModel()
                    {
                        
                        Error = firstError.Error,
                        Category = firstError.Category,
                        Title = firstError.ControlName.Replace("$",""),
                        Description = firstError.Description,
                        Recommendation = firstError.Recommendation,
                        ErrorAddress = addresses,
                        DisplayErrorAddress = addresses.Replace("$",""),
                        SheetName = firstError.SheetName,
                        IsRemovable = firstError.IsRemovable
                    });
                }                
                List<SheetViewModel> sheetErrors = new List<SheetViewModel>();
                foreach (var item in sheets)
                {                    
                    // Sheets are matched ignoring case, and OrderByDescending puts removable
                    // entries first. Errors on sheets not named in sheets are dropped. A sheet
                    // with no errors still gets an entry with a count of 0.
                    var errorsInASheet =  errorsViewModels.Where(error=>string.Compare(error.SheetName,item,true) == 0).OrderByDescending(error => error.IsRemovable);                    
                    SheetViewModel sheet = new SheetViewModel
                    {
                        SheetName = item,
                        TotalErrorCount = errorsInASheet.Count()
                    };
                    foreach (var error in errorsInASheet)
                    {
                        sheet.Errors.Add(error);
                    }
                    sheetErrors.Add(sheet);
                }
                errorPaneViewModel.SheetDetails.Clear();
                foreach (var item in sheetErrors)
                {
                    errorPaneViewModel.SheetDetails.Add(item);
                }
            }
        }
    }
}
