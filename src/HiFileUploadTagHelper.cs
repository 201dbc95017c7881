/*
 * Renders a div holding a labelled file input and a cancel button. The file limits are written as
 * data attributes on the input, and out-of-range limits stop rendering with an exception.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-file-upload")]
public sealed class HiFileUploadTagHelper : HiTagHelper
{
    public string Label { get; set; } = "Files";
    public string Name { get; set; } = "Files";
    /// <summary>
    /// The default limit is 10 × 1024 × 1024 bytes, that is 10 MiB.
    /// </summary>
    public string? Accept { get; set; } public long MaxBytes { get; set; } = 10_485_760;
    public int MaxFiles { get; set; } = 1;
    public bool Disabled { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        // MaxFiles must be between 1 and 100 and MaxBytes at least 1; otherwise
        // ArgumentOutOfRangeException is thrown.
        if (MaxFiles is < 1 or > 100 || MaxBytes < 1) { throw new ArgumentOutOfRangeException(nameof(MaxFiles)); }
        Element(output, "div", "hi-file-upload");
        var input = HiHtml.Tag("input", "hi-input");
        input.TagRenderMode = TagRenderMode.SelfClosing;
        // A fresh Guid on every render gives each input a unique id, "hi-files-" plus 32 hex
        // digits, for the label to target.
        var id = "hi-files-" + Guid.NewGuid().ToString("N");
        input.Attributes["id"] = id;
        input.Attributes["name"] = Name;
        input.Attributes["type"] = "file";
        if (Accept is not null) { input.Attributes["accept"] = Accept; }
        // multiple is added only when more than one file is allowed.
        if (MaxFiles > 1) { input.Attributes["multiple"] = "multiple"; }
        if (Disabled) { input.Attributes["disabled"] = "disabled"; }
        input.Attributes["data-hi-max-files"] = MaxFiles.ToString();
        input.Attributes["data-hi-max-bytes"] = MaxBytes.ToString();
        input.Attributes["data-hi-invalid-message"] = new HiLocalizationService().GetText("InvalidValue");
        var labelTag = HiHtml.Tag("label", text: Label);
        labelTag.Attributes["for"] = id;
        output.Content.AppendHtml(labelTag).AppendHtml(input);
        // The cancel button follows Disabled like the input, and type="button" keeps it from
        // submitting the form.
        var cancel = HiHtml.Tag("button", "hi-button hi-button-secondary", new HiLocalizationService().GetText("Cancel")); cancel.Attributes["type"] = "button"; cancel.Attributes["data-hi-file-cancel"] = "true"; if (Disabled) { cancel.Attributes["disabled"] = "disabled"; } output.Content.AppendHtml(cancel);
    }
}
