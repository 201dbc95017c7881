/*
 * Reuses the KPI card's properties and rendering unchanged under the health-card element name.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-health-card")]
public sealed class HiHealthCardTagHelper : HiKpiCardTagHelper;
