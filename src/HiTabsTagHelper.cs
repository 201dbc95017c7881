/*
 * Renders an accessible tab set: one button per item in a tablist, followed by a single panel that
 * wraps the element's child content. Every tab points to that same panel through aria-controls,
 * and the panel is labelled by whichever tab is selected. The selected id is resolved once and
 * drives aria-selected, tabindex and the panel label together.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using System.Linq;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-tabs")]
public sealed class HiTabsTagHelper : HiTagHelper
{
 public IReadOnlyList<HiSelectOption> Items{get;set;}=Array.Empty<HiSelectOption>();
 public string SelectedId{get;set;}=string.Empty;
 public string Label{get;set;}=string.Empty;
 /// <summary>
 /// A fresh GUID per instance keeps the ids of several tab sets on one page distinct.
 /// </summary>
 public string Id{get;set;}=$"hi-tabs-{Guid.NewGuid():N}";
 public override async Task ProcessAsync(TagHelperContext context,TagHelperOutput output){
  // Child content is captured before Element renames the output, and it is later moved into the
  // panel.
  var child=await output.GetChildContentAsync();
  Element(output,"div","hi-tabs");
  output.Attributes.SetAttribute("id",Id);output.Attributes.SetAttribute("data-hi-tabs","true");
  var list=HiHtml.Tag("div","hi-tab-list");list.Attributes["role"]="tablist";list.Attributes["aria-label"]=Label;
  // Structural selection is separate from a disabled option. A disabled selected option
  // therefore cannot promote an arbitrary enabled sibling.
  var selected=Items.FirstOrDefault(item=>item.Id==SelectedId&&!item.Disabled)?.Id??Items.FirstOrDefault(item=>!item.Disabled)?.Id;
  foreach(var item in Items){
   var button=HiHtml.Tag("button","hi-tab",item.Label);button.Attributes["type"]="button";button.Attributes["role"]="tab";
   // Roving tabindex: only the selected tab is in the tab order.
   button.Attributes["aria-selected"]=(item.Id==selected).ToString().ToLowerInvariant();button.Attributes["tabindex"]=item.Id==selected?"0":"-1";
   button.Attributes["data-hi-tab"]=item.Id;button.Attributes["id"]=Id+"-tab-"+item.Id;button.Attributes["aria-controls"]=Id+"-panel";
   if(item.Disabled) button.Attributes["disabled"]="disabled";
   list.InnerHtml.AppendHtml(button);
  }
  output.PreContent.AppendHtml(list);
  var panel=HiHtml.Tag("section");panel.Attributes["id"]=Id+"-panel";panel.Attributes["role"]="tabpanel";panel.Attributes["aria-labelledby"]=Id+"-tab-"+selected;panel.Attributes["tabindex"]="0";panel.InnerHtml.AppendHtml(child);
  output.Content.SetHtmlContent(panel);
 }
}
