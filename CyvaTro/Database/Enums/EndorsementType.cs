// ReSharper disable once CheckNamespace

namespace CyvaTro.Database.Enums;

/// <summary>
/// Default underlying values: ThirdPartyWaiver is 0 and VulnerableSector is 1.
/// </summary>
public enum EndorsementType
{
	ThirdPartyWaiver,
	VulnerableSector
}
