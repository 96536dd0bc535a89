namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Contract for child view models hosted inside another view model's content area.</summary>
public interface IComponentViewModel : IBaseViewModel
{
    /// <summary>Font size, in device-independent units, applied to the component's help content.</summary>
    double HelpFontSize { get; set; }

    /// <summary>Markdown content rendered as the component's help panel.</summary>
    string HelpContent { get; set; }
}
