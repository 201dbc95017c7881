/*
 * Renders a data grid as a focusable, labelled scroll region holding the table from HiGridHtml. A
 * "no data" note follows the table when the current page is empty, and pagination is placed after
 * the region. A separate column helper renders a single cell, as a header with the column label or
 * as a data cell with its value.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-data-grid-column")]
public sealed class HiDataGridColumnTagHelper : HiTagHelper
{
    /// <summary>
    /// This must be set whenever IsHeader is true, because the header branch reads Column.Label.
    /// </summary>
    public HiGridColumn Column { get; set; } = null!;
    public bool IsHeader { get; set; }
    public string? Value { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "td", "hi-data-cell");
        // The tag chosen here overrides the "td" passed to Element, so header cells become th.
        output.TagName = IsHeader ? "th" : "td";
        if (IsHeader) { output.Attributes.SetAttribute("scope", "col"); output.Content.Append(Column.Label); }
        else output.Content.Append(Value ?? string.Empty);
    }
}

[HtmlTargetElement("hi-data-grid")]
public sealed class HiDataGridTagHelper : HiTagHelper
{
    public string Caption { get; set; } = "Data";
    public GridResult<HiGridRow> Result { get; set; } = new();
    public GridQuery Query { get; set; } = new();
    public IReadOnlyList<HiGridColumn> Columns { get; set; } = [];
    public IReadOnlySet<string> SelectedKeys { get; set; } = new HashSet<string>();
    public string? Href { get; set; }
    public bool Selectable { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-table-scroll");
        // tabindex 0 lets keyboard users focus the region and scroll a wide table.
        output.Attributes.SetAttribute("tabindex", "0");
        output.Attributes.SetAttribute("role", "region");
        output.Attributes.SetAttribute("aria-label", Caption);
        output.Content.AppendHtml(HiGridHtml.Table(Caption, Result, Query, Columns, Href, SelectedKeys, Selectable));
        // The note depends on the items on this page only, not on TotalCount.
        if (Result.Items.Count == 0) output.Content.AppendHtml(HiHtml.Tag("p", null, new HiLocalizationService().GetText("NoData")));
        // Pagination goes into PostElement, so it renders outside the scroll region and is built
        // from the normalized query.
        output.PostElement.AppendHtml(HiGridHtml.Pagination(Query.Normalize(), Result.TotalCount, Result.HasMore, Result.NextCursor, Href));
    }
}
