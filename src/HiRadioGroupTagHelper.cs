/*
 * A field tag helper whose only difference from HiFieldTagHelper is the input type value "radio".
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-radio-group")]
public sealed class HiRadioGroupTagHelper : HiFieldTagHelper
{
    public HiRadioGroupTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "radio";
}
