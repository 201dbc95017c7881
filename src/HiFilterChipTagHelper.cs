/*
 * Renders a button chip for one active filter. It shows the label and value as text and carries
 * the field, the value and the serialized query as data attributes.
 */
using System.Text.Json;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-filter-chip")]
public sealed class HiFilterChipTagHelper : HiTagHelper
{
    public string Label { get; set; } = "Filter";
    public bool Disabled { get; set; }
    public GridQuery Query { get; set; } = new();
    public GridFilter Filter { get; set; } = new();
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "button", "hi-button hi-button-secondary hi-filter-chip");
        output.Attributes.SetAttribute("type", "button");
        if (Disabled) { output.Attributes.SetAttribute("disabled", "disabled"); }
        output.Attributes.SetAttribute("data-hi-remove-filter", Filter.Field);
        output.Attributes.SetAttribute("data-hi-filter-value", Filter.Value);
        // SetContent encodes the text, so Label "Status" with value "Open" reads "Status: Open ×".
        output.Content.SetContent(Label + ": " + Filter.Value + " ×");
        // The query is normalized with argument 100 and serialized with the web defaults, which
        // use camel-case property names.
        output.Attributes.SetAttribute("data-hi-query", JsonSerializer.Serialize(Query.Normalize(100), JsonSerializerOptions.Web));
    }
}
