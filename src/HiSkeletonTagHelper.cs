/*
 * Renders a loading placeholder whose label is exposed both as aria-label and as
 * screen-reader-only text, while the bar elements are hidden from assistive technology.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders a decorative-only loading placeholder with named status and polite busy semantics.</summary>
[HtmlTargetElement("hi-skeleton")]
public sealed class HiSkeletonTagHelper : HiTagHelper {
    public int Lines { get; set; } = 3;
    public string? Label { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-skeleton");
        var label = Label ?? new HiLocalizationService().GetText("Loading");
        output.Attributes.SetAttribute("role", "status");
        output.Attributes.SetAttribute("aria-label", label);
        output.Attributes.SetAttribute("aria-busy", "true");
        output.Content.AppendHtml(HiHtml.Tag("span", "hi-sr-only", label));
        var lines = HiHtml.Tag("div");
        lines.Attributes["aria-hidden"] = "true";
        // Keeps the bar count between one and eight, so 0 renders one bar and 12 renders eight.
        var lineCount = Math.Clamp(Lines, 1, 8);
        for (var index = 0; index < lineCount; index++) {
            lines.InnerHtml.AppendHtml(HiHtml.Tag("div", "hi-skeleton-line"));
        } output.Content.AppendHtml(lines);
    }
}
