/*
 * Renders a status section for an offline state: an optional icon, a heading that labels the
 * section, an optional description and reference code, the child content, then an optional retry
 * control. Child content is read before Element reshapes the output, and every part after that is
 * appended in display order.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-offline-state")]
public sealed class HiOfflineStateTagHelper : HiTagHelper
{
    /// <summary>
    /// Each instance gets a fresh GUID id by default, so two state blocks on one page get different
    /// ids; the heading id is built from it.
    /// </summary>
    public string Id { get; set; } = $"hi-state-{Guid.NewGuid():N}";
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public HiActionItem? RetryAction { get; set; }
    public bool Busy { get; set; }
    public string? CorrelationId { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var content = await output.GetChildContentAsync(); Element(output, "section", "hi-state");
        // aria-labelledby is Id plus "-title", which must match the heading id set below;
        // aria-busy renders as "true" or "false".
        var text = new HiLocalizationService(); output.Attributes.SetAttribute("role", "status"); output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant()); output.Attributes.SetAttribute("aria-labelledby", Id + "-title"); output.Attributes.SetAttribute("id", Id);
        // The icon renders only when HiUrlPolicy.IsSafeAsset accepts Icon, and its empty alt keeps
        // screen readers from announcing it.
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var icon = HiHtml.Tag("img", "hi-state-icon", null); icon.Attributes["src"] = Icon; icon.Attributes["alt"] = ""; output.Content.AppendHtml(icon); }
        // Without a Title, the heading falls back to the localized OfflineState text.
        var heading = HiHtml.Tag("h2", null, Title ?? text.GetText("OfflineState"));
        heading.Attributes["id"] = Id + "-title";
        output.Content.AppendHtml(heading);
        if (Description is not null)
            output.Content.AppendHtml(HiHtml.Tag("p", null, Description));
        if (CorrelationId is not null)
        {
            // The reference code sits in a code element after the localized "Reference: " label.
            var reference = HiHtml.Tag("p", "hi-state-correlation", text.GetText("Reference") + ": ");
            reference.InnerHtml.AppendHtml(HiHtml.Tag("code", null, CorrelationId));
            output.Content.AppendHtml(reference);
        }
        output.Content.AppendHtml(content);
        if (RetryAction is not null)
        {
            // A link is used only when the Href passes IsSafeLink and nothing blocks the action.
            // With Busy true, even an acceptable Href gives a button instead.
            var safe = HiUrlPolicy.IsSafeLink(RetryAction.Href) && !Busy && !RetryAction.Disabled;
            var button = HiHtml.Tag(safe ? "a" : "button", "hi-button hi-button-secondary", RetryAction.Label);
            if (button.TagName == "a") button.Attributes["href"] = RetryAction.Href;
            else { button.Attributes["type"] = "button"; button.Attributes["data-hi-action"] = RetryAction.Id; if (Busy || RetryAction.Disabled) button.Attributes["disabled"] = "disabled"; }
            output.Content.AppendHtml(button);
        }
    }
}
