/*
 * Renders a shared HiFieldTagHelper field whose input type is range.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-slider")] public sealed class HiSliderTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiFieldTagHelper(generator,metadata){protected override string InputType => "range";}
