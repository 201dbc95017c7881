/*
 * Renders a heatmap in the same way as the gauge helper: a chart container whose content comes
 * from the shared chart renderer, called with kind "heatmap".
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-heatmap")]
public sealed class HiHeatmapTagHelper : HiTagHelper {
    /// <summary>
    /// Without an explicit Id, a fresh GUID in "N" form is used, so two heatmaps on one page never
    /// share an id.
    /// </summary>
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-chart-container");
        output.Content.AppendHtml(HiChartHtml.Render(Id, "heatmap", Model, Options, AccessibleSummary));
    }
}
