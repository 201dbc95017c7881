/*
 * Time input field; the constructor presets Step to "60", and Razor sets bound attributes after
 * construction, so a step attribute still overrides it.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-time-picker")]
public sealed class HiTimePickerTagHelper : HiFieldTagHelper
{
 public HiTimePickerTagHelper(IHtmlGenerator generator,IModelMetadataProvider metadata):base(generator,metadata){Step="60";}
 protected override string InputType=>"time";
}
