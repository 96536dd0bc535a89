using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Channeling {
  /// <summary> 
  /// IListRetrieval Interface for Channeling
  /// </summary>
  public interface IListRetrieval {
    /// <summary>
    /// Updates the office list in the local SQLite store
    /// </summary>
    Task UpdateListAsync();
  }
}
