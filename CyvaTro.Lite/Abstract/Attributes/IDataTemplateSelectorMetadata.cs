namespace CyvaTro.Lite.Abstract.Attributes;

/// <summary>MEF metadata carrying the Control ViewModel type a DataTemplate selector should resolve.</summary>
public interface IDataTemplateSelectorMetadata
{
    /// <summary>The Control ViewModel type this selector is keyed to.</summary>
    Type ViewModelType { get; }
}
