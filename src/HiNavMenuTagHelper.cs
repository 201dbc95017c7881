/*
 * Renders a nav element labelled by Label and holding one ul with a HiHtml.NavItem entry for each
 * item. SetHtmlContent replaces any child content.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-nav-menu")]
public sealed class HiNavMenuTagHelper : HiTagHelper
{
    public IReadOnlyList<NavItem> Items { get; set; } = [];
    /// <summary>
    /// The default label is a fixed bilingual string rather than a localized lookup.
    /// </summary>
    public string Label { get; set; } = "Nawigacja / Navigation";
    public override void Process(TagHelperContext context, TagHelperOutput output)
    { Element(output, "nav", "hi-nav-menu"); output.Attributes.SetAttribute("aria-label", Label); var ul = HiHtml.Tag("ul"); foreach (var item in Items) ul.InnerHtml.AppendHtml(HiHtml.NavItem(item)); output.Content.SetHtmlContent(ul); }
}
