using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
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
        // Disabling the fieldset disables every button inside it at once.
        if (Disabled || Busy)
        {
            output.Attributes.SetAttribute("disabled", "disabled");
        }

        output.Content.AppendHtml(HiHtml.Tag("legend", null, Label));
        foreach (var item in Items)
        {
            var enabled = !Disabled && !Busy && !item.Disabled;
            // Disabled items never become anchors, since an anchor cannot be disabled. They fall
            // back to disabled buttons.
            var link = enabled && HiUrlPolicy.IsSafeLink(item.Href);
            var element = HiHtml.Tag(link ? "a" : "button", "hi-button hi-button-secondary", item.Label);
            if (link)
            {
                element.Attributes["href"] = item.Href!;
            }
            else
            {
                element.Attributes["type"] = "button";
                // Only buttons carry the action id. Anchors navigate by href.
                element.Attributes["data-hi-action"] = item.Id;
                if (!enabled)
                {
                    element.Attributes["disabled"] = "disabled";
                }
            }
            output.Content.AppendHtml(element);
        }
    }
}
