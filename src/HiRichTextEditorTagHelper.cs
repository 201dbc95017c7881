/*
 * Specializes HiEditorTagHelper with the editor kind "rich" and forwards the generator and
 * metadata provider; all rendering is inherited.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-rich-text-editor")]
public sealed class HiRichTextEditorTagHelper : HiEditorTagHelper
{
    public HiRichTextEditorTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string EditorKind => "rich";
}
