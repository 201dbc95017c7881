/*
 * Renders an aside with the Content text, followed by a privacy link when one is given and its
 * Href passes HiUrlPolicy.IsSafeLink.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-privacy-notice")]
public sealed class HiPrivacyNoticeTagHelper : HiTagHelper {
    public string Content { get; set; } = string.Empty;
    public HiLinkItem? PrivacyLink { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        // Content goes through Append rather than AppendHtml, so markup in it is encoded and shown
        // as text.
        Element(output, "aside", "hi-privacy-notice"); output.Content.Append(Content);
        if (PrivacyLink is not null && HiUrlPolicy.IsSafeLink(PrivacyLink.Href)) { var link = HiHtml.Tag("a", null, PrivacyLink.Label); link.Attributes["href"] = PrivacyLink.Href; output.Content.AppendHtml(link); }
    }
}
