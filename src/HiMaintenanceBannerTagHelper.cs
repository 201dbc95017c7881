/*
 * Exposes the banner tag helper under the hi-maintenance-banner element, with no behaviour of its
 * own.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-maintenance-banner")]
public sealed class HiMaintenanceBannerTagHelper : HiBannerTagHelper { }
