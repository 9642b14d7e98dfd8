using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DataUp.Excel.BizLogic;

namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The file metadata fields, as edited in the metadata window and the post wizard.
    /// </summary>
    public class MetadataListViewModel : ViewModelBase
    {
        public MetadataListViewModel(IEnumerable<MetadataDetail> items)
        {
            Items = new ObservableCollection<MetadataDetail>(items);
        }

        public ObservableCollection<MetadataDetail> Items { get; private set; }

        /// <summary>
        /// True when every required field has a value.
        /// </summary>
        public bool IsValid()
        {
            return Items.Where(item => item.IsRequired).All(item => !string.IsNullOrWhiteSpace(item.Value));
        }
    }
}
