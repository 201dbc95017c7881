/*
 * A field tag helper that passes the input type "search" to HiFieldTagHelper and otherwise
 * inherits all of its behaviour.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-search-field")]
public sealed class HiSearchFieldTagHelper : HiFieldTagHelper
{
    public HiSearchFieldTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) { }
    protected override string InputType => "search";
}
