/*
 * Describes a shared busy indicator: visibility, text, message and progress, advanced step by step
 * through Current and Count.
 */
namespace CyvaTro.Abstract;

public interface IBusyViewModel
{
    bool Visible { get; set; }
    string Text { get; set; }
    string Message { get; set; }
    double Progress { get; set; }
    bool IsIndeterminate { get; set; }
    int Current { get; set; }
    int Count { get; set; }

    void Initialize();
    void Increment();
}
