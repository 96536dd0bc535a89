/*
 * Shows the operator which card layout to load in the printer, then moves on to the printing
 * dialog. The message is built once in the constructor from LayoutType in the shared
 * pre-enrollment data. NextCommand closes the host window through CloseAction before opening the
 * modal printing dialog.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Abstract;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Views.Printing;

namespace CyvaTro.UI.ViewModel;

[Export(typeof(CardLayoutViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class CardLayoutViewModel : ObservableObject
{
    private readonly IPreEnrollDataStore _preEnrollDataStore;
    private string _cardLayoutMessage;

    [ImportingConstructor]
    public CardLayoutViewModel(IPreEnrollDataStore preEnrollDataStore)
    {
        this._preEnrollDataStore = preEnrollDataStore;
        // Read once here, so later changes to LayoutType in the store do not change the message.
        CardLayoutMessage = $"The order being completed is for a {this._preEnrollDataStore.PreEnrollData.LayoutType}.  Please confirm you have loaded this card in the printer.";
    }

    public string CardLayoutMessage
    {
        get
        {
            return _cardLayoutMessage;
        }
        set
        {
            SetProperty(ref _cardLayoutMessage, value);
        }
    }

    public ICommand NextCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The hosting view must assign CloseAction before this command runs.
                    CloseAction.Invoke();
                    new CardPrintingDialog().ShowDialog();
                });
            }
        }
        public Action CloseAction { get; set; }
    }
