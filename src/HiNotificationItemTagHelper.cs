/*
 * Renders one notification as an article holding its title, body, a localized Read or Unread
 * badge, an optional timestamp and, for unread items only, a mark-read button. The button carries
 * the item id in data-hi-read-notification.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-notification-item")]
public sealed class HiNotificationItemTagHelper : HiTagHelper {
    public NotificationItem Item { get; set; } = new();
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "article", "hi-notification-item");
        output.Content.AppendHtml(HiHtml.Tag("h3", null, Item.Title)).AppendHtml(HiHtml.Tag("p", null, Item.Body));
        var text = new HiLocalizationService();
        output.Content.AppendHtml(HiHtml.Tag("span", "hi-badge", text.GetText(Item.IsRead ? "Read" : "Unread")));
        // The visible time uses the current culture's short "g" format, while the datetime
        // attribute gets the round-trip "O" form, which keeps the exact value.
        if (Item.Timestamp is { } timestamp) { var time = HiHtml.Tag("time", null, timestamp.ToString("g")); time.Attributes["datetime"] = timestamp.ToString("O"); output.Content.AppendHtml(time); }
        if (!Item.IsRead) { var button = HiHtml.Tag("button", "hi-button hi-button-primary", text.GetText("MarkRead")); button.Attributes["type"] = "button"; button.Attributes["data-hi-read-notification"] = Item.Id; output.Content.AppendHtml(button); }
    }
}
