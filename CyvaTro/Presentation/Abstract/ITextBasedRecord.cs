using System.ComponentModel;
using System.Dynamic;

namespace CyvaTro.Presentation.Abstract
{
  /// <summary>
  /// Interface used on objects to retrieve values
  /// </summary>
  public interface ITextBasedRecord : IDynamicMetaObjectProvider, INotifyPropertyChanged
  {
    /// <summary>
    /// Gets an object based on a key.  The key closely resembles protocols and languages that use Fully-Qualified Subscript Notation (FQSN) such as VBScript or Python
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    object this[string propertyName]
    {
      // Both accessors are required, so implementations must support writes through the key as
      // well as reads.
      get;
      set;
    }

    /// <summary>
    /// Adds a new property on the object for serialization
    /// </summary>
    /// <param name="propertyName"></param>
    /// <param name="value"></param>
    void AddProperty(string propertyName, object value);
  }
}
