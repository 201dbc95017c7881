/*
 * Renders a loading status section. In order it holds an optional icon, a heading that labels the
 * section, an optional description, a hidden loading indicator, an optional reference code, the
 * tag's own child content and an optional retry control. Child content is read first and appended
 * after the generated parts. The section id and heading id are both derived from Id.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-loading-state")]
public sealed class HiLoadingStateTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-state-{Guid.NewGuid():N}"; public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public HiActionItem? RetryAction { get; set; }
    public bool Busy { get; set; } public string? CorrelationId { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var content = await output.GetChildContentAsync();
        Element(output, "section", "hi-state");
        var text = new HiLocalizationService();
        // aria-labelledby and the heading id use the same suffix. For example, Id "sync" gives the
        // section id "sync" and the heading id "sync-title", so the label reference resolves.
        output.Attributes.SetAttribute("role", "status"); output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant()); output.Attributes.SetAttribute("aria-labelledby", Id + "-title"); output.Attributes.SetAttribute("id", Id);
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var image = HiHtml.Tag("img", "hi-state-icon"); image.Attributes["src"] = Icon; image.Attributes["alt"] = ""; output.Content.AppendHtml(image); }
        // Without a Title, the heading uses the localized "Loading" text.
        var heading = HiHtml.Tag("h2", null, Title ?? text.GetText("Loading")); heading.Attributes["id"] = Id + "-title"; output.Content.AppendHtml(heading);
        if (Description is not null) output.Content.AppendHtml(HiHtml.Tag("p", null, Description));
        var indicator = HiHtml.Tag("div", "hi-loading-indicator"); indicator.Attributes["aria-hidden"] = "true"; output.Content.AppendHtml(indicator);
        // The localized "Reference" label is followed by a colon, then the correlation id inside a
        // code element.
        if (CorrelationId is not null) { var reference = HiHtml.Tag("p", "hi-state-correlation", $"{text.GetText("Reference")}: "); reference.InnerHtml.AppendHtml(HiHtml.Tag("code", null, CorrelationId)); output.Content.AppendHtml(reference); }
        output.Content.AppendHtml(content);
        if (RetryAction is { } action)
        {
            // The retry control is a link only when its Href passes IsSafeLink and neither the
            // state is busy nor the action disabled. Otherwise it is a button that carries the
            // action's Id in data-hi-action and is disabled if either flag is set.
            var button = HiHtml.Tag(HiUrlPolicy.IsSafeLink(action.Href) && !Busy && !action.Disabled ? "a" : "button", "hi-button hi-button-secondary", action.Label);
            if (button.TagName == "a") button.Attributes["href"] = action.Href; else { button.Attributes["type"] = "button"; button.Attributes["data-hi-action"] = action.Id; if (Busy || action.Disabled) button.Attributes["disabled"] = "disabled"; }
            output.Content.AppendHtml(button);
        }
    }
}
