namespace CyvaTro.Lite.ViewModel.Pages;

/// <summary>Logical date components used by the date-entry subcomponent on the authentication page.</summary>
public enum RegistrationAuthenticationDateSegments
{
    /// <summary>The day-of-month segment.</summary>
    Day,

    /// <summary>The month segment.</summary>
    Month,
}
