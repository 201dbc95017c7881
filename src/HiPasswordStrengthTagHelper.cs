/*
 * Renders a labelled password strength readout. It shows a meter from 0 to Maximum when a score is
 * known, otherwise a localized no-data text, followed by an optional description.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-password-strength")]
public sealed class HiPasswordStrengthTagHelper : HiTagHelper {
    public int? Score { get; set; }
    public string Label { get; set; } = "Password strength";
    public int Maximum { get; set; } = 4;
    public string? Description { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        // A null Score passes these checks because lifted comparisons with null are false. Score 5
        // with Maximum 4 throws, Score null does not, and Maximum 0 always throws.
        if (Maximum < 1 || Score < 0 || Score > Maximum) throw new ArgumentOutOfRangeException(nameof(Score));
        Element(output, "div", "hi-password-strength"); output.Content.AppendHtml(HiHtml.Tag("span", null, Label));
        if (Score is { } score)
        {
            // The meter repeats Label as its aria-label, so it has an accessible name even though
            // the span beside it is not linked.
            var meter = HiHtml.Tag("meter", null, null); meter.Attributes["aria-label"] = Label; meter.Attributes["min"] = "0"; meter.Attributes["max"] = Maximum.ToString();
            meter.Attributes["value"] = score.ToString(); output.Content.AppendHtml(meter);
        } else output.Content.AppendHtml(HiHtml.Tag("span", null, new HiLocalizationService().GetText("NoData")));
        if (Description is not null) output.Content.AppendHtml(HiHtml.Tag("p", null, Description));
    }
}
