using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DataUp.Excel.Common;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The metadata window: either the file metadata or the parameter metadata of the workbook.
    /// </summary>
    public class MetadataViewPaneViewModel : ViewModelBase
    {
        public MetadataViewPaneViewModel()
        {
            Parameters = new ObservableCollection<ParameterMetadataViewModel>();
            SaveCommand = new DelegateCommand(Save);
        }

        /// <summary>
        /// True when the window shows the parameter metadata, false for the file metadata.
        /// </summary>
        public bool IsParameterMetadata { get; set; }

        public MetadataListViewModel MetadataListViewModel { get; set; }

        public ObservableCollection<ParameterMetadataViewModel> Parameters { get; private set; }

        /// <summary>
        /// The units offered for a parameter.
        /// </summary>
        public List<string> StandardUnits { get; set; }

        public ICommand SaveCommand { get; private set; }

        public event EventHandler RequestClose;

        /// <summary>
        /// Closes the window for saving, unless a required file metadata value is empty.
        /// </summary>
        private void Save()
        {
            if (IsParameterMetadata || MetadataListViewModel.IsValid())
            {
                RequestClose.OnFire(this, EventArgs.Empty);
            }
        }
    }
}
