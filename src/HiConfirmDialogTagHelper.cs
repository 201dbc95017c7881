/*
 * Renders a confirmation dialog inside a container, with the child content appended into the
 * dialog. It works on a copy of Request. When the request has no actions, the copy gets localized
 * Cancel and Confirm actions, and its severity is always forced to Warning.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-confirm-dialog")]
public sealed class HiConfirmDialogTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-dialog-{Guid.NewGuid():N}";
    public DialogRequest Request { get; set; } = new() { Title = "Dialog" };
    public bool Open { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // The child content is read before the host is restyled, so it can be moved into the
        // dialog.
        var content = await output.GetChildContentAsync();
        Element(output, "div", "hi-dialog-container");
        var text = new HiLocalizationService();
        // The with expression leaves the caller's Request unchanged. Any severity given on it is
        // overridden here.
        var request = Request with { Actions = Request.Actions.Count == 0 ? [new HiDialogAction { Id = "cancel", Label = text.GetText("Cancel"), Kind = HiDialogActionKind.Cancel }, new HiDialogAction { Id = "confirm", Label = text.GetText("Confirm"), Kind = HiDialogActionKind.Primary }] : Request.Actions, Severity = HiSeverity.Warning };
        var dialog = HiDialogHtml.Dialog(Id, request, Open);
        dialog.InnerHtml.AppendHtml(content);
        output.Content.AppendHtml(dialog);
    }
}
