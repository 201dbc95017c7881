/*
 * Exposes the shared field tag helper as hi-multi-select, reporting "multiselect" as its InputType
 * to the base class.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-multi-select")]
public sealed class HiMultiSelectTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiFieldTagHelper(generator, metadata)
{ protected override string InputType => "multiselect"; }
