/*
 * Renders a labelled progress element whose range is shifted so that Min maps to zero. Unless the
 * bar is indeterminate, it also sets a clamped value and shows a value/maximum readout.
 */
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.Globalization;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-progress-bar")]
public sealed class HiProgressBarTagHelper : HiTagHelper {
    public double Value { get; set; }
    public double Min { get; set; }
    public double Max { get; set; } = 100;
    public string Label { get; set; } = string.Empty;
    public bool Indeterminate { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-progress");
        if (!double.IsFinite(Min) || !double.IsFinite(Max) || !double.IsFinite(Value) || Max <= Min) throw new ArgumentOutOfRangeException(nameof(Max));
        // The range starts at zero: with Min 20, Max 120 and Value 70, max is "100" and value
        // becomes "50".
        var progress = HiHtml.Tag("progress", null, null); progress.Attributes["max"] = (Max - Min).ToString(CultureInfo.InvariantCulture); progress.Attributes["aria-label"] = Label;
        // Out-of-range values are clamped for the bar (Value 150 in that range gives 100), while
        // aria-valuetext keeps the raw value.
        if (!Indeterminate) { progress.Attributes["value"] = Math.Clamp(Value - Min, 0, Max - Min).ToString(CultureInfo.InvariantCulture); progress.Attributes["aria-valuetext"] = Value.ToString(); }
        output.Content.AppendHtml(HiHtml.Tag("span", null, Label)).AppendHtml(progress);
        // The readout shows raw Value and Max, not the shifted figures, for example "70 / 120".
        if (!Indeterminate) output.Content.AppendHtml(HiHtml.Tag("span", "hi-number", $"{Value} / {Max}"));
    }
}
