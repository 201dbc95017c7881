/*
 * Shows its child content only when Allowed is true and drops its own tag, so nothing wraps that
 * content. Otherwise the element and its children produce no output.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-permission-view")]
public sealed class HiPermissionViewTagHelper : HiTagHelper {
    public bool Allowed { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        if (!Allowed) { output.SuppressOutput(); return; }
        output.TagName = null; output.Content.SetHtmlContent(await output.GetChildContentAsync());
    }
}
