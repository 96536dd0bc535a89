using System.Collections.Generic;

namespace CyvaTro.Presentation.Models
{
  /// <summary>
  /// One page of a list.
  /// </summary>
  public class PagingList<T>
  {
    public int PageNumber { get; set; }

    public int PageCount { get; set; }

    public int TotalCount { get; set; }

    /// <summary>
    /// Starts as an empty list, so Items is not null until it is assigned.
    /// </summary>
    public List<T> Items { get; set; } = new List<T>();
  }
}
