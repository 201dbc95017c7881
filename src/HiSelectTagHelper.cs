/*
 * Supplies "select" as the InputType to HiFieldTagHelper; the base class decides how that value is
 * rendered.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-select")]
public sealed class HiSelectTagHelper : HiFieldTagHelper
{
    public HiSelectTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "select";
}
