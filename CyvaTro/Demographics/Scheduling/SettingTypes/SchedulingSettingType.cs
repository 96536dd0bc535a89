/*
 * Describes a settings category labelled Scheduling Settings for both its text and its view, with
 * IsVisible false.
 */
using CyvaTro.Abstract;

namespace CyvaTro.Demographics.Scheduling.SettingTypes;

public class SchedulingSettingType : SettingType
{
	public override string Text
	{
		get
		{
			return "Scheduling Settings";
		}
	}

	public override string View
	{
		get
		{
			return "Scheduling Settings";
		}
	}

	public override bool IsVisible
	{
		get { return false; }
	}
}
