/*
 * A field tag helper whose only change from HiFieldTagHelper is the input type "number";
 * everything else is inherited.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-numeric-field")]
public class HiNumericFieldTagHelper : HiFieldTagHelper
{
    public HiNumericFieldTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "number";
}
