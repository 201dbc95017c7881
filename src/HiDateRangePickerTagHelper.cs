/*
 * Renders a start/end date pair as a fieldset with a legend. Each half is delegated to a newly
 * built HiDatePickerTagHelper, rendered through HiTagHelperRenderer and appended in start-then-end
 * order. Name, Min, Max and Disabled go unchanged to both pickers, while Value is split into its
 * Start and End parts.
 */
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-date-range-picker")]
public sealed class HiDateRangePickerTagHelper : HiTagHelper
{
    private IHtmlGenerator _generator;
    private IModelMetadataProvider _metadataProvider;
    public HiDateRangePickerTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata)
    {
        _generator = generator;
        _metadataProvider = metadata;
        // With these defaults the tag renders with no attributes set: the fields post as
        // Range.Start and Range.End, and each shows whatever Start or End a new HiDateRange holds.
        Name = "Range";
        Value = new HiDateRange();
        Label = "Date range";
        StartLabel = "Start";
        EndLabel = "End";
    }
    public string Name { get; set; }
    public HiDateRange Value { get; set; }
    public string Label { get; set; }
    public string StartLabel { get; set; }
    public string EndLabel { get; set; }
    public string? Min { get; set; }
    public string? Max { get; set; }
    public bool Disabled { get; set; }
    [ViewContext, HtmlAttributeNotBound] public ViewContext ViewContext { get; set; } = default!;
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "fieldset", "hi-date-range");
        // The fieldset carries a marker attribute and the localized InvalidValue text as data
        // attributes, so the message travels with the markup.
        output.Attributes.SetAttribute("data-hi-date-range", "true");
        output.Attributes.SetAttribute("data-hi-invalid-message",
            new Core.Localization.HiLocalizationService().GetText("InvalidValue"));
        output.Content.AppendHtml(HiHtml.Tag("legend", null, Label));
        foreach (var isStart in new[] { true, false })
        {
            // Razor fills [ViewContext] properties only on tag helpers it creates, so each
            // hand-built child must be given this ViewContext. The .Start and .End suffixes let
            // model binding fill the two properties of one HiDateRange.
            var rendered = await HiTagHelperRenderer.RenderAsync(new HiDatePickerTagHelper(_generator, _metadataProvider)
            {
                ViewContext = ViewContext,
                Name = Name + (isStart ? ".Start" : ".End"),
                Value = isStart ? Value.Start : Value.End,
                Label = isStart ? StartLabel : EndLabel,
                Min = Min,
                Max = Max,
                Disabled = Disabled
            });
            output.Content.AppendHtml(rendered);
        }
    }
}
