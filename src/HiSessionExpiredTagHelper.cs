/*
 * Renders a sectioned alert for an expired session: an optional icon, a heading that labels the
 * section, an optional description and correlation reference, the caller's child content, and an
 * optional retry control. The heading id is derived from Id so that aria-labelledby on the section
 * resolves to it. Busy feeds both aria-busy and whether the retry control is active.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders the default session-expired replacement UI.</summary>
[HtmlTargetElement("hi-session-expired")]
public sealed class HiSessionExpiredTagHelper : HiTagHelper {
    /// <summary>
    /// Each instance gets a fresh GUID in N format, 32 hex digits without hyphens, so two regions
    /// on one page do not collide unless Id is set explicitly.
    /// </summary>
    public string Id { get; set; } = $"hi-state-{Guid.NewGuid():N}";
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public HiActionItem? RetryAction { get; set; }
    public bool Busy { get; set; }
    public string? CorrelationId { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        var content = await output.GetChildContentAsync();
        Element(output, "section", "hi-state");
        var text = new HiLocalizationService();
        output.Attributes.SetAttribute("role", "alert");
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant());
        output.Attributes.SetAttribute("aria-labelledby", Id + "-title");
        output.Attributes.SetAttribute("id", Id);
        if (HiUrlPolicy.IsSafeAsset(Icon)) {
            var image = HiHtml.Tag("img", "hi-state-icon");
            image.Attributes["src"] = Icon!;
            image.Attributes["alt"] = "";
            output.Content.AppendHtml(image);
        }
        var title = HiHtml.Tag("h2", text: Title ?? text.GetText("SessionExpired"));
        title.Attributes["id"] = Id + "-title";
        output.Content.AppendHtml(title);
        if (Description != null) {
            output.Content.AppendHtml(HiHtml.Tag("p", text: Description));
        }
        if (CorrelationId != null) {
            var reference = HiHtml.Tag("p", "hi-state-correlation", text.GetText("Reference") + ": ");
            reference.InnerHtml.AppendHtml(HiHtml.Tag("code", text: CorrelationId));
            output.Content.AppendHtml(reference);
        }
        output.Content.AppendHtml(content);
        if (RetryAction != null) {
            // A link is used only when Href passes IsSafeLink and the action is neither busy nor
            // disabled. For example, a valid Href with Busy true yields a disabled button instead.
            var button = HiHtml.Tag(HiUrlPolicy.IsSafeLink(RetryAction.Href) && !Busy && !RetryAction.Disabled ? "a" : "button", "hi-button hi-button-secondary", RetryAction.Label);
            if (button.TagName == "a") {
                button.Attributes["href"] = RetryAction.Href!;
            } else {
                button.Attributes["type"] = "button";
                button.Attributes["data-hi-action"] = RetryAction.Id!;
                if (Busy || RetryAction.Disabled) {
                    button.Attributes["disabled"] = "disabled";
                }
            }
            output.Content.AppendHtml(button);
        }
    }
}
