/*
 * Renders a circular progress ring as an SVG track plus an arc, paired with a visually hidden
 * native progress element that screen readers can use. The value is scaled to a 0 to 100 percent
 * that drives both the arc length and the progress value. In indeterminate mode the arc uses a
 * fixed dash, and both the value and the numeric readout are left out.
 */
using System.Globalization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-circular-progress")]
public sealed class HiCircularProgressTagHelper : HiTagHelper
{
    public double Value { get; set; }
    public double Max { get; set; } = 100;
    public double Min { get; set; }
    public string Label { get; set; } = "Progress";
    public bool Indeterminate { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        // Non-finite bounds or a range with Max at or below Min are rejected up front, which also
        // keeps the division below from dividing by zero or a negative span.
        if (!double.IsFinite(Value) || !double.IsFinite(Min) || !double.IsFinite(Max) || Max <= Min) throw new ArgumentOutOfRangeException(nameof(Max));
        Element(output, "div", "hi-circular-progress");
        // For Value 30 with Min 0 and Max 60, the result is 50. Value 80 would give 133.3, which
        // is clamped to 100. Invariant culture keeps the decimal point a dot.
        var bounded = Math.Clamp((Value - Min) / (Max - Min) * 100, 0, 100).ToString(CultureInfo.InvariantCulture);
        var svg = HiHtml.Tag("svg");
        svg.Attributes["viewBox"] = "0 0 100 100"; svg.Attributes["aria-hidden"] = "true"; svg.Attributes["focusable"] = "false";
        foreach (var role in new[] { "hi-progress-track", "hi-progress-arc" })
        {
            var circle = HiHtml.Tag("circle", role);
            circle.Attributes["cx"] = "50"; circle.Attributes["cy"] = "50"; circle.Attributes["r"] = "40";
            // pathLength 100 makes the dash length equal the percent, so "50 100" draws half the
            // ring. Indeterminate mode shows a fixed quarter arc instead.
            if (role == "hi-progress-arc") { circle.Attributes["pathLength"] = "100"; circle.Attributes["stroke-dasharray"] = Indeterminate ? "25 75" : bounded + " 100"; }
            svg.InnerHtml.AppendHtml(circle);
        }
        var progress = HiHtml.Tag("progress", "hi-visually-hidden");
        progress.Attributes["aria-label"] = Label; progress.Attributes["max"] = "100";
        // The progress max is fixed at 100 to match the scaled value, while aria-valuetext carries
        // the raw Value.
        if (!Indeterminate) { progress.Attributes["value"] = bounded; progress.Attributes["aria-valuetext"] = Value.ToString(); }
        output.Content.AppendHtml(HiHtml.Tag("span", null, Label)).AppendHtml(svg).AppendHtml(progress);
        // The readout shows raw Value and Max, not the percent.
        if (!Indeterminate) output.Content.AppendHtml(HiHtml.Tag("span", "hi-number", $"{Value} / {Max}"));
    }
}
