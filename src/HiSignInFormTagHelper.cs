namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders a semantic sign-in state form for username or email identification.</summary>
[HtmlTargetElement("hi-sign-in-form")]
public sealed class HiSignInFormTagHelper : HiTagHelper {
    private readonly IHtmlGenerator Generator;
    private readonly IModelMetadataProvider Metadata;

    public HiSignInFormTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) {
        Generator = generator;
        Metadata = metadata;
        Model = new HiSignInModel();
        Prefix = "Input";
        Labels = new HiIdentityLabels();
        Errors = Array.Empty<string>();
    }

    /// <summary>Gets or sets the form action URL.</summary>
    public string? Action { get; set; }
    /// <summary>Gets or sets the submitted sign-in state and identifier.</summary>
    public HiSignInModel Model { get; set; }
    /// <summary>Gets or sets the field-name prefix for model binding.</summary>
    public string Prefix { get; set; }
    /// <summary>Gets or sets the first-step identifier type: username or email.</summary>
    public HiSignInIdentifierKind IdentifierKind { get; set; }
    /// <summary>Gets or sets whether to render identifier and password credentials or the TOTP step.</summary>
    public HiSignInStep Step { get; set; }
    /// <summary>Gets or sets whether the TOTP step requires a one-time code or recovery code.</summary>
    public HiTotpMode TotpMode { get; set; }
    /// <summary>Gets or sets whether submission is in progress.</summary>
    public bool Busy { get; set; }
    /// <summary>Gets or sets whether the form is disabled.</summary>
    public bool Disabled { get; set; }
    /// <summary>Gets or sets the identifier field label; the default matches the selected kind.</summary>
    public string? IdentifierLabel { get; set; }
    /// <summary>Gets or sets the TOTP field label.</summary>
    public string? TotpLabel { get; set; }
    /// <summary>Gets or sets labels for remembered state, submission, and server errors shared with password-only identity forms.</summary>
    public HiIdentityLabels Labels { get; set; }
    /// <summary>Gets or sets authoritative server errors shared with password-only identity forms.</summary>
    public IReadOnlyList<string> Errors { get; set; }
    /// <summary>
    /// The framework supplies this, and it cannot be set from markup. Field dereferences it, so it
    /// must be present.
    /// </summary>
    [ViewContext, HtmlAttributeNotBound]
    public ViewContext? ViewContext { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        // Validation runs before anything is written, so an invalid model, kind, mode and step
        // combination throws with no partial form output.
        HiSignInValidation.Validate(Model, IdentifierKind, TotpMode, Step);
        // A null action is allowed and leaves the action attribute off. A non-null action that
        // fails the URL policy throws rather than being dropped.
        if (Action != null && !HiUrlPolicy.IsSafeAsset(Action)) {
            throw new ArgumentException("A safe form action is required.");
        }
        var text = new HiLocalizationService();
        Element(output, "form", "hi-identity-form");
        output.Attributes.SetAttribute("method", "post");
        output.Attributes.SetAttribute("data-hi-identity", "true");
        output.Attributes.SetAttribute("data-hi-signin", Step.ToString());
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant());
        if (Action != null) {
            output.Attributes.SetAttribute("action", Action);
        }
        // The antiforgery token goes inside the form so the post carries it when the receiving
        // endpoint validates antiforgery.
        output.Content.AppendHtml(Generator.GenerateAntiforgery(ViewContext));
        output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(new HiValidationSummaryTagHelper { ViewContext = ViewContext, Errors = Errors }));
        if (Step == HiSignInStep.Primary) {
            await Field("Identifier", IdentifierLabel ?? text.GetText(IdentifierKind == HiSignInIdentifierKind.Email ? "Email" : "Username"), IdentifierKind == HiSignInIdentifierKind.Email ? "email" : "text", true);
            await Field("Password", Labels.Password ?? text.GetText("Password"), "password", true);
            await Field("RememberMe", Labels.RememberMe ?? text.GetText("RememberMe"), "checkbox", false);
        } if (Step == HiSignInStep.Totp) {
            await Field("TotpCode", TotpLabel ?? text.GetText("VerificationCode"), "otp", true);
        } var submit = HiHtml.Tag("button", "hi-button hi-button-primary", Labels.Submit ?? text.GetText("SignIn"));
        submit.Attributes["type"] = "submit";
        if (Busy || Disabled) {
            submit.Attributes["disabled"] = "disabled";
        }
        output.Content.AppendHtml(submit);
        if (Step == HiSignInStep.Totp) {
            var back = HiHtml.Tag("button", "hi-button hi-button-secondary", text.GetText("Back"));
            back.Attributes["type"] = "button";
            back.Attributes["data-hi-signin-back"] = "true";
            if (Busy || Disabled) {
                back.Attributes["disabled"] = "disabled";
            }
            output.Content.AppendHtml(back);
        } output.Content.AppendHtml(await output.GetChildContentAsync());

        async Task Field(string property, string label, string type, bool required) {
            HiFieldTagHelper helper = type switch {
                "email" => new HiEmailFieldTagHelper(Generator, Metadata),
                "password" => new HiPasswordFieldTagHelper(Generator, Metadata),
                "otp" => new HiOtpInputTagHelper(Generator, Metadata),
                "checkbox" => new HiCheckboxTagHelper(Generator, Metadata),
                _ => new HiTextFieldTagHelper(Generator, Metadata)
            };
            // For example, prefix "Input" and property "Password" give "Input.Password". An empty
            // prefix gives the bare property name.
            helper.Name = string.IsNullOrEmpty(Prefix) ? property : Prefix + "." + property;
            helper.Label = label; helper.Required = required; helper.Disabled = Busy || Disabled;
            // Only the identifier and remember-me values are refilled from the model. Password and
            // code fields always start empty.
            helper.ViewContext = ViewContext!; helper.Value = property == "Identifier" ? Model.Identifier : property == "RememberMe" ? Model.RememberMe : null;
            // The identifier field uses "username" for both email and username kinds. The checkbox
            // gets no autocomplete token.
            helper.AutoComplete = type == "password" ? "current-password" : (type == "otp" ? "one-time-code" : (type == "checkbox" ? null : "username"));
            if (type is "password" or "otp") {
                // Clearing the ModelState entry stops a posted password or code from being written
                // back into the re-rendered input after a failed submit.
                ViewContext!.ViewData.ModelState.SetModelValue(helper.Name, null, null);
            }
            output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(helper));
        }
    }
}
