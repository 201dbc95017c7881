/*
 * Renders a fieldset of action items with the label as its legend. When the group is disabled or
 * busy, the fieldset itself is disabled and each item is rendered as unavailable. An item is
 * enabled only when both the group and the item are enabled.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-button-group")]
public sealed class HiButtonGroupTagHelper : HiTagHelper
{
    public string Label { get; set; } = "Actions";
    public IReadOnlyList<HiActionItem> Items { get; set; } = [];
    public bool Disabled { get; set; }
    public bool Busy { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "fieldset", "hi-button-group");
        if (Disabled || Busy)
        {
            output.Attributes.SetAttribute("disabled", "disabled");
        }

        output.Content.AppendHtml(HiHtml.Tag("legend", null, Label));
        foreach (var item in Items)
        {
            // The enabled flag folds group state and item state together, so a busy group disables
            // every item.
            output.Content.AppendHtml(HiHtml.ActionItem(item, !Disabled && !Busy && !item.Disabled));
        }
    }
}
