/*
 * Exposes the KPI card tag helper as hi-metric-card, adding no behaviour.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-metric-card")] public sealed class HiMetricCardTagHelper : HiKpiCardTagHelper { }
