/*
 * Declares hi-mfa-form as the shared identity form bound to HiMfaModel, and tells the base class
 * its kind is "mfa".
 */
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-mfa-form")]
public sealed class HiMfaFormTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiIdentityFormTagHelper<HiMfaModel>(generator, metadata)
{ protected override string Kind => "mfa"; }
