/*
 * Builds a POST identity form whose fields depend on the subclass's Kind. "mfa" gives Code only,
 * "login" gives Email, Password and RememberMe, "forgot" gives Email, and "reset" gives Password
 * and ConfirmPassword; any other Kind gets Email and Password. Output order is the antiforgery
 * token, the validation summary, the fields, a status paragraph, the submit button, then the child
 * content.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

public abstract class HiIdentityFormTagHelper<TModel>(IHtmlGenerator generator, IModelMetadataProvider metadata) : HiTagHelper where TModel : class, new() {
    protected abstract string Kind { get; }
    public TModel? Model { get; set; }
    public HiIdentityLabels? Labels { get; set; }
    public string? Prefix { get; set; }
    public string? Action { get; set; }
    public IReadOnlyList<string> Errors { get; set; } = Array.Empty<string>();
    public string? StatusMessage { get; set; }
    public bool Busy { get; set; }
    public bool Disabled { get; set; }
    [ViewContext, HtmlAttributeNotBound] public ViewContext? ViewContext { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        Element(output, "form", "hi-identity-form");
        output.Attributes.SetAttribute("method", "post");
        output.Attributes.SetAttribute("data-hi-identity", "true");
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant());
        if (Action is not null) {
            // Throws instead of silently dropping an action that fails the URL policy; with no
            // Action, no action attribute is written.
            if (!HiUrlPolicy.IsSafeAsset(Action)) throw new ArgumentException("A safe HTTP or relative form action is required.");
            output.Attributes.SetAttribute("action", Action);
        }
        output.Content.AppendHtml(generator.GenerateAntiforgery(ViewContext!));
        // The summary gets Errors plus model-state errors, so IncludeModelState is false. With a
        // Prefix of "User", keys like "User.Email" match but "UserName" does not. Empty messages
        // become the localized "InvalidValue".
        output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(new HiValidationSummaryTagHelper { ViewContext = ViewContext!, IncludeModelState = false, Errors = [.. Errors, .. ViewContext!.ViewData.ModelState.Where(x => string.IsNullOrEmpty(Prefix) || x.Key.StartsWith(Prefix + ".", StringComparison.Ordinal)).SelectMany(x => x.Value!.Errors).Select(x => string.IsNullOrEmpty(x.ErrorMessage) ? new HiLocalizationService().GetText("InvalidValue") : x.ErrorMessage)] }));
        var text = new HiLocalizationService();
        var explorer = metadata.GetModelExplorerForType(typeof(TModel), Model)!;
        async Task Add(string property, string label, string type) {
            // The expression name carries the prefix (for example "User.Email"), so posted values
            // bind to the prefixed model and line up with the model-state keys filtered above.
            var expr = new ModelExpression(string.IsNullOrWhiteSpace(Prefix) ? property : Prefix + "." + property, explorer.GetExplorerForProperty(property));
            // Unrecognized type strings fall through to a password field.
            HiFieldTagHelper field = type switch { "email" => new HiEmailFieldTagHelper(generator, metadata), "checkbox" => new HiCheckboxTagHelper(generator, metadata), "otp" => new HiOtpInputTagHelper(generator, metadata), _ => new HiPasswordFieldTagHelper(generator, metadata) };
            // Every field except the checkbox is required. Autocomplete is "email" for email
            // fields; all other fields get "new-password" in a reset form, so ConfirmPassword does
            // too, and "current-password" otherwise, including the OTP and checkbox fields.
            field.ViewContext = ViewContext!; field.For = expr; field.Label = label; field.Required = type != "checkbox"; field.Disabled = Busy || Disabled; field.AutoComplete = type == "email" ? "email" : Kind == "reset" ? "new-password" : "current-password";
            output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(field));
        }
        // The verification-code label is always localized; Labels has no override for it.
        if (Kind == "mfa") await Add("Code", text.GetText("VerificationCode"), "otp");
        if (Kind is not ("reset" or "mfa")) await Add("Email", Labels?.Email ?? text.GetText("Email"), "email");
        if (Kind is not ("forgot" or "mfa")) await Add("Password", Labels?.Password ?? text.GetText(Kind == "reset" ? "NewPassword" : "Password"), "password");
        if (Kind == "login") await Add("RememberMe", Labels?.RememberMe ?? text.GetText("RememberMe"), "checkbox");
        if (Kind == "reset") await Add("ConfirmPassword", Labels?.ConfirmPassword ?? text.GetText("ConfirmPassword"), "password");
        // The status paragraph is always emitted, even when StatusMessage is null, so the
        // role="status" region is already present.
        var status = HiHtml.Tag("p", null, StatusMessage); status.Attributes["role"] = "status"; output.Content.AppendHtml(status);
        var button = HiHtml.Tag("button", "hi-button hi-button-primary", Labels?.Submit ?? text.GetText(Kind == "login" ? "SignIn" : Kind == "forgot" ? "SendReset" : Kind == "mfa" ? "Confirm" : "ResetPassword")); button.Attributes["type"] = "submit"; if (Busy || Disabled) button.Attributes["disabled"] = "disabled"; output.Content.AppendHtml(button);
        output.Content.AppendHtml(await output.GetChildContentAsync());
    }
}
