/*
 * Renders a button or a link styled as a button. Type is checked first and must be a native button
 * type. When Href is set, the output becomes an anchor only for a safe, enabled, idle link;
 * otherwise it becomes a span marked aria-disabled. Without Href it stays a native button that
 * carries the type and disabled state. An optional icon and text are placed ahead of any child
 * content.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-button")]
public sealed class HiButtonTagHelper : HiTagHelper
{
    public string? Text { get; set; }
    public string? Icon { get; set; }
    public string? Label { get; set; }
    public string? Href { get; set; }
    public string? ActionId { get; set; }
    public string Type { get; set; } = "button";
    public HiVariant Variant { get; set; }
    public HiSize Size { get; set; } = HiSize.Medium;
    public bool Disabled { get; set; }
    public bool Busy { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "button", "hi-button");
        // Validation runs even when Href is set, so an invalid Type throws although the type
        // attribute is then never written.
        if (Type is not ("button" or "submit" or "reset"))
        {
            throw new ArgumentException("Native button type required.", nameof(Type));
        }

        // This replaces the whole class attribute. For example, HiSize.Medium adds
        // "hi-size-medium", and the caller's Class is appended last.
        output.Attributes.SetAttribute("class", $"hi-button hi-button-{Variant.ToString().ToLowerInvariant()} hi-size-{Size.ToString().ToLowerInvariant()} {Class}");
        if (Href is not null)
        {
            // Disabled or busy links fall back to a span, because an anchor cannot be natively
            // disabled.
            output.TagName = HiUrlPolicy.IsSafeLink(Href) && !Disabled && !Busy ? "a" : "span";
            if (output.TagName == "a")
            {
                output.Attributes.SetAttribute("href", Href);
            }
            else
            {
                output.Attributes.SetAttribute("aria-disabled", "true");
            }
        }
        else
        {
            output.Attributes.SetAttribute("type", Type);
            if (Disabled || Busy)
            {
                output.Attributes.SetAttribute("disabled", "disabled");
            }
        }

        if (Label is not null)
        {
            output.Attributes.SetAttribute("aria-label", Label);
        }

        // aria-busy is always written, as "true" or "false".
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant());
        if (ActionId is not null)
        {
            output.Attributes.SetAttribute("data-hi-action", ActionId);
        }

        // The icon is dropped silently when the asset policy rejects it, and the empty alt keeps
        // it decorative.
        if (HiUrlPolicy.IsSafeAsset(Icon))
        {
            var image = HiHtml.Tag("img", "hi-button-icon");
            image.Attributes["src"] = Icon!;
            image.Attributes["alt"] = "";
            output.PreContent.AppendHtml(image);
        }

        if (Text is not null)
        {
            // The text is appended after the icon, so the icon comes first and both come before
            // the child content.
            output.PreContent.Append(Text);
        }
    }
}
