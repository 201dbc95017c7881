/*
 * A text field for one-time codes. It checks Length, sets the one-time-code autocomplete hint,
 * runs the base field rendering and then records the code length on the element.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-otp-input")]
public sealed class HiOtpInputTagHelper : HiFieldTagHelper
{
    public int Length { get; set; } = 6;
    public HiOtpInputTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "text";
    public override void Process(TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        // A Length outside 1 to 12 throws before anything renders; 0 and 13 both fail.
        if (Length is < 1 or > 12) throw new ArgumentOutOfRangeException(nameof(Length));
        // AutoComplete is assigned before base.Process runs, replacing any value given in markup.
        AutoComplete = "one-time-code"; base.Process(context, output); output.Attributes.SetAttribute("data-hi-otp-length", Length);
    }
}
