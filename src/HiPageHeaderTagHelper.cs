/*
 * Turns the element into a header element. It places an h1 title and, when non-empty, a muted
 * description in PreContent, so both render before any child content.
 */
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-page-header")]
public sealed class HiPageHeaderTagHelper : HiTagHelper {
    public string Title { get; set; } = string.Empty;
    public string? Description { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "header", "hi-page-header"); output.PreContent.AppendHtml(HiHtml.Tag("h1", null, Title));
        if (!string.IsNullOrEmpty(Description)) output.PreContent.AppendHtml(HiHtml.Tag("p", "hi-muted", Description));
    }
}
