/*
 * Renders one labelled form field as a div with class hi-form-field, choosing the control from the
 * subclass's InputType. Process resolves the field name from For or Name and gathers shared
 * attributes into one dictionary: id, ARIA state, required, disabled, readonly, min, max and step.
 * It passes that dictionary to the matching IHtmlGenerator method. After the control it appends
 * helper markup where it applies: a search box for autocomplete, an __Invariant marker, hidden
 * inputs that post values of read-only controls, a password toggle, the hint and the errors. The
 * errors shown merge the Errors property with model-state errors.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

public abstract class HiFieldTagHelper : HiTagHelper
{
    /// <summary>
    /// The generator builds every standard control; the metadata provider is used only when For is
    /// null, to make a ModelExplorer from the value.
    /// </summary>
    private readonly IHtmlGenerator html; private readonly IModelMetadataProvider metadataProvider;
    /// <summary>
    /// Recognised values are checkbox, switch, select, multiselect, autocomplete, textarea,
    /// password and radio; any other value becomes the type attribute of a plain text box.
    /// </summary>
    protected abstract string InputType { get; }
    protected HiFieldTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) { html = generator; metadataProvider = metadata; Errors = Array.Empty<string>(); Options = Array.Empty<HiSelectOption>(); Step = "1"; Rows = 4; }
    public ModelExpression? For { get; set; } public string? Name { get; set; } public object? Value { get; set; } public string? Label { get; set; } public string? Hint { get; set; }
    public bool Required { get; set; } public bool Disabled { get; set; } public bool ReadOnly { get; set; }
    public IReadOnlyList<string> Errors { get; set; }
    public IReadOnlyList<HiSelectOption> Options { get; set; }
    public string? Min { get; set; } public string? Max { get; set; } public string Step { get; set; } public int Rows { get; set; }
    [ViewContext, HtmlAttributeNotBound] public ViewContext ViewContext { get; set; } = null!;
    public string? AutoComplete { get; set; }
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        // For takes precedence over Name; when both are missing, rendering stops with
        // ArgumentException.
        var name = For?.Name ?? Name ?? throw new ArgumentException("For or Name is required.");
        // The name is prefixed with the current template's HtmlFieldPrefix, so prefix "Address"
        // and name "City" give "Address.City", and the id below becomes "Address_City".
        var fullName = ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
        var id = TagBuilder.CreateSanitizedId(fullName, "_");
        var label = Label ?? For?.Metadata.DisplayName ?? For?.Metadata.PropertyName ?? name;
        // Model-state errors are looked up under the full name, and empty messages become the
        // localized "InvalidValue". Distinct drops repeats in first-seen order. entry is reused
        // later for the attempted value of read-only controls.
        var messages = Errors.Concat(ViewContext.ViewData.ModelState.TryGetValue(fullName, out var entry) ? entry.Errors.Select(x => string.IsNullOrEmpty(x.ErrorMessage) ? new HiLocalizationService().GetText("InvalidValue") : x.ErrorMessage) : Array.Empty<string>()).Distinct().ToArray();
        // bool.ToString gives "True" or "False", so it is lowercased to the "true" and "false"
        // that ARIA expects.
        var attrs = new Dictionary<string, object?> { ["id"] = id, ["class"] = "hi-input", ["aria-invalid"] = (messages.Length > 0).ToString().ToLowerInvariant() };
        if (Required) { attrs["required"] = "required"; }
        // && binds tighter than ||, so this reads Disabled || (ReadOnly && InputType is one of the
        // listed kinds). These controls ignore readonly, so they are disabled instead, and the
        // hidden inputs added further down carry their value.
        if (Disabled || ReadOnly && InputType is "checkbox" or "switch" or "select" or "multiselect" or "autocomplete" or "range" or "radio") { attrs["disabled"] = "disabled"; }
        if (ReadOnly) { attrs["readonly"] = "readonly"; }
        if (Min is not null) { attrs["min"] = Min; } if (Max is not null) { attrs["max"] = Max; }
        // step is written only for number, range and time; Min and Max above are written for any
        // kind.
        if (InputType is "number" or "range" or "time") { attrs["step"] = Step; }
        // The two ids are joined with a space. For id "Email" with a hint and errors this gives
        // "Email-hint Email-errors"; with neither it is empty and the attribute is left out.
        var describedBy = string.Join(" ", new[] { Hint is null ? null : id + "-hint", messages.Length == 0 ? null : id + "-errors" }.Where(x => x is not null));
        if (describedBy.Length > 0) { attrs["aria-describedby"] = describedBy; }
        // This overwrites the value set above; Trim removes the leading space when describedBy was
        // empty, leaving just "Email-counter".
        if (this is HiTextAreaTagHelper textArea && textArea.CharacterCount is not null) { attrs["aria-describedby"] = $"{describedBy} {id}-counter".Trim(); }
        if (AutoComplete is not null) { attrs["autocomplete"] = AutoComplete; }
        if (this is HiEditorTagHelper) { attrs["maxlength"] = 200_000; }
        // An explicit Value wins over the bound model value.
        var value = Value ?? For?.Model;
        // These settings replace any AutoComplete given. The triple braces give literal braces, so
        // Length 6 produces the pattern "[0-9]{6}".
        if (this is HiOtpInputTagHelper otp) { attrs["inputmode"] = "numeric"; attrs["autocomplete"] = "one-time-code"; attrs["maxlength"] = otp.Length; attrs["pattern"] = $"[0-9]{{{otp.Length}}}"; }
        // Without For, metadata comes from the value's runtime type, or from string when the value
        // is null.
        var explorer = For?.ModelExplorer ?? metadataProvider.GetModelExplorerForType(value?.GetType() ?? typeof(string), value);
        TagBuilder control;
        if (InputType is "checkbox" or "switch")
        {
            control = html.GenerateCheckBox(ViewContext, explorer, name, value as bool?, attrs);
            // aria-checked mirrors whether the generator emitted a checked attribute.
            if (InputType == "switch") { control.Attributes["role"] = "switch"; control.Attributes["aria-checked"] = control.Attributes.ContainsKey("checked") ? "true" : "false"; }
        }
        else if (InputType is "select" or "multiselect" or "autocomplete")
        {
            var multiple = InputType == "multiselect";
            // Current values come from model state or the model and may be null; the option lists
            // below then compare each option Id with value's text.
            var selected = html.GetCurrentValues(ViewContext, explorer, name, multiple);
            if (multiple) { attrs["size"] = "5"; }
            if (InputType == "autocomplete") { attrs["data-hi-autocomplete"] = "true"; }
            // Autocomplete passes an empty option label, which adds a blank first option; the
            // other kinds pass null and get none.
            control = html.GenerateSelect(ViewContext, explorer, InputType == "autocomplete" ? string.Empty : null, name, Options.Select(x => new SelectListItem(x.Label, x.Id, selected?.Contains(x.Id) ?? x.Id == value?.ToString(), x.Disabled)), multiple, attrs);
        }
        else if (InputType == "textarea")
        {
            control = html.GenerateTextArea(ViewContext, explorer, name, Rows, 0, attrs);
            // With no For and no posted entry, the content is replaced with the value's text so an
            // explicit Value is shown; Append encodes it.
            if (For is null && !ViewContext.ViewData.ModelState.ContainsKey(fullName)) { control.InnerHtml.Clear(); control.InnerHtml.Append(value?.ToString() ?? string.Empty); }
        }
        else if (InputType == "password")
        {
            // The value argument is null, so a password is never echoed back into the page.
            control = html.GeneratePassword(ViewContext, explorer, name, null, attrs);
        }
        else if (InputType == "radio")
        {
            // Radio options are grouped in a fieldset whose legend carries the label, which is why
            // the separate label element is skipped for radio further down.
            control = HiHtml.Tag("fieldset", "hi-radio-group");
            control.Attributes["id"] = id;
            control.InnerHtml.AppendHtml(HiHtml.Tag("legend", text: label));
            // If the generator reports no current values, the set falls back to value's text, or
            // is empty when value is null.
            var selected = html.GetCurrentValues(ViewContext, explorer, name, false) ?? new HashSet<string>(value is null ? [] : [value.ToString()!]);
            for (var index = 0; index < Options.Count; index++)
            {
                var option = Options[index];
                // Each option gets its own id, such as "Color-0" and "Color-1", so each label's
                // for attribute can point at its input.
                var optionId = $"{id}-{index}";
                var input = html.GenerateRadioButton(ViewContext, explorer, name, option.Id, selected.Contains(option.Id), new { id = optionId, disabled = option.Disabled || Disabled || ReadOnly ? "disabled" : null });
                // Enabled options have the disabled key removed, so they carry no disabled
                // attribute at all.
                if (!option.Disabled && !Disabled && !ReadOnly) { input.Attributes.Remove("disabled"); }
                var labelTag = HiHtml.Tag("label");
                labelTag.Attributes["for"] = optionId;
                labelTag.InnerHtml.AppendHtml(input).Append(option.Label);
                control.InnerHtml.AppendHtml(labelTag);
            }
        }
        else
        {
            attrs["type"] = InputType;
            // Date values are formatted as yyyy-MM-dd and time values as HH:mm:ss, matching the
            // value formats of HTML date and time inputs.
            control = html.GenerateTextBox(ViewContext, explorer, name, value, InputType == "date" ? "{0:yyyy-MM-dd}" : InputType == "time" ? "{0:HH:mm:ss}" : null, attrs);
        }
        Element(output, "div", "hi-form-field");
        // The original child content is cleared so that only the generated markup is rendered.
        output.Content.Clear();
        if (InputType != "radio") { var labelTag = HiHtml.Tag("label", text: label); labelTag.Attributes["for"] = id; output.Content.AppendHtml(labelTag); }
        output.Content.AppendHtml(control);
        if (InputType == "autocomplete")
        {
            // The search box goes into PreContent, before the label and the select, and
            // aria-controls links it to the select by id.
            output.Attributes.SetAttribute("data-hi-autocomplete-root", "true");
            var search = HiHtml.Tag("input", "hi-input");
            search.TagRenderMode = TagRenderMode.SelfClosing;
            search.Attributes["type"] = "search";
            search.Attributes["aria-label"] = label + " — " + new HiLocalizationService().GetText("Search");
            search.Attributes["data-hi-autocomplete-search"] = "true";
            search.Attributes["autocomplete"] = "off";
            search.Attributes["aria-controls"] = id;
            if (Disabled || ReadOnly) { search.Attributes["disabled"] = "disabled"; }
            output.PreContent.AppendHtml(search);
        }
        // Each number, range, date or time field posts its full name under __Invariant, so a form
        // posts one such name for each of these fields.
        if (InputType is "number" or "range" or "date" or "time")
        {
            var invariant = HiHtml.Tag("input");
            invariant.TagRenderMode = TagRenderMode.SelfClosing;
            invariant.Attributes["type"] = "hidden";
            invariant.Attributes["name"] = "__Invariant";
            invariant.Attributes["value"] = fullName;
            output.Content.AppendHtml(invariant);
        }
        // Same precedence as above. A read-only control that was disabled at that point is not
        // submitted, so its value is reposted through hidden inputs.
        if (!Disabled && ReadOnly && InputType is "checkbox" or "switch" or "select" or "multiselect" or "autocomplete" or "range" or "radio")
        {
            var hidden = HiHtml.Tag("input"); hidden.TagRenderMode = TagRenderMode.SelfClosing; hidden.Attributes["type"] = "hidden"; hidden.Attributes["name"] = fullName;
            // A checkbox or switch posts "true" or "false" from its checked state. Other kinds
            // post the attempted value from model state, then the value's text, then an empty
            // string.
            hidden.Attributes["value"] = InputType is "checkbox" or "switch" ? control.Attributes.ContainsKey("checked") ? "true" : "false" : entry?.AttemptedValue ?? value?.ToString() ?? string.Empty;
            if (InputType == "multiselect")
            {
                // A multiselect posts one hidden input per current value, and the single hidden
                // input built above is not used.
                foreach (var item in html.GetCurrentValues(ViewContext, explorer, name, true) ?? new HashSet<string>())
                {
                    var selected = HiHtml.Tag("input"); selected.TagRenderMode = TagRenderMode.SelfClosing; selected.Attributes["type"] = "hidden"; selected.Attributes["name"] = fullName; selected.Attributes["value"] = item;
                    output.Content.AppendHtml(selected);
                }
            }
            else { output.Content.AppendHtml(hidden); }
        }
        else if (!Disabled && InputType is "checkbox" or "switch")
        {
            // An editable checkbox gets the generator's hidden companion input, so an unchecked
            // box still posts a value.
            output.Content.AppendHtml(html.GenerateHiddenForCheckbox(ViewContext, explorer, name));
        }
        // The toggle button targets the input by id and starts unpressed. Only Disabled disables
        // it; ReadOnly does not.
        if (InputType == "password") { var toggle = HiHtml.Tag("button", "hi-button hi-button-secondary", new HiLocalizationService().GetText("ShowPassword")); toggle.Attributes["type"] = "button"; toggle.Attributes["data-hi-password"] = id; toggle.Attributes["aria-controls"] = id; toggle.Attributes["aria-pressed"] = "false"; if (Disabled) { toggle.Attributes["disabled"] = "disabled"; } output.Content.AppendHtml(toggle); }
        // The control was already appended, but a TagBuilder is written only when the output is
        // rendered, so this attribute still appears.
        if (InputType == "search") { control.Attributes["data-hi-search"] = "300"; }
        // The hint and error ids match the ones referenced in aria-describedby.
        if (Hint is not null) { var hint = HiHtml.Tag("div", "hi-field-hint", Hint); hint.Attributes["id"] = id + "-hint"; output.Content.AppendHtml(hint); }
        if (messages.Length > 0)
        {
            var errors = HiHtml.Tag("ul", "hi-field-errors");
            errors.Attributes["id"] = id + "-errors";
            foreach (var error in messages) { errors.InnerHtml.AppendHtml(HiHtml.Tag("li", text: error)); }
            output.Content.AppendHtml(errors);
        }
    }
}
