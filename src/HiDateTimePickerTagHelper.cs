/*
 * Renders a wall-clock date-time field for a named time zone. It emits a datetime-local input
 * posted as name.Local and a select of UTC offsets posted as name.Offset, whose options come from
 * HiDateTimeConversion.Resolve. Settings come from tag attributes, and a
 * HiDateTimeBindingAttribute on the bound property can override them.
 * HiDateTimeConversion.Validate checks the settings before any markup is built. Values the last
 * post recorded in ModelState take precedence over the model when the field is redisplayed.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Services;
using LanbeZa.UI.Mvc.ModelBinding;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-date-time-picker")]
public sealed class HiDateTimePickerTagHelper : HiTagHelper
{
    public ModelExpression? For { get; set; }
    public string Label { get; set; } = string.Empty;
    public string? Name { get; set; }
    public DateTimeOffset? Value { get; set; }
    public string TimeZoneId { get; set; } = "UTC";
    public int MinuteStep { get; set; } = 1;
    public string? Hint { get; set; }
    public DateTimeOffset? Min { get; set; }
    public DateTimeOffset? Max { get; set; }
    public bool Required { get; set; }
    public bool Disabled { get; set; }
    public bool ReadOnly { get; set; }
    [ViewContext, HtmlAttributeNotBound] public ViewContext ViewContext { get; set; } = default!;
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        var metadata = For?.Metadata as Microsoft.AspNetCore.Mvc.ModelBinding.Metadata.DefaultModelMetadata;
        // The binding attribute's zone and step always replace the tag's. Its Min and Max replace
        // the tag's only when ParseBoundary returns a value, so a null result keeps the bound set
        // on the tag.
        if (metadata?.Attributes.Attributes.OfType<HiDateTimeBindingAttribute>().FirstOrDefault() is { } binding)
        {
            TimeZoneId = binding.TimeZoneId;
            MinuteStep = binding.MinuteStep;
            Min = HiDateTimeBindingAttribute.ParseBoundary(binding.Min) ?? Min;
            Max = HiDateTimeBindingAttribute.ParseBoundary(binding.Max) ?? Max;
        }
        // The zone returned here is the one used below to convert the stored instant for display.
        var zone = HiDateTimeConversion.Validate(TimeZoneId, MinuteStep, Min, Max);
        var template = ViewContext.ViewData.TemplateInfo;
        // For wins over Name, and having neither throws. The template prefix is applied, e.g. Name
        // Appointment under prefix Order gives Order.Appointment, and the sanitized id becomes
        // Order_Appointment.
        var fullName = template.GetFullHtmlFieldName(For?.Name
            ?? Name
            ?? throw new ArgumentException("For or Name is required."));
        if (string.IsNullOrWhiteSpace(Label))
            throw new ArgumentException("Label is required.");
        var id = TagBuilder.CreateSanitizedId(fullName, "_");
        // An explicit Value wins over the model. The conversion keeps the instant and re-expresses
        // it at the zone's offset, e.g. 12:00 UTC in a zone at +02:00 becomes 14:00+02:00.
        var value = Value ?? For?.Model as DateTimeOffset?;
        var local = value is { } then
            ? (DateTimeOffset?)TimeZoneInfo.ConvertTime(then, zone)
            : null;
        // After a post, the .Local and .Offset sub-keys exist in ModelState, so a redisplayed form
        // echoes exactly what was typed, even unparsable text. Otherwise the local time is
        // formatted to minute precision in the yyyy-MM-ddTHH:mm shape datetime-local expects.
        var submitted = ViewContext.ViewData.ModelState.TryGetValue(fullName + ".Local", out var localEntry)
            ? localEntry.AttemptedValue
            : local?.ToString("yyyy-MM-dd'T'HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        // Offsets travel as whole minutes, e.g. +05:30 becomes 330 and -03:00 becomes -180. Text
        // that is not an integer reaches Resolve as null.
        var submittedOffset = ViewContext.ViewData.ModelState.TryGetValue(fullName + ".Offset", out var offsetEntry)
            ? offsetEntry.AttemptedValue
            : local?.Offset.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture);
        var state = HiDateTimeConversion.Resolve(submitted, TimeZoneId,
            int.TryParse(submittedOffset, out var offset) ? offset : null,
            MinuteStep, Min, Max, Required);
        var text = new HiLocalizationService();
        // Only errors keyed by the bare field name are shown here, not those under the .Local or
        // .Offset sub-keys. An error with an empty message falls back to the localized
        // InvalidValue text.
        var errors = ViewContext.ViewData.ModelState.TryGetValue(fullName, out var entry)
            ? entry.Errors.Select(error => string.IsNullOrEmpty(error.ErrorMessage) ? text.GetText("InvalidValue") : error.ErrorMessage).ToArray()
            : [];
        Element(output, "div", "hi-form-field");
        output.Attributes.SetAttribute("data-hi-datetime", TimeZoneId);
        output.Attributes.SetAttribute("data-hi-invalid", text.GetText("InvalidLocalTime"));
        output.Attributes.SetAttribute("data-hi-ambiguous", text.GetText("AmbiguousLocalTime"));
        output.Attributes.SetAttribute("data-hi-range-error", text.GetText("DateTimeOutOfRange"));
        // Bounds are written as Unix epoch milliseconds in invariant culture, or as an empty
        // string when unset.
        output.Attributes.SetAttribute("data-hi-min", Min?.ToUnixTimeMilliseconds().ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "");
        output.Attributes.SetAttribute("data-hi-max", Max?.ToUnixTimeMilliseconds().ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "");
        var label = HiHtml.Tag("label", null, Label);
        label.Attributes["for"] = id;
        var input = HiHtml.Tag("input", "hi-input");
        input.TagRenderMode = TagRenderMode.SelfClosing;
        input.Attributes["id"] = id;
        input.Attributes["name"] = fullName + ".Local";
        input.Attributes["type"] = "datetime-local";
        input.Attributes["value"] = submitted ?? "";
        // The HTML step attribute is in seconds, so a MinuteStep of 15 gives 900.
        input.Attributes["step"] = (MinuteStep * 60).ToString(System.Globalization.CultureInfo.InvariantCulture);
        input.Attributes["aria-describedby"] = id + "-zone " + id + "-errors";
        input.Attributes["aria-invalid"] = errors.Length > 0 ? "true" : "false";
        if (Disabled)
            input.Attributes["disabled"] = "disabled";
        if (ReadOnly)
            input.Attributes["readonly"] = "readonly";
        if (Required)
            input.Attributes["required"] = "required";
        // The hint joins the zone id, the value's offset and Hint with spaces. With no value the
        // offset part is empty, leaving two adjacent spaces.
        var hint = HiHtml.Tag("p", "hi-field-hint", TimeZoneId + " " + local?.ToString("zzz", System.Globalization.CultureInfo.InvariantCulture) + " " + Hint);
        hint.Attributes["id"] = id + "-zone";
        var chooseLabel = HiHtml.Tag("label", null, text.GetText("ChooseOffset"));
        chooseLabel.Attributes["for"] = id + "-offset";
        var select = HiHtml.Tag("select", "hi-input");
        select.Attributes["id"] = id + "-offset";
        select.Attributes["name"] = fullName + ".Offset";
        select.Attributes["data-hi-offset"] = "true";
        // A select ignores readonly, so it is disabled instead. Disabled controls post nothing,
        // which is why the hidden input at the end re-posts the offset.
        if (Disabled || ReadOnly)
            select.Attributes["disabled"] = "disabled";
        var placeholder = HiHtml.Tag("option", null, text.GetText("ChooseOffset"));
        placeholder.Attributes["value"] = "";
        select.InnerHtml.AppendHtml(placeholder);
        // The empty placeholder option comes first, so no offset is chosen unless one of these
        // options matches.
        foreach (var choice in state.Choices)
        {
            var option = HiHtml.Tag("option", null, choice.ToString("zzz", System.Globalization.CultureInfo.InvariantCulture) + " — " + choice.UtcDateTime.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture) + " UTC");
            option.Attributes["value"] = choice.Offset.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Matching is a string comparison, so the option is selected only when its minute
            // count is written exactly like the posted or derived offset.
            if (option.Attributes["value"] == submittedOffset)
                option.Attributes["selected"] = "selected";
            select.InnerHtml.AppendHtml(option);
        }
        var error = HiHtml.Tag("div", "hi-field-errors", string.Join(" ", errors));
        error.Attributes["id"] = id + "-errors";
        error.Attributes["role"] = "status";
        output.Content.AppendHtml(label).AppendHtml(input).AppendHtml(hint)
            .AppendHtml(chooseLabel).AppendHtml(select).AppendHtml(error);
        // The hidden offset is added only for a read-only field with a known offset. A disabled
        // field posts nothing at all, which matches its disabled datetime input.
        if (ReadOnly && !Disabled && submittedOffset is not null)
        {
            var offsetInput = HiHtml.Tag("input");
            offsetInput.Attributes["type"] = "hidden";
            offsetInput.Attributes["name"] = fullName + ".Offset";
            offsetInput.Attributes["value"] = submittedOffset;
            output.Content.AppendHtml(offsetInput);
        }
    }
}
