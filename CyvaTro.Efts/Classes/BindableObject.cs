/*
 * Base for bindable types: derived setters call SetProperty, which stores a changed value and
 * raises PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CyvaTro.Efts.Classes;

[Serializable]
public abstract class BindableObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
    {
        // Equal values return false without storing or notifying.
        if (Equals(storage, value))
            return false;

        storage = value;

        if (propertyName is not null)
            OnPropertyChanged(propertyName);

        return true;
    }

    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Matches the handler signature so child notifications can be forwarded; the event's sender
    /// becomes this object.
    /// </summary>
    protected void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }
}
