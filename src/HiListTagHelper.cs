/*
 * Renders list items as an unordered list, each with a title and an optional description
 * paragraph.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-list")]
public sealed class HiListTagHelper : HiTagHelper
{
    public IReadOnlyList<HiListItem> Items { get; set; } = [];
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "ul", "hi-list");
        // Take(100) caps the output, so items past the hundredth are not rendered.
        foreach (var item in Items.Take(100))
        {
            var li = HiHtml.Tag("li");
            // The title becomes a link only when Href passes IsSafeLink. Otherwise it is a span
            // with the same text and no href.
            var title = HiHtml.Tag(HiUrlPolicy.IsSafeLink(item.Href) ? "a" : "span", null, item.Title);
            if (title.TagName == "a") title.Attributes["href"] = item.Href; li.InnerHtml.AppendHtml(title);
            if (item.Description is not null) li.InnerHtml.AppendHtml(HiHtml.Tag("p", null, item.Description));
            output.Content.AppendHtml(li);
        }
    }
}
