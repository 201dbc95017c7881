/*
 * A field tag helper whose only change is reporting "checkbox" as its input type; the generator
 * and metadata provider pass through to the base.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-checkbox")]
public sealed class HiCheckboxTagHelper : HiFieldTagHelper
{
    public HiCheckboxTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "checkbox";
}
