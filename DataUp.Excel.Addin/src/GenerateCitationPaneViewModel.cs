/*
 * Holds the citation window's state: the citation built from a workbook's file metadata by
 * MetadataSheet.GetCitation, and an Identifier. Identifier reads and writes the Identifier item of
 * that same list, and each write builds the citation again. OkCommand raises RequestClose, which
 * Controller hooks to the window's close handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DataUp.Excel.BizLogic;
using DataUp.Excel.Common;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The citation window: the citation made from the file metadata, and its identifier.
    /// </summary>
    public class GenerateCitationPaneViewModel : ViewModelBase
    {
        string citation;
        bool showIdentifier;

        public GenerateCitationPaneViewModel(List<MetadataDetail> fileMetadata)
        {
            FileMetadata = fileMetadata;
            // Built once here so the window opens with text; later rebuilds come only from the
            // Identifier setter.
            Citation = MetadataSheet.GetCitation(fileMetadata);
            ShowIdentifierCommand = new DelegateCommand(() => ShowIdentifier = true);
            OkCommand = new DelegateCommand(() => RequestClose.OnFire(this, EventArgs.Empty));
        }

        public List<MetadataDetail> FileMetadata { get; private set; }

        public string Citation
        {
            get { return citation; }
            set
            {
                citation = value;
                OnNotifyPropertyChanged("Citation");
            }
        }

        /// <summary>
        /// The identifier of the file metadata; editing it makes the citation again.
        /// </summary>
        public string Identifier
        {
            // Both accessors need an item named exactly Identifier, compared case-sensitively;
            // without one First throws InvalidOperationException.
            get { return FileMetadata.First(m => m.Name == "Identifier").Value; }
            set
            {
                FileMetadata.First(m => m.Name == "Identifier").Value = value;
                OnNotifyPropertyChanged("Identifier");
                // The citation is rebuilt after the change is announced, and its own setter raises
                // the Citation notification.
                Citation = MetadataSheet.GetCitation(FileMetadata);
            }
        }

        /// <summary>
        /// Whether the identifier panel is open.
        /// </summary>
        public bool ShowIdentifier
        {
            get { return showIdentifier; }
            set
            {
                showIdentifier = value;
                OnNotifyPropertyChanged("ShowIdentifier");
            }
        }

        public ICommand ShowIdentifierCommand { get; private set; }

        public ICommand OkCommand { get; private set; }

        public event EventHandler RequestClose;
    }
}
