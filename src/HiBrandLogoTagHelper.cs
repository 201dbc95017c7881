/*
 * Shows the brand's logo image, but only when the logo URL passes the asset policy. It then writes
 * the product name as text, and does so in either case.
 */
using LanbeZa.UI.Core.Options;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-brand-logo")]
public sealed class HiBrandLogoTagHelper : HiTagHelper
{
    public BrandingOptions Branding { get; set; } = new();

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "span", "hi-brand-logo");
        if (HiUrlPolicy.IsSafeAsset(Branding.LogoUrl))
        {
            var image = HiHtml.Tag("img");
            image.Attributes["src"] = Branding.LogoUrl;
            image.Attributes["alt"] = Branding.LogoAlt;
            output.Content.AppendHtml(image);
        }

        // The name is appended even when the image is skipped, so the logo always has a visible
        // text label.
        output.Content.Append(Branding.ProductName);
    }
}
