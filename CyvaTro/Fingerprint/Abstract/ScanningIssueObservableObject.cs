/*
 * Holds the content of a scanning-issue dialog: title, message, button captions and enable flags,
 * a result callback and the scanner involved. None of these properties raise change notifications,
 * and Close is left to subclasses.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Abstract;
namespace CyvaTro.Fingerprint.Abstract
{
    public abstract class ScanningIssueObservableObject : ObservableObject
    {
        public string? Title { get; set; }
        public string? Message { get; set; }
        public string? CancelText { get; set; }
        public string? AcceptText { get; set; }
        public IDialogResult? CloseDialog { get; set; }

        public bool CanCancel { get; set; }
        public bool CanAccept { get; set; }
        public FingercyvaTroner? Scanner { get; set; }
        public abstract void Close();
    }
}
