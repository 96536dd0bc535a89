/*
 * Message box abstraction for success, warning and error notices, plus a question whose answer
 * comes back as a bool.
 */
namespace CyvaTro.Abstract;

public interface IMessageBox
{
    void ShowSuccess(string text, string heading);

    void ShowWarning(string text, string heading);

    void ShowError(string text, string heading);

    bool AskQuestion(string text, string heading);
}
