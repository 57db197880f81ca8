/*
 * Models printable parameters in two levels. A ParameterGroup has a header, a group name and a
 * collection of PrintParameter items, and each item has a name, a value and a logo string. Every
 * setter stores the value and raises PropertyChanged with the matching property name. It raises it
 * even when the value is unchanged.
 */
using System.Collections.ObjectModel;

namespace ZALREVAN_UIP.Control
{
    public class ParameterGroup : INotifyBaseClass
    {
        #region Private Member varibales
        private string _header;
        private string _group;
        private ObservableCollection<PrintParameter> _parameters;
        #endregion

        #region Public Member varibales
        public string Header
        {
            get
            {
                return this._header;
            }

            set
            {
                this._header = value;
                OnPropertyChanged("Header");
            }
        }

        public string Group
        {
            get
            {
                return this._group;
            }

            set
            {
                this._group = value;
                OnPropertyChanged("Group");
            }
        }

        /// <summary>
        /// Null until assigned. Replacing the collection raises PropertyChanged here. Adding or
        /// removing items does not, and is reported only by the collection's own CollectionChanged
        /// event.
        /// </summary>
        public ObservableCollection<PrintParameter> PrintParameters
        {
            get
            {
                return this._parameters;
            }

            set
            {
                this._parameters = value;
                OnPropertyChanged("PrintParameters");
            }
        }
        #endregion
    }

    /// <summary>
    /// Each setter notifies with its own name, so a renamed property needs its string changed too,
    /// or bound views stop updating.
    /// </summary>
    public class PrintParameter : INotifyBaseClass
    {
        #region Private Member variables
        private string _name;
        private string _value;
        private string _logo;
        #endregion

        #region Public Member variables
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }

            set
            {
                this._value = value;
                OnPropertyChanged("Value");
            }
        }

        public string Logo
        {
            get
            {
                return this._logo;
            }

            set
            {
                this._logo = value;
                OnPropertyChanged("Logo");
            }
        }


        #endregion

    }
}
