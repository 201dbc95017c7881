/*
 * Renders a KPI card and a status badge from bound properties, and exposes hi-system-status as a
 * HiBannerTagHelper that adds nothing of its own. Both rendering helpers first call Element to
 * rename the tag, merge Class and drop on* and style attributes, then append markup built with
 * HiHtml. The card writes its label and value into PreContent and all optional extras into
 * PostContent, so any child content sits between them.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-stat-card")]
public sealed class HiStatCardTagHelper : HiTagHelper
{
 public string Label{get;set;}=string.Empty;
 public string? ValueText { get; set; }
 public string? Unit{get;set;}
 public string? Icon{get;set;}
 public HiSeverity Severity{get;set;}
 public DateTimeOffset? Timestamp{get;set;}
 public bool IsStale{get;set;}
 public string? TrendText{get;set;}
 public HiTrendDirection TrendDirection{get;set;}
 public HiTrendEvaluation Evaluation{get;set;}
 public override void Process(TagHelperContext context,TagHelperOutput output)
 {
  Element(output,"article","hi-card hi-kpi-card");
  // The severity enum name, lower-cased, is exposed as a data attribute on the card.
  output.Attributes.SetAttribute("data-hi-severity",Severity.ToString().ToLowerInvariant());
  output.PreContent.AppendHtml(HiHtml.Tag("h3","hi-kpi-label",Label));
  // A missing value shows a dash, and Unit always follows after a space, so "42" with "ms" gives
  // "42 ms".
  output.PreContent.AppendHtml(HiHtml.Tag("p","hi-kpi-value hi-number",(ValueText??"—")+" "+Unit));
  // Screen readers get a spoken "no data" text only when ValueText is null.
  if(ValueText is null)output.PostContent.AppendHtml(HiHtml.Tag("span","hi-visually-hidden","Brak danych / No data"));
  if(TrendText is not null)output.PostContent.AppendHtml(HiHtml.Tag("span","hi-trend is-"+Evaluation.ToString().ToLowerInvariant(),TrendText));
  // The visible text uses the short general "g" format of the current culture, while the datetime
  // attribute carries the round-trip "O" form.
  if(Timestamp is {} timestamp){var time=HiHtml.Tag("time",null,timestamp.ToString("g"));time.Attributes["datetime"]=timestamp.ToString("O");output.PostContent.AppendHtml(time);}
  if(IsStale)output.PostContent.AppendHtml(HiHtml.Tag("span","hi-status","Stale / Nieaktualne"));
 }
}
[HtmlTargetElement("hi-status-badge")]
public sealed class HiStatusBadgeTagHelper : HiTagHelper
{
 public string Text{get;set;}=string.Empty;
 public HiSeverity Severity{get;set;}
 public string? Icon{get;set;}
 public override void Process(TagHelperContext context,TagHelperOutput output){
  // The class written by Element is replaced below by one that also carries the severity class.
  Element(output,"span","hi-badge");
  // Explicitly sanitize: the caller may bind an arbitrary Severity (e.g. from user input),
  // and raw concatenation would allow an unknown enum value to inject CSS class fragments.
  output.Attributes.SetAttribute("class","hi-badge hi-severity-"+(Enum.IsDefined(Severity)?Severity.ToString().ToLowerInvariant():"neutral")+" "+Class);
  // The icon is emitted only when HiUrlPolicy.IsSafeAsset accepts Icon; the empty alt marks it as
  // decorative.
  if(LanbeZa.UI.Core.Security.HiUrlPolicy.IsSafeAsset(Icon)){var img=HiHtml.Tag("img","hi-button-icon");img.Attributes["src"]=Icon;img.Attributes["alt"]="";output.Content.AppendHtml(img);}
  // Append, unlike AppendHtml, HTML-encodes Text.
  output.Content.Append(Text);
 }
}
[HtmlTargetElement("hi-system-status")]
public sealed class HiSystemStatusTagHelper : HiBannerTagHelper;
