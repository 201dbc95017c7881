/*
 * Renders a chart container and hands Id, Model, Options and the accessible summary to
 * HiChartHtml.Render with the sparkline kind, which produces all the inner markup.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders a dependency-light sparkline with an accessible summary.</summary>
[HtmlTargetElement("hi-sparkline")]
public sealed class HiSparklineTagHelper : HiTagHelper {
    public string Id { get; set; } = $"hi-chart-{Guid.NewGuid():N}";
    public ChartModel Model { get; set; } = new();
    public HiChartOptions Options { get; set; } = new();
    public string AccessibleSummary { get; set; } = string.Empty;

    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-chart-container");
        output.Content.AppendHtml(HiChartHtml.Render(Id, "sparkline", Model, Options, AccessibleSummary));
    }
}
