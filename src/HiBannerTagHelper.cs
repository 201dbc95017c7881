/*
 * Renders an alert banner inside a container div. The child markup is read first and then appended
 * into the alert built by HiNotificationHtml.Alert, so it follows the severity, title, message,
 * action and timestamp the alert already holds.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-banner")]
public class HiBannerTagHelper : HiTagHelper
{
    public HiSeverity Severity { get; set; }
    public string? Title { get; set; }
    public string? Message { get; set; }
    public HiLinkItem? Action { get; set; }
    public bool Dismissible { get; set; }
    public DateTimeOffset? LastUpdated { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // The child content is awaited before the host is restyled, so the child markup is
        // captured first and moved into the alert.
        var child = await output.GetChildContentAsync();
        Element(output, "div", "hi-alert-container");
        var alert = HiNotificationHtml.Alert(Severity, Title, Message, Action, Dismissible, LastUpdated);
        alert.InnerHtml.AppendHtml(child);
        output.Content.AppendHtml(alert);
    }
}
