/*
 * Wraps pagination markup from HiGridHtml.Pagination in a container div. The query passed along is
 * first normalized with the argument 100, together with the total count, more flag, cursor and
 * link.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-pagination")]
public sealed class HiPaginationTagHelper : HiTagHelper {
    public GridQuery Query { get; set; } = new();
    public long? TotalCount { get; set; }
    public bool HasMore { get; set; }
    public string? NextCursor { get; set; }
    public string? Href { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) { Element(output, "div", "hi-pagination-container"); output.Content.AppendHtml(HiGridHtml.Pagination(Query.Normalize(100), TotalCount, HasMore, NextCursor, Href)); }
}
