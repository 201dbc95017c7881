/*
 * Renders a gauge chart inside a chart container by passing the id, model, options and accessible
 * summary to the shared chart renderer, with the chart kind fixed to "gauge".
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-gauge-chart")]
public sealed class HiGaugeChartTagHelper : HiTagHelper {
    /// <summary>
    /// Each instance without an explicit Id gets a new GUID in "N" form (32 hex digits, no
    /// hyphens), so ids on one page stay distinct.
    /// </summary>
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-chart-container");
        output.Content.AppendHtml(HiChartHtml.Render(Id, "gauge", Model, Options, AccessibleSummary));
    }
}
