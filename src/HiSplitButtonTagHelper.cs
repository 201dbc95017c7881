/*
 * Renders a primary action button followed by a dropdown of secondary actions, with Disabled and
 * Busy applied to both.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders a primary action with keyboard-accessible secondary actions.</summary>
[HtmlTargetElement("hi-split-button")]
public sealed class HiSplitButtonTagHelper : HiTagHelper {
    public string Text { get; set; } = "Action";
    public string ActionId { get; set; } = "primary";
    public IReadOnlyList<HiActionItem> Items { get; set; } = Array.Empty<HiActionItem>();
    public string Label { get; set; } = "Actions";
    public bool Disabled { get; set; }
    public bool Busy { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "div", "hi-split-button");
        var primary = HiHtml.Tag("button", "hi-button hi-button-primary", Text);
        primary.Attributes["type"] = "button"; primary.Attributes["data-hi-action"] = ActionId;
        if (Disabled || Busy) {
            primary.Attributes["disabled"] = "disabled";
        } output.Content.AppendHtml(primary);
        // The dropdown is rendered into a standalone output whose child-content callback returns
        // empty content, so it carries none of this element's children.
        var menu = new TagHelperOutput("hi-dropdown-button", new TagHelperAttributeList(), static (_, _) => Task.FromResult<TagHelperContent>(new DefaultTagHelperContent()));
        // HiDropdownButtonTagHelper runs synchronously with this element's context and receives
        // the same Label, Items and state flags.
        new HiDropdownButtonTagHelper { Label = Label, Items = Items, Disabled = Disabled, Busy = Busy }.Process(context, menu);
        output.Content.AppendHtml(menu);
    }
}
