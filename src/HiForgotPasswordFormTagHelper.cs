/*
 * Binds the identity form helper to HiForgotPasswordModel with Kind "forgot"; it declares nothing
 * else.
 */
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-forgot-password-form")]
public sealed class HiForgotPasswordFormTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiIdentityFormTagHelper<HiForgotPasswordModel>(generator, metadata)
{ protected override string Kind => "forgot"; }
