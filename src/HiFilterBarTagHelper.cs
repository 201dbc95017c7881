/*
 * Renders a GET form with a labelled search box and a hidden field name, posted as
 * Filters[0].Value and Filters[0].Field. The tag's own child content comes after them, followed by
 * a submit button that reuses Label as its text.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-filter-bar")]
public sealed class HiFilterBarTagHelper : HiTagHelper
{
    public string Label { get; set; } = "Filter";
    public string Field { get; set; } = "search";
    public string? Value { get; set; }
    public string? Href { get; set; }
    /// <summary>
    /// Each instance gets a new Guid-based id unless one is set, so the label and box stay paired.
    /// </summary>
    public string Id { get; set; } = $"hi-filter-{Guid.NewGuid():N}";
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // Child content is read before the output is reshaped and cleared, then reinserted after
        // the generated inputs.
        var content = await output.GetChildContentAsync();
        Element(output, "form", "hi-filter-bar");
        output.Attributes.SetAttribute("method", "get");
        // action is set only when HiUrlPolicy.IsSafeLink accepts Href. Without an action, HTML
        // submits the form to the current document URL.
        if (HiUrlPolicy.IsSafeLink(Href)) { output.Attributes.SetAttribute("action", Href); }
        var labelTag = HiHtml.Tag("label", text: Label);
        labelTag.Attributes["for"] = Id;
        output.Content.AppendHtml(labelTag);
        var search = HiHtml.Tag("input", "hi-input");
        search.TagRenderMode = TagRenderMode.SelfClosing;
        // The fixed names bind to the first entry of a Filters collection on the server.
        search.Attributes["id"] = Id; search.Attributes["name"] = "Filters[0].Value"; search.Attributes["type"] = "search"; search.Attributes["value"] = Value ?? string.Empty;
        output.Content.AppendHtml(search);
        var hidden = HiHtml.Tag("input");
        hidden.TagRenderMode = TagRenderMode.SelfClosing; hidden.Attributes["type"] = "hidden"; hidden.Attributes["name"] = "Filters[0].Field"; hidden.Attributes["value"] = Field;
        output.Content.AppendHtml(hidden);
        output.Content.AppendHtml(content);
        var submit = HiHtml.Tag("button", "hi-button hi-button-primary", Label); submit.Attributes["type"] = "submit"; output.Content.AppendHtml(submit);
    }
}
