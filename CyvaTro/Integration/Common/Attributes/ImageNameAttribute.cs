/*
 * Attribute for fields only, carrying a name string that is set by the constructor and can be
 * changed afterward.
 */
namespace CyvaTro.Integration.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ImageNameAttribute : Attribute
    {
        public string Name { get; set; }

        public ImageNameAttribute(string name)
        {
            Name = name;
        }
    }
}
