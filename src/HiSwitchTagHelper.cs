/*
 * Exposes hi-switch as a field helper whose input type is "switch", passing the generator and
 * metadata straight to the base.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-switch")]
public sealed class HiSwitchTagHelper : HiFieldTagHelper
{
 public HiSwitchTagHelper(IHtmlGenerator generator,IModelMetadataProvider metadata):base(generator,metadata){}
 protected override string InputType=>"switch";
}
