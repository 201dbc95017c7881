/*
 * Exposes HiCardTagHelper under the hi-promotion-card element with no change in behaviour.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-promotion-card")]
public sealed class HiPromotionCardTagHelper : HiCardTagHelper { }
