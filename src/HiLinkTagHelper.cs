/*
 * Renders a link that turns into a span which doesn't navigate when it is disabled or its Href
 * fails the link policy.
 */
using LanbeZa.UI.Core.Security;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-link")]
public sealed class HiLinkTagHelper : HiTagHelper
{
    public string? Text { get; set; }
    public string? Href { get; set; }
    public string? Label { get; set; }
    public bool Disabled { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "a", "hi-link");
        // The href is written only on the a branch. The else branch renames the tag to span and
        // marks it aria-disabled, so a rejected or disabled link carries no href at all.
        if (!Disabled && HiUrlPolicy.IsSafeLink(Href)) { output.Attributes.SetAttribute("href", Href); }
        else { output.TagName = "span"; output.Attributes.SetAttribute("aria-disabled", "true"); }
        if (Text is not null) output.PreContent.Append(Text);
        if (Label is not null) output.Attributes.SetAttribute("aria-label", Label);
    }
}
