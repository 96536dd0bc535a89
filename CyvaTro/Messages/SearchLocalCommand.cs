/*
 * Local search actions: View is 0 and the default value, and Edit is 1.
 */
namespace CyvaTro.Messages;

public enum SearchLocalCommand
{
    View,

    Edit
}
