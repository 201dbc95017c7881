/*
 * Specializes HiIdentityFormTagHelper for HiResetPasswordModel with the kind "reset". The HTML
 * generator and metadata provider are forwarded to the base constructor.
 */
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-reset-password-form")]
public sealed class HiResetPasswordFormTagHelper : HiIdentityFormTagHelper<HiResetPasswordModel>
{
    public HiResetPasswordFormTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string Kind => "reset";
}
