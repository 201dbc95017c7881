/*
 * Renders a button that can show a busy state, or becomes a link or an inert span when Href is
 * given. Type is validated first and the class list is rebuilt from Variant and Size. Then either
 * the link attributes or the button attributes are set. aria-busy is written in both cases, and an
 * optional icon image and the text go into PreContent, ahead of any child content.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-loading-button")]
public sealed class HiLoadingButtonTagHelper : HiTagHelper
{
    public string Type { get; set; } = "button";
    public string? Text { get; set; }
    public string? Icon { get; set; }
    public string? Label { get; set; }
    public string? Href { get; set; }
    public string? ActionId { get; set; }
    public HiVariant Variant { get; set; }
    public HiSize Size { get; set; } = HiSize.Medium;
    public bool Disabled { get; set; }
    public bool Busy { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "button", "hi-button");
        // Only the three native button types pass, and the check also runs when Href turns the
        // element into a link. Any other value throws before the remaining attributes are set.
        if (Type is not ("button" or "submit" or "reset")) throw new ArgumentException("Native button type required.", nameof(Type));
        // This replaces the class set by Element. It adds the lower-cased variant and size names,
        // so Size Medium yields "hi-size-medium".
        output.Attributes.SetAttribute("class", $"hi-button hi-button-{Variant.ToString().ToLowerInvariant()} hi-size-{Size.ToString().ToLowerInvariant()} {Class}");
        // With Href present, the element is a link only when the URL passes IsSafeLink and the
        // button is neither disabled nor busy. Otherwise it is a span with aria-disabled. The type
        // attribute is not written in this branch.
        if (Href is not null) { output.TagName = HiUrlPolicy.IsSafeLink(Href) && !Disabled && !Busy ? "a" : "span"; if (output.TagName == "a") output.Attributes.SetAttribute("href", Href); else output.Attributes.SetAttribute("aria-disabled", "true"); }
        else { output.Attributes.SetAttribute("type", Type); if (Disabled || Busy) output.Attributes.SetAttribute("disabled", "disabled"); }
        if (Label is not null) output.Attributes.SetAttribute("aria-label", Label);
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant()); if (ActionId is not null) output.Attributes.SetAttribute("data-hi-action", ActionId);
        // The icon is added only if it passes IsSafeAsset, with empty alt text so it is treated as
        // decorative. It is appended to PreContent before Text, so it renders ahead of the label.
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var image = HiHtml.Tag("img", "hi-button-icon"); image.Attributes["src"] = Icon; image.Attributes["alt"] = ""; output.PreContent.AppendHtml(image); }
        if (Text is not null) output.PreContent.Append(Text);
    }
}
