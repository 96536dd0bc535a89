/*
 * Holds the choices and the selected code for the annotation options dialog. Initialize loads the
 * file's amp values plus a "None" entry under an empty key, the view writes the picked key into
 * AmpCode, and Ok reports true through CloseAction, which the owner must set before Ok runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Efts;

namespace CyvaTro.Fingerprint.ViewModel
{
    [Export( typeof( AnnotationOptionsDialogViewModel ) )]
    [PartCreationPolicy( System.ComponentModel.Composition.CreationPolicy.NonShared )]
    public class AnnotationOptionsDialogViewModel : ObservableValidator
    {
        private Dictionary<string, string> _ampCodes;

        private string _ampCode;

        public void Initialize( EftsFile eftsFile )
        {
            this.AmpCodes = eftsFile.Annotations.GetAmpValues();
            // Dictionary.Add throws on an existing key, so this expects GetAmpValues to return no
            // empty key; the empty key later means no annotation.
            this.AmpCodes.Add( string.Empty, "None" );
        }

        public Dictionary<string, string> AmpCodes
        {
            get { return _ampCodes; }
            set { SetProperty( ref _ampCodes, value ); }
        }

        public ICommand Ok
        {
            get
            {
                return new RelayCommand( () =>
                {
                    this.CloseAction( true );
                } );
            }
        }

        public Action<bool> CloseAction { get; set; }

        public string AmpCode
        {
            get => _ampCode;
            set => SetProperty( ref _ampCode, value );
        }
    }
}
