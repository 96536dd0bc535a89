/*
 * View model for an on-screen keyboard. The rows of keys are built from comma-separated resource
 * strings, and each key press comes in through SelectedValue, which edits the typed text in Value.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.Lite.ViewModel.Shared.Input;

public class KeyboardControlViewModel : ObservableObject
{
	private bool _isUppercase;
	private string _value;
	private string _selectedValue;

	public KeyboardControlViewModel()
	{
		// Every row is uppercased after splitting, and a Delete key is added to the end of the
		// bottom row.
		NumberRow = Properties.Resources.KeyboardControl_Numbers.ToUpper().Split(',').ToList();
		CharacterRowTop = Properties.Resources.KeyboardControl_CharactersTop.ToUpper().Split(',').ToList();
		CharacterRowMiddle = Properties.Resources.KeyboardControl_CharactersMiddle.ToUpper().Split(',').ToList();
		CharacterRowBottom = Properties.Resources.KeyboardControl_CharactersBottom.ToUpper().Split(',').ToList();
		CharacterRowBottom.Add(Properties.Resources.KeyboardControl_Delete.ToUpper());
	}

	public string Value
	{
		get => _value;
		set => SetProperty(ref _value, value);
	}
	public string SelectedValue
	{
		get => _selectedValue;
		set
		{
			// Delete trims the last character (for example "AB" becomes "A"), and an empty value
			// stays empty. Shift only flips the case flag. Neither of these updates SelectedValue.
			if (value.ToUpper() == Properties.Resources.KeyboardControl_Delete.ToUpper()) {
				Value = !string.IsNullOrEmpty(Value) ? Value[..^1] : string.Empty;
			}
			else if (value.ToUpper() == Properties.Resources.KeyboardControl_Shift.ToUpper()) {
				_isUppercase = !_isUppercase;
			}
			else {
				// Appending to a null Value gives just the key text, so the first key press needs
				// no setup.
				Value = _isUppercase ? Value + value.ToUpper() : Value + value;
				SetProperty(ref _selectedValue, value);
			}
		}
	}
	public List<string> NumberRow { get; set; }
	public List<string> CharacterRowTop { get; set; }
	public List<string> CharacterRowMiddle { get; set; }
	public List<string> CharacterRowBottom { get; set; }
}
