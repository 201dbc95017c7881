/*
 * Renders a list item whose content is the inner HTML of the element HiHtml.NavItem builds for
 * Item, without that element's wrapper. A null Item leaves the content unchanged.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-nav-item")]
public sealed class HiNavItemTagHelper : HiTagHelper
{
    public NavItem? Item { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) { Element(output, "li", "hi-nav-item"); if (Item is not null) output.Content.SetHtmlContent(HiHtml.NavItem(Item).InnerHtml); }
}
