/*
 * Renders a card as an article. It prepends, in this order, an icon, a heading, a muted
 * description and a status line, and each appears only when its value is given. All of them go
 * into PreContent, so they sit ahead of the card's child content. The heading's title becomes a
 * link only when Href passes the link policy.
 */
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-card")]
public class HiCardTagHelper : HiTagHelper
{
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public string? Href { get; set; }
    public string? Status { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "article", "hi-card");
        // An unsafe or absent icon URL renders no image, and the empty alt keeps it decorative.
        if (HiUrlPolicy.IsSafeAsset(Icon))
        {
            var image = HiHtml.Tag("img", "hi-card-icon");
            image.Attributes["src"] = Icon!;
            image.Attributes["alt"] = "";
            output.PreContent.AppendHtml(image);
        }

        if (Title is not null)
        {
            var heading = HiHtml.Tag("h3");
            // Without a safe Href the title is written as plain heading text, so an unsafe URL
            // never reaches an href.
            if (HiUrlPolicy.IsSafeLink(Href))
            {
                var link = HiHtml.Tag("a", null, Title);
                link.Attributes["href"] = Href!;
                heading.InnerHtml.AppendHtml(link);
            }
            else
            {
                heading.InnerHtml.Append(Title);
            }
            output.PreContent.AppendHtml(heading);
        }

        if (Description is not null)
        {
            output.PreContent.AppendHtml(HiHtml.Tag("p", "hi-muted", Description));
        }

        if (Status is not null)
        {
            output.PreContent.AppendHtml(HiHtml.Tag("p", "hi-status", Status));
        }
    }
}
