/*
 * Base for settings entries; [InheritedExport] makes MEF export every subclass as SettingType, and
 * each subclass gets PageActivation and CurrentUser imported. The default Command is a new
 * RelayCommand on each read that shows View through PageActivation.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;

namespace CyvaTro.Abstract;

[InheritedExport]
public abstract class SettingType
{
    protected SettingType() { }

    // Type ordering, defaults to last
    public virtual int Order => 100;

    [Import]
    public IPageActivation PageActivation { get; set; }

    [Import]
    public ICurrentUser CurrentUser { get; set; }

    public abstract string Text { get; }

    public virtual string View { get; }

    // Can override for formatting, value converter,...
    public virtual ICommand Command => new RelayCommand(() => PageActivation.Show(View, null));

    public virtual bool IsVisible => true;
}
