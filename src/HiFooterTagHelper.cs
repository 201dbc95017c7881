/*
 * Renders a footer element with one link for each item whose Href passes HiUrlPolicy.IsSafeLink.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-footer")]
public sealed class HiFooterTagHelper : HiTagHelper
{
    public IReadOnlyList<HiLinkItem> Links { get; set; } = Array.Empty<HiLinkItem>();
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "footer", "hi-footer");
        // Items that fail the check are dropped without output. The links go into PostContent, so
        // they follow any child content.
        foreach (var item in Links.Where(x => HiUrlPolicy.IsSafeLink(x.Href))) { var link = HiHtml.Tag("a", text: item.Label); link.Attributes["href"] = item.Href; output.PostContent.AppendHtml(link); }
    }
}
