/*
 * Renders a hi-date-picker element through HiFieldTagHelper, supplying "date" as the input type
 * that the inherited field rendering uses.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-date-picker")]
public sealed class HiDatePickerTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiFieldTagHelper(generator, metadata)
{
    protected override string InputType => "date";
}
