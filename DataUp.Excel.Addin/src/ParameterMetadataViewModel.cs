/*
 * Holds one parameter's six editable text fields for the metadata window. Each setter stores its
 * value and raises a property change under its own name so that bound fields refresh.
 * Controller.SaveMetadata reads all six back into a ParameterDetail.
 */
namespace DataUp.Excel.Addin
{
    /// <summary>
    /// The metadata of one parameter, as edited in the metadata window.
    /// </summary>
    public class ParameterMetadataViewModel : ViewModelBase
    {
        /// <summary>
        /// All six start null until set, and nothing here checks or trims them.
        /// </summary>
        string entityName, entityDescription, name, description, type, units;

        /// <summary>
        /// The string passed to OnNotifyPropertyChanged must match the property name exactly, or
        /// bindings to it will not refresh.
        /// </summary>
        public string EntityName
        {
            get { return entityName; }
            set
            {
                entityName = value;
                OnNotifyPropertyChanged("EntityName");
            }
        }

        public string EntityDescription
        {
            get { return entityDescription; }
            set
            {
                entityDescription = value;
                OnNotifyPropertyChanged("EntityDescription");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnNotifyPropertyChanged("Name");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnNotifyPropertyChanged("Description");
            }
        }

        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                OnNotifyPropertyChanged("Type");
            }
        }

        public string Units
        {
            get { return units; }
            set
            {
                units = value;
                OnNotifyPropertyChanged("Units");
            }
        }
    }
}
