/*
 * Renders an article card whose optional icon, heading, description and status go into PreContent,
 * ahead of any child content. The icon needs an Icon accepted by HiUrlPolicy.IsSafeAsset.
 */
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-quick-actions")]
public sealed class HiQuickActionsTagHelper : HiTagHelper {
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public string? Href { get; set; }
    public string? Status { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "article", "hi-card");
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var icon = HiHtml.Tag("img", "hi-card-icon", null); icon.Attributes["src"] = Icon; icon.Attributes["alt"] = ""; output.PreContent.AppendHtml(icon); }
        // The title becomes a link only when IsSafeLink accepts Href. Otherwise it is appended as
        // encoded text, so a rejected Href still leaves a plain heading.
        if (Title is not null) { var heading = HiHtml.Tag("h3", null, null); if (HiUrlPolicy.IsSafeLink(Href)) { var link = HiHtml.Tag("a", null, Title); link.Attributes["href"] = Href; heading.InnerHtml.AppendHtml(link); } else heading.InnerHtml.Append(Title); output.PreContent.AppendHtml(heading); }
        if (Description is not null) output.PreContent.AppendHtml(HiHtml.Tag("p", "hi-muted", Description));
        // Status gets its own hi-status paragraph after the description, so styles can tell the
        // two apart.
        if (Status is not null) output.PreContent.AppendHtml(HiHtml.Tag("p", "hi-status", Status));
    }
}
