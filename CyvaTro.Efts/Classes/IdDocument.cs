/*
 * A bindable record of an identity document's number, dates, type, country and state, all held as
 * plain strings with no parsing or validation. Each setter stores the value and raises
 * PropertyChanged only when the new string differs from the old one. Bound views are notified with
 * the property's own name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CyvaTro.Efts.Classes
{
    public class IdDocument : INotifyPropertyChanged
    {
        private string _idNumber;
        private string _idIssueDate;
        private string _idExpirationDate;
        private string _idDocumentType;
        private string _idDocumentCountry;
        private string _idDocumentState;
        public IdDocument()
        {
            
        }
        
        public string IdNumber
        {
            get => _idNumber;
            set
            {
                // String != compares contents ordinally, so assigning an equal string raises no
                // event; null to null also raises nothing.
                if (_idNumber != value)
                {
                    _idNumber = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string IdIssueDate
        {
            get => _idIssueDate;
            set
            {
                if (_idIssueDate != value)
                {
                    _idIssueDate = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string IdExpirationDate
        {
            get => _idExpirationDate;
            set
            {
                if (_idExpirationDate != value)
                {
                    _idExpirationDate = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string IdDocumentType
        {
            get => _idDocumentType;
            set
            {
                if (_idDocumentType != value)
                {
                    _idDocumentType = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string IdDocumentCountry
        {
            get => _idDocumentCountry;
            set
            {
                if (_idDocumentCountry != value)
                {
                    _idDocumentCountry = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string IdDocumentState
        {
            get => _idDocumentState;
            set
            {
                if (_idDocumentState != value)
                {
                    _idDocumentState = value;
                    RaisePropertyChanged();
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, such as "IdNumber", so setters need
        /// not pass it.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when there are no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
