/*
 * Renders a pie chart in a container div by passing its id, model, options and accessible summary
 * to HiChartHtml.Render with the kind "pie". The default id gets a new GUID for each instance.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-pie-chart")]
public sealed class HiPieChartTagHelper : HiTagHelper {
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;
    public override void Process(TagHelperContext context, TagHelperOutput output) { Element(output, "div", "hi-chart-container"); output.Content.AppendHtml(HiChartHtml.Render(Id, "pie", Model, Options, AccessibleSummary)); }
}
