/*
 * Renders Items as an ordered list after passing them through HiPresentationTree.Limit. Each entry
 * shows a bold label, a value paragraph and an optional timestamp. Child items are rendered as
 * nested key/value markup by HiGridHtml.KeyValues, which receives ExpandedIds.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-timeline")]
public sealed class HiTimelineTagHelper : HiTagHelper
{
 public IReadOnlyList<HiKeyValueItem> Items{get;set;}=Array.Empty<HiKeyValueItem>();
 public IReadOnlySet<string> ExpandedIds{get;set;}=new HashSet<string>();
 public override void Process(TagHelperContext context,TagHelperOutput output)
 {
  Element(output,"ol","hi-timeline");
  foreach(var item in HiPresentationTree.Limit(Items))
  {
   var entry=HiHtml.Tag("li");entry.InnerHtml.AppendHtml(HiHtml.Tag("strong",null,item.Label)).AppendHtml(HiHtml.Tag("p",null,item.Value));
   // The visible time uses the culture's short "g" format, and the datetime attribute holds the
   // round-trip "O" value.
   if(item.Timestamp is {} timestamp){var time=HiHtml.Tag("time",null,timestamp.ToString("g"));time.Attributes["datetime"]=timestamp.ToString("O");entry.InnerHtml.AppendHtml(time);}
   if(item.Children.Count>0)entry.InnerHtml.AppendHtml(HiGridHtml.KeyValues(item.Children,ExpandedIds));
   output.Content.AppendHtml(entry);
  }
 }
}
