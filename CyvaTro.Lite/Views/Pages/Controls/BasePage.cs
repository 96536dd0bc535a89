using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Pages.Controls;

/// <summary>
/// The base control for a page in the Lite application.
/// </summary>
[InheritedExport]
public class BasePage : UserControl;
