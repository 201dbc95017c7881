/*
 * Validates the split size and side, then renders the caller's panes followed by a focusable
 * separator whose ARIA range mirrors the validated 20 to 80 bounds. The size is also published in
 * data-hi-size.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders a keyboard-resizable master/detail split panel.</summary>
[HtmlTargetElement("hi-split-panel")]
public sealed class HiSplitPanelTagHelper : HiTagHelper {
    public string Id { get; set; } = $"hi-split-{Guid.NewGuid():N}";
    public double Size { get; set; } = 40;
    /// <summary>Gets or sets the detail (second) pane side.</summary>
    public string Position { get; set; } = "end";
    public string ResizeLabel { get; set; } = "Resize panels";
    public bool Open { get; set; }
    public string? SelectedId { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        // Throws before any output is written, so NaN, infinities and values such as 15 or 85
        // never reach the markup.
        if (!double.IsFinite(Size) || Size is < 20 or > 80) {
            throw new ArgumentOutOfRangeException(nameof(Size));
        } if (Position is not ("start" or "end")) {
            throw new ArgumentOutOfRangeException(nameof(Position));
        } Element(output, "div", "hi-split-panel hi-split-" + Position + (Open ? " is-detail-open" : ""));
        output.Attributes.SetAttribute("id", Id);
        output.Attributes.SetAttribute("data-hi-split-panel", "true");
        // Invariant culture keeps 40.5 as 40.5 rather than a comma decimal in locales that use
        // one.
        output.Attributes.SetAttribute("data-hi-size", Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
        output.Content.AppendHtml(await output.GetChildContentAsync());
        var separator = HiHtml.Tag("div", "hi-split-separator");
        separator.Attributes["role"] = "separator"; separator.Attributes["tabindex"] = "0";
        separator.Attributes["aria-label"] = ResizeLabel; separator.Attributes["aria-orientation"] = "vertical";
        separator.Attributes["aria-valuemin"] = "20"; separator.Attributes["aria-valuemax"] = "80";
        separator.Attributes["aria-valuenow"] = Size.ToString(System.Globalization.CultureInfo.InvariantCulture);
        output.Content.AppendHtml(separator);
    }
}
