namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Non-generic view of a request to load a control VM of a known type into a host control.</summary>
public interface IControlParameters
{
    /// <summary>Concrete type of the control view model to instantiate.</summary>
    Type Type { get; set; }

    /// <summary>Markdown content to display on the host's help panel, if any.</summary>
    string HelpContent { get; set; }

    /// <summary>Whether the control should advance automatically after initializing.</summary>
    bool AutoNext { get; set; }
}
