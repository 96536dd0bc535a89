/*
 * Request and reply shapes for a DataTables server-side table: PaginationInfo brings the draw
 * counter, a Start/Length page window, Order entries that point into Columns by index, and an
 * optional search tree; PaginationResult answers with one page of rows. SearchBuilder and
 * Criterion nest inside each other, and SearchBuilder is read and written through
 * SearchBuilderConverter.
 */
using System.Text.Json.Serialization;
using CyvaTro.Integration.Common.JsonConverter;

namespace CyvaTro.Integration.Common.Models.Pagination;

/// <summary>
/// A server-side table request (DataTables): ordering, columns and the search builder.
/// </summary>
public class PaginationInfo
{
    public int Draw { get; set; }

    public int Start { get; set; }

    public int Length { get; set; }

    public Order[] Order { get; set; } = [];

    public Column[] Columns { get; set; } = [];

    public SearchBuilder? SearchBuilder { get; set; }
}

public class Order
{
    public int Column { get; set; }

    public string Dir { get; set; } = "asc";
}

public class Column
{
    public string Data { get; set; } = string.Empty;
}

[JsonConverter(typeof(SearchBuilderConverter))]
public class SearchBuilder
{
    public string Logic { get; set; } = "AND";

    public Criterion[] Criteria { get; set; } = [];
}

public class Criterion
{
    public string? Condition { get; set; }

    public string? Value1 { get; set; }

    public string? Value2 { get; set; }

    public string? OrigData { get; set; }

    public SearchBuilder? SearchBuilder { get; set; }
}

public class PaginationResult<T>
{
    /// <summary>
    /// Echoes the request's Draw so the client can pair each reply with its request.
    /// </summary>
    public int Draw { get; set; }

    public int RecordsTotal { get; set; }

    public int RecordsFiltered { get; set; }

    public T[] Data { get; set; } = [];
}
