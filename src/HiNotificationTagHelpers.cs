/*
 * Renders two tag helpers: a toast host container whose inner markup comes from
 * HiNotificationHtml.Toast for the given message, and a tooltip made of a trigger button plus a
 * hidden tooltip span linked to it through aria-describedby.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

[HtmlTargetElement("hi-toast")]
public sealed class HiToastTagHelper : HiTagHelper
{
    public bool AdvanceTimers { get; set; } = true;
    public ToastMessage? Message { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-toast-container");
        // Lowercasing turns the bool's True or False into the attribute values true and false.
        output.Attributes.SetAttribute(
            "data-hi-advance-timers",
            AdvanceTimers.ToString().ToLowerInvariant());
        output.Attributes.SetAttribute("data-hi-toast-host", "true");
        // The dismiss label is looked up under the key Dismiss each time the toast renders.
        output.Attributes.SetAttribute(
            "data-hi-dismiss",
            new HiLocalizationService().GetText("Dismiss"));
        output.Content.AppendHtml(HiNotificationHtml.Toast(Message));
    }
}
[HtmlTargetElement("hi-tooltip")]
public sealed class HiTooltipTagHelper : HiTagHelper
{
    /// <summary>
    /// The default is a fresh 32-hex-digit Guid for each instance, so tooltips given no explicit Id
    /// do not share ids.
    /// </summary>
    public string Id { get; set; } = $"hi-tip-{Guid.NewGuid():N}";
    public string Trigger { get; set; } = "Info";
    public string Content { get; set; } = string.Empty;

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "span", "hi-tooltip-wrap");
        output.Attributes.SetAttribute("data-hi-tooltip", "true");
        var button = HiHtml.Tag("button", "hi-button hi-button-secondary", Trigger);
        button.Attributes["type"] = "button";
        // This value must equal the tooltip span's id set below; both are built as Id plus -tip,
        // so changing one alone breaks the link.
        button.Attributes["aria-describedby"] = Id + "-tip";
        output.Content.AppendHtml(button);
        var tip = HiHtml.Tag("span", "hi-tooltip", Content);
        tip.Attributes["id"] = Id + "-tip";
        tip.Attributes["role"] = "tooltip";
        tip.Attributes["hidden"] = "hidden";
        output.Content.AppendHtml(tip);
    }
}
