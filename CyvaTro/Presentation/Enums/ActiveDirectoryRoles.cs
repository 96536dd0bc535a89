namespace CyvaTro.Presentation.Enums {
  /// <summary>
  /// On Premise Active Directory App Roles
  /// </summary>
  public static class ActiveDirectoryRoles {
    /// <summary>
    /// Token Claim Key Name for App Roles
    /// </summary>
    public const string Roles = "roles";

    /// <summary>
    /// Admin Role
    /// </summary>
    public const string Administrator = "Admin";
  }
}
