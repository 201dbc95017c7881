/*
 * Renders a notification section headed by the localized title and unread count, then each item
 * through HiNotificationItemTagHelper and HiTagHelperRenderer, awaited one at a time.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-notification-panel")]
public sealed class HiNotificationPanelTagHelper : HiTagHelper {
    public IReadOnlyList<NotificationItem> Items { get; set; } = Array.Empty<NotificationItem>();
    public int UnreadCount { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        Element(output, "section", "hi-notification-panel"); var text = new HiLocalizationService();
        output.Attributes.SetAttribute("aria-label", text.GetText("Notifications"));
        // Negative counts show as zero: an UnreadCount of -3 gives "(0)".
        output.Content.AppendHtml(HiHtml.Tag("h2", null, text.GetText("Notifications") + " (" + Math.Max(0,UnreadCount) + ")"));
        // At most 50 items render; with 80 items, the last 30 are left out of the markup.
        foreach (var item in Items.Take(50))
            output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(new HiNotificationItemTagHelper { Item = item }));
        // An empty list renders no items, so the localized no-data paragraph takes their place.
        if (Items.Count == 0)
            output.Content.AppendHtml(HiHtml.Tag("p", null, text.GetText("NoData")));
    }
}
