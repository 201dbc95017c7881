/*
 * Renders a labelled theme dropdown limited to light, dark and system, with the bound SelectedId
 * preselected. Any other SelectedId throws before any output is produced. A new GUID id on each
 * render ties the label to the select, and option texts come from localization keys derived from
 * each value.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-theme-selector")]
public sealed class HiThemeSelectorTagHelper : HiTagHelper
{
 public string Label{get;set;}="Theme";
 public string SelectedId{get;set;}="light";
 public string Name{get;set;}="Theme";
 public override void Process(TagHelperContext context,TagHelperOutput output)
 {
  if(SelectedId is not ("light" or "dark" or "system"))throw new ArgumentException("Theme must be light, dark or system.");
  Element(output,"div","hi-theme-selector");
  var id="hi-theme-"+Guid.NewGuid().ToString("N");
  var label=HiHtml.Tag("label",null,Label);label.Attributes["for"]=id;
  var select=HiHtml.Tag("select","hi-input");select.Attributes["id"]=id;select.Attributes["name"]=Name;select.Attributes["data-hi-theme-selector"]="true";
  var localization=new HiLocalizationService();
  // The key capitalizes the value's first letter, so "dark" looks up "ThemeDark".
  foreach(var value in new[]{"light","dark","system"}){var option=HiHtml.Tag("option",null,localization.GetText("Theme"+char.ToUpperInvariant(value[0])+value[1..]));option.Attributes["value"]=value;if(value==SelectedId)option.Attributes["selected"]="selected";select.InnerHtml.AppendHtml(option);}
  output.Content.AppendHtml(label).AppendHtml(select);
 }
}
