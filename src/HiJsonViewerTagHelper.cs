/*
 * Renders key-value items as a code-styled viewer. It uses the same grid renderer as the key-value
 * list, starting at depth 0, but inside a labelled, keyboard-focusable region.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-json-viewer")]
public sealed class HiJsonViewerTagHelper : HiTagHelper {
    public IReadOnlyList<HiKeyValueItem> Items { get; set; } = [];
    public IReadOnlySet<string> ExpandedIds { get; set; } = new HashSet<string>();
    public string Label { get; set; } = "JSON";
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-json-viewer hi-code");
        // tabindex 0 makes the region reachable by keyboard, and role and aria-label give it the
        // accessible name Label, which defaults to "JSON".
        output.Attributes.SetAttribute("tabindex", "0"); output.Attributes.SetAttribute("role", "region"); output.Attributes.SetAttribute("aria-label", Label);
        output.Content.AppendHtml(HiGridHtml.KeyValues(Items, ExpandedIds, 0));
    }
}
