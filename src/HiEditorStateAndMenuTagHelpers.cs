/*
 * These tag helpers turn custom hi-* elements into HTML for text editors, an email field, empty
 * and error panels, an error dialog, an action menu and an avatar. The helpers that extend
 * HiFieldTagHelper add their own settings around the base render. The other helpers first call the
 * base Element method and then build their content with Rendering.HiHtml. The empty-state and
 * error-state helpers produce the same structure and differ only in ARIA role and default heading.
 * Icon, image and link URLs are written only after a HiUrlPolicy check accepts them.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

using LanbeZa.UI.Core.Security;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

/// <summary>
/// Base class for textarea editors: a subclass only supplies EditorKind, and Process wraps the
/// field render with editor data attributes and a hidden surface.
/// </summary>
public abstract class HiEditorTagHelper(IHtmlGenerator generator, Microsoft.AspNetCore.Mvc.ModelBinding.IModelMetadataProvider metadata) : HiFieldTagHelper(generator, metadata)
{
    /// <summary>
    /// Becomes both the data-hi-editor value and the class suffix, so a kind of "code" yields class
    /// "hi-editor-code".
    /// </summary>
    protected abstract string EditorKind { get; }

    public string Language { get; set; } = "text";
    public bool Enhance { get; set; } = true;
    public string? CspNonce { get; set; }
    protected override string InputType => "textarea";

    public override void Process(Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        // Value takes precedence over For.Model, and text longer than 200,000 characters is
        // rejected. A null value or model makes the comparison false, so it passes.
        if ((Value ?? For?.Model)?.ToString()?.Length > 200_000) throw new ArgumentOutOfRangeException(nameof(Value));
        var localization = new Core.Localization.HiLocalizationService();
        // Names "Unavailable" and "Invalid" get an extra "editor-" segment. For example, "Bold"
        // becomes data-hi-bold with text from key "EditorBold", and "Invalid" becomes
        // data-hi-editor-invalid from "EditorInvalid".
        foreach (var name in new[] { "Bold", "Italic", "Underline", "List", "Unavailable", "Invalid" }) output.Attributes.SetAttribute("data-hi-" + (name is "Unavailable" or "Invalid" ? "editor-" : "") + name.ToLowerInvariant(), localization.GetText("Editor" + name));
        if (CspNonce is not null) output.Attributes.SetAttribute("data-hi-csp-nonce", CspNonce);

        // Assigned just before base.Process, so any rows value given in markup is replaced by 8
        // for the base render.
        Rows = 8;
        base.Process(context, output);
        // Set after base.Process because SetAttribute replaces existing values, so these win over
        // anything the base wrote. The class line discards the base's class attribute entirely.
        output.Attributes.SetAttribute("data-hi-editor", EditorKind);
        output.Attributes.SetAttribute("data-hi-language", Language);
        // bool.ToString gives "True" or "False", so it is lowercased to the "true"/"false" form.
        output.Attributes.SetAttribute("data-hi-enhance", Enhance.ToString().ToLowerInvariant());
        // Fallback order is Label, then the bound property name, then Name, then the literal
        // "Editor".
        output.Attributes.SetAttribute("data-hi-editor-label", Label ?? For?.Name ?? Name ?? "Editor");
        output.Attributes.SetAttribute("class", "hi-form-field hi-editor hi-editor-" + EditorKind);
        var surface = Rendering.HiHtml.Tag("div", "hi-editor-surface"); surface.Attributes["hidden"] = "hidden";
        var feedback = Rendering.HiHtml.Tag("p", "hi-editor-feedback"); feedback.Attributes["role"] = "status";
        // PostContent places the hidden surface and the status paragraph after the element's own
        // content.
        output.PostContent.AppendHtml(surface).AppendHtml(feedback);
    }
}

[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("hi-email-field")]
public sealed class HiEmailFieldTagHelper(IHtmlGenerator generator, Microsoft.AspNetCore.Mvc.ModelBinding.IModelMetadataProvider metadata) : HiFieldTagHelper(generator, metadata)
{
    protected override string InputType => "email";
}

[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("hi-empty-state")]
public sealed class HiEmptyStateTagHelper : HiTagHelper
{
    /// <summary>
    /// A new GUID in "N" format (32 hex digits, no dashes) per instance keeps the heading id unique
    /// when several panels share a page.
    /// </summary>
    public string Id { get; set; } = $"hi-state-{Guid.NewGuid():N}";
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public Core.Models.HiActionItem? RetryAction { get; set; }
    public bool Busy { get; set; }
    public string? CorrelationId { get; set; }
    public override async Task ProcessAsync(Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        // Child content is rendered before the output is reshaped, then appended after the
        // correlation line further down.
        var child = await output.GetChildContentAsync(); Element(output, "section", "hi-state");
        var localization = new Core.Localization.HiLocalizationService();
        output.Attributes.SetAttribute("role", "status"); output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant()); output.Attributes.SetAttribute("aria-labelledby", Id + "-title"); output.Attributes.SetAttribute("id", Id);
        // The icon is omitted unless IsSafeAsset accepts it. The empty alt marks it as decorative,
        // since the heading carries the meaning.
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var image = Rendering.HiHtml.Tag("img", "hi-state-icon"); image.Attributes["src"] = Icon!; image.Attributes["alt"] = ""; output.Content.AppendHtml(image); }
        // The heading id equals Id + "-title", matching the aria-labelledby set above, so the
        // section is named by its heading.
        var heading = Rendering.HiHtml.Tag("h2", null, Title ?? localization.GetText("EmptyState")); heading.Attributes["id"] = Id + "-title"; output.Content.AppendHtml(heading);
        if (Description is not null) output.Content.AppendHtml(Rendering.HiHtml.Tag("p", null, Description));
        if (CorrelationId is not null) { var p = Rendering.HiHtml.Tag("p", "hi-state-correlation", localization.GetText("Reference") + ": "); p.InnerHtml.AppendHtml(Rendering.HiHtml.Tag("code", null, CorrelationId)); output.Content.AppendHtml(p); }
        output.Content.AppendHtml(child);
        // A link is rendered only for a safe Href while neither Busy nor the action is disabled.
        // Otherwise a button carrying data-hi-action is rendered. For example, a safe Href with
        // Busy true gives a disabled button, not a link.
        if (RetryAction is not null) { var tag = Rendering.HiHtml.Tag(HiUrlPolicy.IsSafeLink(RetryAction.Href) && !Busy && !RetryAction.Disabled ? "a" : "button", "hi-button hi-button-secondary", RetryAction.Label); if (tag.TagName == "a") tag.Attributes["href"] = RetryAction.Href!; else { tag.Attributes["type"] = "button"; tag.Attributes["data-hi-action"] = RetryAction.Id; if (Busy || RetryAction.Disabled) tag.Attributes["disabled"] = "disabled"; } output.Content.AppendHtml(tag); }
    }
}

[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("hi-error-dialog")]
public sealed class HiErrorDialogTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-dialog-{Guid.NewGuid():N}";
    public bool Open { get; set; }
    /// <summary>
    /// The default request only fills Title. Actions presumably default to an empty collection,
    /// which Process then replaces.
    /// </summary>
    public Core.Models.DialogRequest Request { get; set; } = new() { Title = "Dialog" };
    public override async Task ProcessAsync(Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        var child = await output.GetChildContentAsync();
        Element(output, "div", "hi-dialog-container");
        var localization = new Core.Localization.HiLocalizationService();
        // The with-expression leaves the caller's Request untouched. An empty Actions list becomes
        // a single secondary "close" action, and Severity is forced to Error whatever was passed.
        var request = Request with { Actions = Request.Actions.Count > 0 ? Request.Actions : [new Core.Models.HiDialogAction { Id = "close", Label = localization.GetText("Close"), Kind = Core.Enums.HiDialogActionKind.Secondary }], Severity = Core.Enums.HiSeverity.Error };
        var dialog = Rendering.HiDialogHtml.Dialog(Id, request, Open);
        // Child markup goes inside the dialog, after everything HiDialogHtml.Dialog built.
        dialog.InnerHtml.AppendHtml(child); output.Content.AppendHtml(dialog);
    }
}
[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("hi-error-state")]
public sealed class HiErrorStateTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-state-{Guid.NewGuid():N}";
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public Core.Models.HiActionItem? RetryAction { get; set; }
    public bool Busy { get; set; }
    public string? CorrelationId { get; set; }
    public override async Task ProcessAsync(Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        var child = await output.GetChildContentAsync();
        Element(output, "section", "hi-state");
        var localization = new Core.Localization.HiLocalizationService();
        // The role is "alert" rather than the empty state's "status", so the panel is announced as
        // an error. The rest mirrors the empty-state helper.
        output.Attributes.SetAttribute("role", "alert");
        output.Attributes.SetAttribute("aria-busy", Busy.ToString().ToLowerInvariant());
        output.Attributes.SetAttribute("aria-labelledby", Id + "-title");
        output.Attributes.SetAttribute("id", Id);
        if (HiUrlPolicy.IsSafeAsset(Icon)) { var image = Rendering.HiHtml.Tag("img", "hi-state-icon"); image.Attributes["src"] = Icon!; image.Attributes["alt"] = ""; output.Content.AppendHtml(image); }
        var heading = Rendering.HiHtml.Tag("h2", null, Title ?? localization.GetText("ErrorState")); heading.Attributes["id"] = Id + "-title"; output.Content.AppendHtml(heading);
        if (Description is not null) output.Content.AppendHtml(Rendering.HiHtml.Tag("p", null, Description));
        if (CorrelationId is not null) { var p = Rendering.HiHtml.Tag("p", "hi-state-correlation", localization.GetText("Reference") + ": "); p.InnerHtml.AppendHtml(Rendering.HiHtml.Tag("code", null, CorrelationId)); output.Content.AppendHtml(p); }
        output.Content.AppendHtml(child);
        if (RetryAction is not null)
        {
            // Same rule as the empty state: link only when the Href is safe and the action is
            // neither busy nor disabled, otherwise a button that is disabled when either flag is
            // set.
            var tag = Rendering.HiHtml.Tag(HiUrlPolicy.IsSafeLink(RetryAction.Href) && !Busy && !RetryAction.Disabled ? "a" : "button", "hi-button hi-button-secondary", RetryAction.Label);
            if (tag.TagName == "a") tag.Attributes["href"] = RetryAction.Href!; else { tag.Attributes["type"] = "button"; tag.Attributes["data-hi-action"] = RetryAction.Id; if (Busy || RetryAction.Disabled) tag.Attributes["disabled"] = "disabled"; }
            output.Content.AppendHtml(tag);
        }
    }
}

/// <summary>
/// A disclosure menu of actions, each item rendered by the button group's rule
/// (HiHtml.ActionItem).
/// </summary>
[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("hi-action-menu")]
public class HiActionMenuTagHelper : HiTagHelper
{
    public string Label { get; set; } = "Actions";
    public IReadOnlyList<Core.Models.HiActionItem> Items { get; set; } = [];
    public bool Disabled { get; set; }
    public bool Busy { get; set; }
    public override void Process(Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        // A details element gives open and close behaviour without script, and the summary serves
        // as its toggle.
        Element(output, "details", "hi-action-menu");
        var summary = Rendering.HiHtml.Tag("summary", "hi-button hi-button-secondary", Label);
        // Only aria-disabled is set on the summary. Each item is disabled separately below.
        if (Disabled || Busy) summary.Attributes["aria-disabled"] = "true";
        var list = Rendering.HiHtml.Tag("ul");
        foreach (var item in Items)
        {
            // An item is enabled only when the menu is neither disabled nor busy and the item
            // itself is not disabled.
            var li = Rendering.HiHtml.Tag("li"); li.InnerHtml.AppendHtml(Rendering.HiHtml.ActionItem(item, !Disabled && !Busy && !item.Disabled)); list.InnerHtml.AppendHtml(li);
        }
        output.Content.AppendHtml(summary).AppendHtml(list);
    }
}

[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("hi-avatar")]
public sealed class HiAvatarTagHelper : HiTagHelper
{
    /// <summary>
    /// Used as the image alt text when an image is shown, and otherwise as the aria-label and the
    /// source of the initial.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public string? ImageUrl { get; set; }
    public override void Process(Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext context, Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput output)
    {
        Element(output, "span", "hi-avatar");
        // Without a safe image the first text element of Name stands in, as HiHtml.NavItem finds
        // its symbol; the span then carries the name for assistive technology.
        if (HiUrlPolicy.IsSafeAsset(ImageUrl)) { var image = Rendering.HiHtml.Tag("img"); image.Attributes["src"] = ImageUrl!; image.Attributes["alt"] = Name; output.Content.AppendHtml(image); return; }
        output.Attributes.SetAttribute("role", "img"); output.Attributes.SetAttribute("aria-label", Name);
        // aria-hidden keeps the initial from being read in addition to the span's aria-label.
        var initial = Rendering.HiHtml.Tag("span", null, Rendering.HiHtml.Symbol(Name)); initial.Attributes["aria-hidden"] = "true";
        output.Content.AppendHtml(initial);
    }
}
