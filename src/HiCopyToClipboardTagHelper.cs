/*
 * Renders a copy button that carries the text to copy and localized "copied" and "failed" messages
 * as data attributes. An empty status region follows the button, presumably filled on the page,
 * where screen readers announce its contents.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-copy-to-clipboard")]
public sealed class HiCopyToClipboardTagHelper : HiTagHelper
{
    public string Text { get; set; } = string.Empty;
    public string? Label { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "span", "hi-copy");
        // A given Label replaces the localized "Copy" caption.
        var button = HiHtml.Tag("button", "hi-button hi-button-secondary", Label ?? new HiLocalizationService().GetText("Copy"));
        // Setting type to button keeps a click inside a form from submitting it.
        button.Attributes["type"] = "button";
        button.Attributes["data-hi-copy"] = Text;
        button.Attributes["data-hi-copied"] = new HiLocalizationService().GetText("Copied");
        button.Attributes["data-hi-copy-failed"] = new HiLocalizationService().GetText("CopyFailed");
        output.Content.AppendHtml(button);
        var status = HiHtml.Tag("span");
        status.Attributes["role"] = "status";
        output.Content.AppendHtml(status);
    }
}
