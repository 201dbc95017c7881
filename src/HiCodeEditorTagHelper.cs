/*
 * An editor tag helper that only sets its editor kind to "code"; the generator and metadata
 * provider pass through to the base.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-code-editor")]
public sealed class HiCodeEditorTagHelper : HiEditorTagHelper
{
    public HiCodeEditorTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string EditorKind => "code";
}
