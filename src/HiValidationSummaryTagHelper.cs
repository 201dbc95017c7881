/*
 * Builds an alert list from the explicit Errors followed, unless IncludeModelState is false, by
 * every model-state error of the current view, with duplicate texts removed.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

[HtmlTargetElement("hi-validation-summary")]
public sealed class HiValidationSummaryTagHelper : HiTagHelper
{
    [ViewContext]
    [HtmlAttributeNotBound]
    public ViewContext ViewContext { get; set; } = null!;
    public IReadOnlyList<string> Errors { get; set; } = Array.Empty<string>();
    public bool IncludeModelState { get; set; } = true;

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-validation-summary");
        output.Attributes.SetAttribute("role", "alert");
        output.Attributes.SetAttribute("tabindex", "-1");
        // Model errors with empty text fall back to the localized InvalidValue message.
        var modelErrors = IncludeModelState
            ? ViewContext.ViewData.ModelState.Values.SelectMany(x => x.Errors)
                .Select(static x => string.IsNullOrEmpty(x.ErrorMessage)
                    ? new HiLocalizationService().GetText("InvalidValue")
                    : x.ErrorMessage)
            : Array.Empty<string>();
        // Distinct keeps first occurrences in order, so an explicit Required and a model-state
        // Required give one item.
        var messages = Errors.Concat(modelErrors).Distinct().ToArray();
        // With no messages the container is still emitted with its role and tabindex, but with no
        // list and no focus flag.
        if (messages.Length == 0)
        {
            return;
        }

        output.Attributes.SetAttribute("data-hi-focus-invalid", "true");
        var list = HiHtml.Tag("ul");
        foreach (var message in messages)
        {
            list.InnerHtml.AppendHtml(HiHtml.Tag("li", null, message));
        }

        output.Content.AppendHtml(list);
    }
}
