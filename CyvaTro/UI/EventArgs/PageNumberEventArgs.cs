/*
 * Event data carrying a page number that handlers can also change after construction.
 */
namespace CyvaTro.UI.EventArgs
{
    public class PageNumberEventArgs(int pageNumber) : System.EventArgs
    {
        public int PageNumber { get; set; } = pageNumber;
    }
}
