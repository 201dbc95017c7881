/*
 * Renders an informational dialog wrapper. The caller's child content is read first, then appended
 * inside the dialog markup that HiDialogHtml builds from the adjusted request.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-information-dialog")]
public sealed class HiInformationDialogTagHelper : HiTagHelper {
    public string Id { get; set; } = $"hi-dialog-{Guid.NewGuid():N}";
    public bool Open { get; set; }
    public DialogRequest Request { get; set; } = new() { Title = "Dialog" };

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        var content = await output.GetChildContentAsync();
        Element(output, "div", "hi-dialog-container");
        var localizer = new HiLocalizationService();
        // Informational dialogs must have a focusable control even when the caller forgot
        // to provide actions; the caller's request object is not mutated.
        var request = Request with { Actions = Request.Actions.Count > 0 ? Request.Actions : [new() { Id = "close", Label = localizer.GetText("Close"), Kind = HiDialogActionKind.Secondary }], Severity = HiSeverity.Info };
        var dialog = HiDialogHtml.Dialog(Id, request, Open);
        // Child content goes after the dialog's generated markup inside the same dialog element.
        dialog.InnerHtml.AppendHtml(content);
        output.Content.AppendHtml(dialog);
    }
}
