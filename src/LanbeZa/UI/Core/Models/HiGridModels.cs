/*
 * Defines what a grid asks for and what it gets back. A GridQuery holds page, size, cursor, sorts
 * and filters, and a GridResult holds items with a total and continuation hints; each row is a
 * keyed map of column values.
 */
using LanbeZa.UI.Core.Enums;

namespace LanbeZa.UI.Core.Models;

public sealed record GridQuery
{
    public int Page { get; init; } = 1;
    public int PageSize { get; init; } = 25;
    public string? Cursor { get; init; }
    /// <summary>
    /// Read in list order; the example controller treats the first entry as the primary sort.
    /// </summary>
    public IReadOnlyList<GridSort> Sorts { get; init; } = [];
    public IReadOnlyList<GridFilter> Filters { get; init; } = [];

    /// <summary>A copy with Page at least 1 and PageSize within 1..maxPageSize.</summary>
    public GridQuery Normalize(int maxPageSize = 100) =>
        this with { Page = Math.Max(1, Page), PageSize = Math.Clamp(PageSize, 1, maxPageSize) };
}

public sealed class GridSort
{
    public string Field { get; set; } = string.Empty;
    public HiSortDirection Direction { get; set; }
}

public sealed class GridFilter
{
    public string Field { get; set; } = string.Empty;
    public string? Value { get; set; }
}

public sealed class GridResult<T>
{
    public IReadOnlyList<T> Items { get; set; } = [];
    public long? TotalCount { get; set; }
    public bool HasMore { get; set; }
    public string? NextCursor { get; set; }
}

public sealed class HiGridRow
{
    public string Key { get; set; } = string.Empty;
    /// <summary>
    /// Looked up by column Key; the grid test renders a missing key as an empty cell.
    /// </summary>
    public IReadOnlyDictionary<string, string?> Values { get; set; } = new Dictionary<string, string?>();
}

public sealed class HiGridColumn
{
    public string Key { get; set; } = string.Empty;
    public string Label { get; set; } = string.Empty;
    public bool Sortable { get; set; }
}
