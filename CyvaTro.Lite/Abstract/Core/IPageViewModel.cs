namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Contract for the view models shown as a page of the main window.</summary>
public interface IPageViewModel : IComponentViewModel
{
}
