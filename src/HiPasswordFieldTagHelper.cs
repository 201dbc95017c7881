/*
 * A field tag helper that renders through HiFieldTagHelper with the input type "password", so
 * browsers mask the typed value.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-password-field")]
public sealed class HiPasswordFieldTagHelper : HiFieldTagHelper
{
    public HiPasswordFieldTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "password";
}
