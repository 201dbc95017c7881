/*
 * Renders tenant markup. The card writes the tenant's display name as a heading, followed by the
 * child content. The selector does not build its own dropdown: it fills a HiSelectTagHelper with
 * the injected generator and metadata, its own ViewContext and its mapped properties, renders it
 * through HiTagHelperRenderer, and appends the result inside a marked wrapper div.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using System.Threading.Tasks;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-tenant-card")]
public sealed class HiTenantCardTagHelper:HiTagHelper{public TenantPresentation Tenant{get;set;}=new();public override async Task ProcessAsync(TagHelperContext context,TagHelperOutput output){Element(output,"article","hi-card hi-tenant-card");var content=output.Content.AppendHtml(HiHtml.Tag("h3",null,Tenant.DisplayName));var child=await output.GetChildContentAsync();content.AppendHtml(child);}}
[HtmlTargetElement("hi-tenant-selector")]
public sealed class HiTenantSelectorTagHelper:HiTagHelper
{
 private readonly IHtmlGenerator generator; private readonly IModelMetadataProvider metadata;
 /// <summary>
 /// Defaults: no options, selection allowed, and the field name "Tenant".
 /// </summary>
 public HiTenantSelectorTagHelper(IHtmlGenerator generator,IModelMetadataProvider metadata){this.generator=generator;this.metadata=metadata;Options=Array.Empty<HiSelectOption>();Allowed=true;Name="Tenant";}
 public string? Label {get;set;} public IReadOnlyList<HiSelectOption> Options{get;set;} public string? SelectedId{get;set;} public bool Allowed{get;set;} public string Name{get;set;}
 /// <summary>
 /// Razor injects the current ViewContext instead of binding it from an attribute; it is handed on
 /// to the inner select.
 /// </summary>
 [ViewContext, HtmlAttributeNotBound] public ViewContext ViewContext {get;set;}=null!;
 public override async Task ProcessAsync(TagHelperContext context,TagHelperOutput output)
 {
  Element(output,"div","hi-identity-selector");output.Attributes.SetAttribute("data-hi-tenant-selector","true");
  // Disabled is the inverse of Allowed, and a missing Label falls back to the localized "Tenant"
  // text.
  var select=new HiSelectTagHelper(generator,metadata){Name=Name,Label=Label??new HiLocalizationService().GetText("Tenant"),Options=Options,Value=SelectedId,Disabled=!Allowed,ViewContext=ViewContext};
  var rendered=await HiTagHelperRenderer.RenderAsync(select);output.Content.AppendHtml(rendered);
 }
}
