/*
 * Renders key-value items inside a plain container using the shared grid renderer.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-key-value-list")]
public sealed class HiKeyValueListTagHelper : HiTagHelper {
    public IReadOnlyList<HiKeyValueItem> Items { get; set; } = [];
    public IReadOnlySet<string> ExpandedIds { get; set; } = new HashSet<string>();
    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-key-value-container");
        // ExpandedIds passes straight through to the renderer; rendering starts at depth 0.
        output.Content.AppendHtml(HiGridHtml.KeyValues(Items, ExpandedIds, 0));
    }
}
