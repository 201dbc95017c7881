/*
 * Declares hi-login-form as the shared identity form bound to HiLoginModel, and tells the base
 * class its kind is "login".
 */
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-login-form")]
public sealed class HiLoginFormTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiIdentityFormTagHelper<HiLoginModel>(generator, metadata)
{ protected override string Kind => "login"; }
