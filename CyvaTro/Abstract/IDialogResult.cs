/*
 * Receives the boolean result of a dialog when a button is pressed.
 */
namespace CyvaTro.Abstract;

public interface IDialogResult
{
    void ButtonPressed(bool dialogResult);
}
