/*
 * Renders a div whose content is the inner HTML of the element HiHtml.NavItem builds for Item, so
 * that element's own wrapper is dropped. A null Item leaves the content unchanged.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-nav-group")]
public sealed class HiNavGroupTagHelper : HiTagHelper
{
    public NavItem? Item { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) { Element(output, "div", "hi-nav-group"); if (Item is not null) output.Content.SetHtmlContent(HiHtml.NavItem(Item).InnerHtml); }
}
