/*
 * Pairs a card layout name with its enabled flag. The empty constructor leaves Name null and
 * Enabled false.
 */
namespace CyvaTro.Printing.Models
{
    [Serializable]
    public class LayoutItem
    {
        public LayoutItem()
        {

        }

        public LayoutItem(string name, bool enabled)
        {
            Name = name;
            Enabled = enabled;
        }

        public string Name { get; set; }

        public bool Enabled { get; set; }
    }
}
