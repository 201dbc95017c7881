/*
 * Renders a line chart by appending the output of HiChartHtml.Render, with the "line" kind, into a
 * container div.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-line-chart")]
public sealed class HiLineChartTagHelper : HiTagHelper
{
    /// <summary>
    /// Each instance gets a fresh id built from a GUID in N format, so two charts on one page get
    /// distinct ids unless Id is set.
    /// </summary>
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;
    public override void Process(TagHelperContext context, TagHelperOutput output)
    { Element(output, "div", "hi-chart-container"); output.Content.AppendHtml(HiChartHtml.Render(Id, "line", Model, Options, AccessibleSummary)); }
}
