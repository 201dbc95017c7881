/*
 * Renders a notification bell as a details element. Its summary shows the localized title followed
 * by the unread count in parentheses. The expandable panel lists notifications, each with a bold
 * title and a body paragraph, and a mark-read button when unread.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-notification-bell")]
public sealed class HiNotificationBellTagHelper : HiTagHelper
{
    public int UnreadCount { get; set; }
    public IReadOnlyList<NotificationItem> Items { get; set; } = [];
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "details", "hi-notification-bell"); var text = new HiLocalizationService();
        // Negative counts are clamped, so UnreadCount -3 shows "(0)" while 7 shows "(7)". The
        // number is shown as given and is not recomputed from Items.
        output.Content.AppendHtml(HiHtml.Tag("summary", "hi-button hi-button-secondary", $"{text.GetText("Notifications")} ({Math.Max(0, UnreadCount)})"));
        var panel = HiHtml.Tag("section", "hi-notification-inbox"); panel.Attributes["aria-label"] = text.GetText("Notifications"); var list = HiHtml.Tag("ul");
        // Only the first 50 notifications are listed, and later ones are not rendered.
        foreach (var item in Items.Take(50))
        {
            var li = HiHtml.Tag("li");
            li.InnerHtml.AppendHtml(HiHtml.Tag("strong", null, item.Title)).AppendHtml(HiHtml.Tag("p", null, item.Body));
            // The mark-read button stores the notification Id in data-hi-notification-read. Its
            // type is button, so clicking it does not submit an enclosing form.
            if (!item.IsRead) { var button = HiHtml.Tag("button", "hi-button hi-button-secondary", text.GetText("MarkRead")); button.Attributes["type"] = "button"; button.Attributes["data-hi-notification-read"] = item.Id; li.InnerHtml.AppendHtml(button); }
            list.InnerHtml.AppendHtml(li);
        }
        panel.InnerHtml.AppendHtml(list); output.Content.AppendHtml(panel);
    }
}
