/*
 * Renders a maintenance status section containing an optional icon, a heading that labels the
 * section, an optional description, an optional reference code, the tag's child content and an
 * optional retry control. Unlike the loading state it adds no indicator element. Child content is
 * captured before the section is built and appended after the generated parts.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-maintenance-state")]
public sealed class HiMaintenanceStateTagHelper : HiTagHelper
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
        // The section id is Id and aria-labelledby points to Id plus "-title", which is the id the
        // heading below receives. For example, Id "ops" links to "ops-title".
        output.Attributes.SetAttribute("role", "status"); output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant()); output.Attributes.SetAttribute("aria-labelledby", Id + "-title"); output.Attributes.SetAttribute("id", Id);
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var image = HiHtml.Tag("img", "hi-state-icon"); image.Attributes["src"] = Icon; image.Attributes["alt"] = ""; output.Content.AppendHtml(image); }
        // Without a Title, the heading falls back to the localized "MaintenanceState" text.
        var heading = HiHtml.Tag("h2", null, Title ?? text.GetText("MaintenanceState")); heading.Attributes["id"] = Id + "-title"; output.Content.AppendHtml(heading);
        if (Description is not null) output.Content.AppendHtml(HiHtml.Tag("p", null, Description));
        if (CorrelationId is not null) { var reference = HiHtml.Tag("p", "hi-state-correlation", $"{text.GetText("Reference")}: "); reference.InnerHtml.AppendHtml(HiHtml.Tag("code", null, CorrelationId)); output.Content.AppendHtml(reference); }
        output.Content.AppendHtml(content);
        if (RetryAction is { } action)
        {
            // The retry control becomes a link only for an Href that passes IsSafeLink, while the
            // state is not busy and the action is not disabled. Otherwise it is a button with
            // data-hi-action set to the action Id, disabled when either flag is set.
            var button = HiHtml.Tag(HiUrlPolicy.IsSafeLink(action.Href) && !Busy && !action.Disabled ? "a" : "button", "hi-button hi-button-secondary", action.Label);
            if (button.TagName == "a") button.Attributes["href"] = action.Href; else { button.Attributes["type"] = "button"; button.Attributes["data-hi-action"] = action.Id; if (Busy || action.Disabled) button.Attributes["disabled"] = "disabled"; }
            output.Content.AppendHtml(button);
        }
    }
}
