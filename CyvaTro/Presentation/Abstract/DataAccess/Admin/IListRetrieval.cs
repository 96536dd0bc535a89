using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin {
  /// <summary>
  /// IListRetrieval Interface
  /// </summary>
  public interface IListRetrieval {

    /// <summary>
    /// Updates the local Submittal files from the repository
    /// </summary>
    Task UpdateListAsync();
  }
}
