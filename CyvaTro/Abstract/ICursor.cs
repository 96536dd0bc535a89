/*
 * Switches the mouse cursor between a wait state and the arrow.
 */
namespace CyvaTro.Abstract;

public interface ICursor
{
    void Wait();

    void Arrow();
}
