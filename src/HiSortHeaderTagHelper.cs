/*
 * Renders a header link that requests the opposite sort on Field, with Label appended as encoded
 * text.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders a declarative grid sort link without adapter-specific behavior.</summary>
[HtmlTargetElement("hi-sort-header")]
public sealed class HiSortHeaderTagHelper : HiTagHelper {
    public string Label { get; set; } = string.Empty;
    public string Field { get; set; } = string.Empty;
    public HiSortDirection? Direction { get; set; }
    public GridQuery Query { get; set; } = new();
    public string? Href { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output) {
        Element(output, "a", "hi-sort-header");
        output.Content.Append(Label);
        // The copy resets Page to 1, clears Cursor and replaces every existing sort. Ascending
        // flips to Descending, while Descending or null yields Ascending.
        output.Attributes.SetAttribute("href", HiGridHtml.Url(Href, Query with { Page = 1, Cursor = null, Sorts = new[] { new GridSort { Field = Field, Direction = Direction == HiSortDirection.Ascending ? HiSortDirection.Descending : HiSortDirection.Ascending } } }));
    }
}
