/*
 * Renders a KPI card as an article tagged with its severity. The label and value come before any
 * child content, and a no-data hint, the trend, a timestamp and a stale marker come after it, each
 * only when its value applies.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-kpi-card")]
public class HiKpiCardTagHelper : HiTagHelper {
    public string Label { get; set; } = string.Empty;
    public string? ValueText { get; set; }
    public string? Unit { get; set; }
    public string? Icon { get; set; }
    public HiSeverity Severity { get; set; }
    public DateTimeOffset? Timestamp { get; set; }
    public bool IsStale { get; set; }
    public string? TrendText { get; set; }
    public HiTrendDirection TrendDirection { get; set; }
    public HiTrendEvaluation Evaluation { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "article", "hi-card hi-kpi-card"); output.Attributes.SetAttribute("data-hi-severity", Severity.ToString().ToLowerInvariant());
        output.PreContent.AppendHtml(HiHtml.Tag("h3", "hi-kpi-label", Label));
        // With no value the card shows an em dash. The unit is appended after a space even when
        // null, so "42" with unit "ms" gives "42 ms" and with no unit gives "42 ".
        output.PreContent.AppendHtml(HiHtml.Tag("p", "hi-kpi-value hi-number", (ValueText ?? "—") + " " + Unit));
        // Visually hidden text gives screen readers a spoken "no data" in place of the dash.
        if (ValueText is null) output.PostContent.AppendHtml(HiHtml.Tag("span", "hi-visually-hidden", "Brak danych / No data"));
        if (TrendText is not null) output.PostContent.AppendHtml(HiHtml.Tag("span", "hi-trend is-" + Evaluation.ToString().ToLowerInvariant(), TrendText));
        // The visible text uses the current culture's "g" format, while the datetime attribute
        // uses the round-trip "O" format for machine reading.
        if (Timestamp is not null) { var time = HiHtml.Tag("time", null, Timestamp.Value.ToString("g")); time.Attributes["datetime"] = Timestamp.Value.ToString("O"); output.PostContent.AppendHtml(time); }
        if (IsStale) output.PostContent.AppendHtml(HiHtml.Tag("span", "hi-status", "Stale / Nieaktualne"));
    }
}
