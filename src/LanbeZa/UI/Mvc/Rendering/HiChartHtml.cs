/*
 * Builds a chart figure: the model is validated against the options and the parsed kind,
 * normalized, and the normalized model and options are serialized as JSON into data attributes. A
 * canvas is labelled by the caption and described by a data table that lists each label with every
 * series value. Heatmaps wrap the canvas in a focusable scroll region, and a NoData paragraph is
 * added when there is nothing to show.
 */
using System.Text.Json;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Mvc.Rendering;
namespace LanbeZa.UI.Mvc.Rendering;
internal static class HiChartHtml
{
  internal static TagBuilder Render(string id,string kind,ChartModel model,HiChartOptions options,string summary)
  {
    if(string.IsNullOrWhiteSpace(summary))throw new ArgumentException("An accessible chart summary is required.");
    // Enum.Parse ignores case and throws on an unknown kind before any markup is built. Validation
    // sees the raw model, while the attributes and table use the normalized one.
    HiChartData.Validate(model,options,Enum.Parse<Core.Enums.HiChartKind>(kind,true));var text=new HiLocalizationService();var safeModel=HiChartData.Normalize(model);
    var figure=HiHtml.Tag("figure","hi-chart");figure.Attributes["id"]=id;figure.Attributes["data-hi-chart"]=kind;figure.Attributes["data-hi-chart-model"]=JsonSerializer.Serialize(safeModel,JsonSerializerOptions.Web);figure.Attributes["data-hi-chart-options"]=JsonSerializer.Serialize(options,JsonSerializerOptions.Web);
    // The caption uses the raw model's Unit. The ids built from id link the caption and table to
    // the canvas, so id must be unique on the page.
    var caption=HiHtml.Tag("figcaption",null,$"{summary} {model.Unit}");caption.Attributes["id"]=id+"-summary";figure.InnerHtml.AppendHtml(caption);
    var canvas=HiHtml.Tag("canvas");canvas.Attributes["id"]=id+"-canvas";canvas.Attributes["role"]="img";canvas.Attributes["aria-labelledby"]=id+"-summary";canvas.Attributes["aria-describedby"]=id+"-table";
    var visual=HiHtml.Tag("div","hi-chart-canvas");visual.InnerHtml.AppendHtml(canvas);
    // Matched case-insensitively, the same as the Enum.Parse above.
    if(string.Equals(kind,"heatmap",StringComparison.OrdinalIgnoreCase)){figure.AddCssClass("hi-heatmap");var scroll=HiHtml.Tag("div","hi-heatmap-scroll");scroll.Attributes["role"]="region";scroll.Attributes["tabindex"]="0";scroll.Attributes["aria-label"]=summary;scroll.InnerHtml.AppendHtml(visual);figure.InnerHtml.AppendHtml(scroll);}
    else figure.InnerHtml.AppendHtml(visual);
    var details=HiHtml.Tag("details","hi-chart-data");details.InnerHtml.AppendHtml(HiHtml.Tag("summary",null,text.GetText("ChartData")));
    // tabindex 0 makes the scrolling table reachable by keyboard.
    var scrollTable=HiHtml.Tag("div","hi-table-scroll");scrollTable.Attributes["tabindex"]="0";scrollTable.Attributes["role"]="region";scrollTable.Attributes["aria-label"]=text.GetText("ChartData");
    var table=HiHtml.Tag("table","hi-table");table.Attributes["id"]=id+"-table";table.InnerHtml.AppendHtml(HiHtml.Tag("caption",null,summary));
    var head=HiHtml.Tag("thead");var row=HiHtml.Tag("tr");var corner=HiHtml.Tag("th",null,text.GetText("Label"));corner.Attributes["scope"]="col";row.InnerHtml.AppendHtml(corner);
    foreach(var series in safeModel.Series){var header=HiHtml.Tag("th",null,series.Label);header.Attributes["scope"]="col";row.InnerHtml.AppendHtml(header);}head.InnerHtml.AppendHtml(row);table.InnerHtml.AppendHtml(head);
    var body=HiHtml.Tag("tbody");
    for(int index=0;index<safeModel.Labels.Count;index++)
    {
      row=HiHtml.Tag("tr");var label=HiHtml.Tag("th",null,safeModel.Labels[index]);label.Attributes["scope"]="row";row.InnerHtml.AppendHtml(label);
      // Values are read by label position, so each normalized series needs a value for every
      // label. Null shows NoData; otherwise model.Format or "G" in the current culture applies,
      // e.g. 2.5 gives "2.5" in en-US and "2,5" in de-DE.
      foreach(var series in safeModel.Series)row.InnerHtml.AppendHtml(HiHtml.Tag("td",null,series.Values[index]?.ToString(model.Format??"G",System.Globalization.CultureInfo.CurrentCulture)??text.GetText("NoData")));
      body.InnerHtml.AppendHtml(row);
    }
    table.InnerHtml.AppendHtml(body);scrollTable.InnerHtml.AppendHtml(table);details.InnerHtml.AppendHtml(scrollTable);figure.InnerHtml.AppendHtml(details);
    // With no series at all, All returns true, so NoData is shown then too.
    if(safeModel.Labels.Count==0||safeModel.Series.All(series=>series.Values.All(value=>value is null)))figure.InnerHtml.AppendHtml(HiHtml.Tag("p",null,text.GetText("NoData")));
    return figure;
  }
}
