/*
 * Renders a time-series chart by delegating to HiChartHtml.Render with the "timeseries" kind,
 * inside a chart container. The Id defaults to a fresh GUID per instance.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-time-series-chart")]
public sealed class HiTimeSeriesChartTagHelper : HiTagHelper
{
 public string Id{get;set;}=$"hi-chart-{Guid.NewGuid():N}";
 public ChartModel Model{get;set;}=new();
 public HiChartOptions Options{get;set;}=new();
 public string AccessibleSummary{get;set;}=string.Empty;
 public override void Process(TagHelperContext context,TagHelperOutput output)
 {
  Element(output,"div","hi-chart-container");
  output.Content.AppendHtml(HiChartHtml.Render(Id,"timeseries",Model,Options,AccessibleSummary));
 }
}
