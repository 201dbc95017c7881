/*
 * Wraps the tag's own child content in a form-field div. It adds an optional label pointing at
 * InputId, then a hint and an error list whose ids are InputId with "-hint" and "-errors"
 * appended.
 */
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-form-field")]
public sealed class HiFormFieldTagHelper : HiTagHelper
{
    public string? Label { get; set; }
    /// <summary>
    /// When InputId is left empty, the label's for is empty and the ids become "-hint" and
    /// "-errors".
    /// </summary>
    public string InputId { get; set; } = string.Empty;
    public string? Hint { get; set; }
    public IReadOnlyList<string> Errors { get; set; } = Array.Empty<string>();
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var content = await output.GetChildContentAsync();
        Element(output, "div", "hi-form-field");
        if (Label is not null) { var label = HiHtml.Tag("label", text: Label); label.Attributes["for"] = InputId; output.Content.AppendHtml(label); }
        output.Content.AppendHtml(content);
        if (Hint is not null) { var hint = HiHtml.Tag("div", "hi-field-hint", Hint); hint.Attributes["id"] = InputId + "-hint"; output.Content.AppendHtml(hint); }
        // The list is always built but appended only when there is at least one error.
        var errors = HiHtml.Tag("ul", "hi-field-errors");
        errors.Attributes["id"] = InputId + "-errors";
        foreach (var error in Errors) { errors.InnerHtml.AppendHtml(HiHtml.Tag("li", text: error)); }
        if (Errors.Count > 0) { output.Content.AppendHtml(errors); }
    }
}
