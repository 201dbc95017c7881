/*
 * Renders a styled action control: a native button, or, when Href is set, a link or an inert span.
 * Type is checked first, then the variant and size classes are written. Accessibility and action
 * attributes follow. An optional icon and the text are placed ahead of any child content.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-icon-button")]
public sealed class HiIconButtonTagHelper : HiTagHelper {
    public string Type { get; set; } = "button";
    public string? Text { get; set; }
    public string? Icon { get; set; }
    public string? Label { get; set; }
    public string? Href { get; set; }
    public string? ActionId { get; set; }
    public HiVariant Variant { get; set; } = HiVariant.Primary;
    public HiSize Size { get; set; } = HiSize.Medium;
    public bool Disabled { get; set; }
    public bool Busy { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "button", "hi-button");
        // The check runs before the Href branch, so an invalid Type throws even when a link or
        // span is rendered.
        if (Type is not ("button" or "submit" or "reset"))
            throw new ArgumentException("Native button type required.", nameof(Type));
        // Replaces the whole class attribute; for example, Variant Primary and Size Medium give
        // "hi-button hi-button-primary hi-size-medium", followed by Class.
        output.Attributes.SetAttribute("class", $"hi-button hi-button-{Variant.ToString().ToLowerInvariant()} hi-size-{Size.ToString().ToLowerInvariant()} {Class}");
        if (Href is not null) {
            // A link is kept only when its URL passes the link policy and the control is neither
            // disabled nor busy; otherwise a span marked aria-disabled is rendered, with no href.
            // Type and disabled are written only for real buttons.
            output.TagName = HiUrlPolicy.IsSafeLink(Href) && !Disabled && !Busy ? "a" : "span";
            if (output.TagName == "a") output.Attributes.SetAttribute("href", Href);
            else output.Attributes.SetAttribute("aria-disabled", "true");
        }
        else {
            output.Attributes.SetAttribute("type", Type);
            if (Disabled || Busy) output.Attributes.SetAttribute("disabled", "disabled");
        }
        if (Label is not null) output.Attributes.SetAttribute("aria-label", Label);
        // Always emitted: bool.ToString yields "True" or "False", lowercased here to the ARIA
        // values.
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant());
        if (ActionId is not null) output.Attributes.SetAttribute("data-hi-action", ActionId);
        if (HiUrlPolicy.IsSafeAsset(Icon)) {
            var img = HiHtml.Tag("img", "hi-button-icon");
            img.Attributes["src"] = Icon!;
            // An empty alt marks the icon as decorative, so the accessible name comes from the
            // text or the aria-label.
            img.Attributes["alt"] = "";
            output.PreContent.AppendHtml(img);
        }
        // Append HTML-encodes the text, unlike the icon markup; both go into PreContent, so they
        // appear in order ahead of the child content.
        if (Text is not null) output.PreContent.Append(Text);
    }
}
