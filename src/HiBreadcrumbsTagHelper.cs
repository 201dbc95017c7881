/*
 * Builds an ordered breadcrumb trail inside a labelled nav. Each link becomes an anchor only when
 * its href passes the link policy; otherwise it renders as plain text. The last link is always the
 * current page. When there are more than three links, a disclosure listing every middle link is
 * inserted after the first crumb, and the middle crumbs get a class.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-breadcrumbs")]
public sealed class HiBreadcrumbsTagHelper : HiTagHelper
{
    public IReadOnlyList<HiLinkItem> Links { get; set; } = [];
    public string Label { get; set; } = "Breadcrumbs";
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "nav", "hi-breadcrumbs");
        output.Attributes.SetAttribute("aria-label", Label);
        var list = HiHtml.Tag("ol");
        // For five links, the overflow holds links 1 to 3, and crumbs 0 to 4 still follow, with
        // crumbs 1 to 3 marked middle.
        for (var i = 0; i < Links.Count; i++)
        {
            // Checked only at index 1, so the overflow is inserted once, right after the first
            // crumb and before the second.
            if (i == 1 && Links.Count > 3)
            {
                var overflow = HiHtml.Tag("li", "hi-breadcrumb-overflow");
                var details = HiHtml.Tag("details");
                var summary = HiHtml.Tag("summary", "hi-button hi-button-secondary", "…");
                summary.Attributes["aria-label"] = new HiLocalizationService().GetText("BreadcrumbAncestors");
                details.InnerHtml.AppendHtml(summary);
                var ancestors = HiHtml.Tag("ol");
                // Skip(1).Take(Count - 2) drops the first and last link, so every middle ancestor
                // is listed in the disclosure.
                foreach (var ancestor in Links.Skip(1).Take(Links.Count - 2))
                {
                    var item = HiHtml.Tag("li");
                    var node = HiHtml.Tag(HiUrlPolicy.IsSafeLink(ancestor.Href) ? "a" : "span", null, ancestor.Label);
                    if (node.TagName == "a") node.Attributes["href"] = ancestor.Href;
                    item.InnerHtml.AppendHtml(node); ancestors.InnerHtml.AppendHtml(item);
                }
                details.InnerHtml.AppendHtml(ancestors); overflow.InnerHtml.AppendHtml(details); list.InnerHtml.AppendHtml(overflow);
            }
            var link = Links[i]; var current = i == Links.Count - 1;
            var listItem = HiHtml.Tag("li");
            // The current crumb is never a link, even when its href is safe.
            var crumb = HiHtml.Tag(!current && HiUrlPolicy.IsSafeLink(link.Href) ? "a" : "span", null, link.Label);
            if (Links.Count > 3 && i > 0 && i < Links.Count - 1) listItem.AddCssClass("hi-breadcrumb-middle");
            // An href is set only on anchors, and the current crumb gets aria-current instead of
            // an href.
            if (current) crumb.Attributes["aria-current"] = "page"; else if (crumb.TagName == "a") crumb.Attributes["href"] = link.Href;
            listItem.InnerHtml.AppendHtml(crumb); list.InnerHtml.AppendHtml(listItem);
        }
        output.Content.AppendHtml(list);
    }
}
