/*
 * Renders a trend as an arrow hidden from assistive technology, then the trend text, then the
 * evaluation name in a visually hidden span for screen readers.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

[HtmlTargetElement("hi-trend-indicator")]
public sealed class HiTrendIndicatorTagHelper : HiTagHelper
{
    public string? TrendText { get; set; }
    public HiTrendDirection TrendDirection { get; set; }
    public HiTrendEvaluation Evaluation { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "span", "hi-trend");
        // SetAttribute replaces any existing class attribute with hi-trend plus is- and the
        // lowercased evaluation name.
        output.Attributes.SetAttribute(
            "class",
            "hi-trend is-" + Evaluation.ToString().ToLowerInvariant());
        // Up and Down get arrows; any other direction shows a dash.
        var arrow = HiHtml.Tag("span", null, TrendDirection switch
        {
            HiTrendDirection.Up => "↑",
            HiTrendDirection.Down => "↓",
            _ => "–"
        });
        arrow.Attributes["aria-hidden"] = "true";
        // Append encodes the trend text, and a null text adds nothing.
        output.Content.AppendHtml(arrow).Append(TrendText ?? string.Empty);
        output.Content.AppendHtml(
            HiHtml.Tag("span", "hi-visually-hidden", Evaluation.ToString()));
    }
}
