/*
 * Wraps a bar chart in a container div and hands the id, model, options and summary to the shared
 * chart renderer with the kind fixed to "bar".
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-bar-chart")]
public sealed class HiBarChartTagHelper : HiTagHelper
{
    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each instance gets a distinct default
    /// id unless one is supplied.
    /// </summary>
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-chart-container");
        output.Content.AppendHtml(HiChartHtml.Render(Id, "bar", Model, Options, AccessibleSummary));
    }
}
