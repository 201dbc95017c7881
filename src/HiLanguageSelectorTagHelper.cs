/*
 * Renders a language picker as a div marked with a data-hi-language-selector attribute that wraps
 * a single select field. The select comes from a nested HiSelectTagHelper. It gets the same
 * generator, metadata and ViewContext as this helper, and HiTagHelperRenderer turns it into HTML
 * that is appended as content.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-language-selector")]
public sealed class HiLanguageSelectorTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiTagHelper
{
    [HtmlAttributeNotBound, ViewContext] public ViewContext ViewContext { get; set; }
    public string? Label { get; set; }
    public IReadOnlyList<HiSelectOption> Options { get; set; } = [];
    public string? SelectedId { get; set; }
    public bool Allowed { get; set; } = true;
    public string Name { get; set; } = "Language";
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-identity-selector"); output.Attributes.SetAttribute("data-hi-language-selector", "true");
        // A null Label falls back to the localized "Language" text. Allowed false becomes Disabled
        // on the inner select, and SelectedId becomes its Value.
        output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(new HiSelectTagHelper(generator, metadata) { Name = Name, Label = Label ?? new HiLocalizationService().GetText("Language"), Options = Options, Value = SelectedId, Disabled = !Allowed, ViewContext = ViewContext }));
    }
}
