/*
 * Renders a doughnut chart inside a hi-chart-container div by passing the id, model, options and
 * accessible summary to HiChartHtml.Render with the chart type doughnut.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-doughnut-chart")]
public sealed class HiDoughnutChartTagHelper : HiTagHelper
{
    /// <summary>
    /// A new GUID per instance gives each chart a distinct id when none is set.
    /// </summary>
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-chart-container");
        output.Content.AppendHtml(HiChartHtml.Render(Id, "doughnut", Model, Options, AccessibleSummary));
    }
}
