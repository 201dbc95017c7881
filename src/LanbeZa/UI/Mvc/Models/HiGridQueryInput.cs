/*
 * Binds grid paging, cursor, sort and filter fields from a request, defaulting to page 1 of 25
 * rows, and ToQuery turns them into a GridQuery normalized with limit 100.
 */
using LanbeZa.UI.Core.Models;

namespace LanbeZa.UI.Mvc.Models;

public sealed class HiGridQueryInput
{
    public int Page { get; set; }=1;
    public int PageSize { get; set; }=25;
    public string? Cursor { get; set; }
    public List<GridSort> Sorts { get; set; } = new();
    public List<GridFilter> Filters { get; set; } = new();
    public GridQuery ToQuery()=>new GridQuery{Page=Page,PageSize=PageSize,Cursor=Cursor,
        Sorts=Sorts.ToArray(),Filters=Filters.ToArray()}.Normalize(100);
}
