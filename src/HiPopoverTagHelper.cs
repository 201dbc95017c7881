/*
 * Builds a popover from a trigger button and a content div that are linked through the HTML
 * popovertarget and popover attributes. Both ids are derived from Id. The container also exposes
 * the id, placement and open state as data attributes; Open renders as "true" or "false".
 */
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-popover")]
public sealed class HiPopoverTagHelper : HiTagHelper {
    public string Id { get; set; } = $"hi-popover-{Guid.NewGuid():N}";
    public string Trigger { get; set; } = "Details";
    public string Placement { get; set; } = "bottom";
    public bool Open { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-popover-container"); output.Attributes.SetAttribute("data-hi-popover", Id); output.Attributes.SetAttribute("data-hi-placement", Placement); output.Attributes.SetAttribute("data-hi-open", Open.ToString().ToLowerInvariant());
        // popovertarget must equal the content id: with Id "x", the button targets "x-content".
        // The type "button" keeps it from submitting an enclosing form.
        var triggerElement = HiHtml.Tag("button", "hi-button hi-button-secondary", Trigger); triggerElement.Attributes["id"] = Id + "-trigger"; triggerElement.Attributes["type"] = "button"; triggerElement.Attributes["popovertarget"] = Id + "-content";
        // popover "auto" lets the browser close the popover on an outside click or when another
        // auto popover opens. The trigger text doubles as the content's accessible label.
        var content = HiHtml.Tag("div", "hi-popover", null); content.Attributes["id"] = Id + "-content"; content.Attributes["popover"] = "auto"; content.Attributes["aria-label"] = Trigger; content.InnerHtml.AppendHtml(await output.GetChildContentAsync());
        output.Content.AppendHtml(triggerElement).AppendHtml(content);
    }
}
