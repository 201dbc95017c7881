/*
 * Wraps the grid table from HiGridHtml in a focusable, labelled scroll region and adds a localized
 * no-data paragraph when the current page has no items. Pagination goes into PostElement, so it
 * renders after the scroll wrapper rather than inside it.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-table")]
public sealed class HiTableTagHelper : HiTagHelper
{
 public string Caption{get;set;}="Data";
 public GridResult<HiGridRow> Result{get;set;}=new();
 public GridQuery Query{get;set;}=new();
 public IReadOnlyList<HiGridColumn> Columns{get;set;}=Array.Empty<HiGridColumn>();
 public string? Href{get;set;}
 public IReadOnlySet<string> SelectedKeys{get;set;}=new HashSet<string>();
 public bool Selectable{get;set;}
 public override void Process(TagHelperContext context,TagHelperOutput output){
  Element(output,"div","hi-table-scroll");
  // tabindex 0 and the region role make the scroll container reachable by keyboard and named by
  // Caption.
  output.Attributes.SetAttribute("tabindex","0");output.Attributes.SetAttribute("role","region");output.Attributes.SetAttribute("aria-label",Caption);
  output.Content.AppendHtml(HiGridHtml.Table(Caption,Result,Query,Columns,Href,SelectedKeys,Selectable));
  if(Result.Items.Count==0){output.Content.AppendHtml(HiHtml.Tag("p",null,new HiLocalizationService().GetText("NoData")));}
  // Pagination receives the normalized query, while the table above receives Query as bound.
  output.PostElement.AppendHtml(HiGridHtml.Pagination(Query.Normalize(),Result.TotalCount,Result.HasMore,Result.NextCursor,Href));
 }
}
