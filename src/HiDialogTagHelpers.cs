/*
 * Tag helpers that wrap HiDialogHtml.Dialog output in a container div: a general dialog, a delete
 * confirmation, a host that renders a dialog only when given a request, and a side drawer. The
 * dialog and delete variants add localized default actions when the request has none. They work on
 * a copy made with a with-expression, so the bound request instance is left unchanged. Child
 * content goes inside the dialog, except in the host, where it follows the dialog as a sibling.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-dialog")]
public class HiDialogTagHelper : HiTagHelper
{
    /// <summary>
    /// A new GUID in N format (32 hex digits) per instance keeps ids distinct when no Id is given,
    /// so several dialogs on one page do not share an id.
    /// </summary>
    public string Id { get; set; } = $"hi-dialog-{Guid.NewGuid():N}";
    public DialogRequest Request { get; set; } = new() { Title = "Dialog" };
    public bool Open { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // The rendered children are appended after the markup HiDialogHtml.Dialog builds for the
        // request.
        var children = await output.GetChildContentAsync();
        Element(output, "div", "hi-dialog-container");
        var text = new HiLocalizationService();
        // Caller actions are kept whenever at least one is given. Only an empty list gets the
        // Cancel then Confirm pair.
        var request = Request with
        {
            Actions = Request.Actions.Count > 0 ? Request.Actions :
            [
                new HiDialogAction { Id = "cancel", Label = text.GetText("Cancel"), Kind = HiDialogActionKind.Cancel },
                new HiDialogAction { Id = "confirm", Label = text.GetText("Confirm"), Kind = HiDialogActionKind.Primary },
            ]
        };
        var dialog = HiDialogHtml.Dialog(Id, request, Open);
        dialog.InnerHtml.AppendHtml(children);
        output.Content.AppendHtml(dialog);
    }
}

[HtmlTargetElement("hi-delete-dialog")]
public sealed class HiDeleteDialogTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-dialog-{Guid.NewGuid():N}";
    public DialogRequest Request { get; set; } = new() { Title = "Dialog" };
    public bool Open { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var children = await output.GetChildContentAsync();
        Element(output, "div", "hi-dialog-container");
        var text = new HiLocalizationService();
        // Severity is always Danger, even if the caller set another value. The default confirm
        // action keeps the id confirm but is labelled Delete and marked Destructive.
        var request = Request with
        {
            Actions = Request.Actions.Count > 0 ? Request.Actions :
            [
                new HiDialogAction { Id = "cancel", Label = text.GetText("Cancel"), Kind = HiDialogActionKind.Cancel },
                new HiDialogAction { Id = "confirm", Label = text.GetText("Delete"), Kind = HiDialogActionKind.Destructive },
            ],
            Severity = HiSeverity.Danger
        };
        var dialog = HiDialogHtml.Dialog(Id, request, Open);
        dialog.InnerHtml.AppendHtml(children);
        output.Content.AppendHtml(dialog);
    }
}

[HtmlTargetElement("hi-dialog-host")]
public sealed class HiDialogHostTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-dialog-{Guid.NewGuid():N}";
    public DialogRequest? Request { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var children = await output.GetChildContentAsync();
        Element(output, "div", "hi-dialog-host");
        // With no Request only the children render. When a Request is present, the dialog is
        // always rendered open.
        if (Request is not null)
            output.Content.AppendHtml(HiDialogHtml.Dialog(Id, Request, true));
        output.Content.AppendHtml(children);
    }
}

[HtmlTargetElement("hi-drawer")]
public sealed class HiDrawerTagHelper : HiTagHelper
{
    public string Id { get; set; } = $"hi-drawer-{Guid.NewGuid():N}";
    public string Title { get; set; } = "Drawer";
    public string Position { get; set; } = "end";
    public HiSize Size { get; set; } = HiSize.Medium;
    public bool Open { get; set; }
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // Position is checked before any output is written, and any value other than start or end
        // throws.
        if (Position is not ("start" or "end"))
            throw new ArgumentException("Position must be start or end.");
        Element(output, "div", "hi-drawer-container");
        var dialog = HiDialogHtml.Dialog(Id, new DialogRequest { Title = Title }, Open);
        // The size name is lowercased, e.g. HiSize.Medium gives hi-drawer-medium, alongside
        // hi-drawer-end for the default position.
        dialog.AddCssClass("hi-drawer hi-drawer-" + Position + " hi-drawer-" + Size.ToString().ToLowerInvariant());
        dialog.InnerHtml.AppendHtml(await output.GetChildContentAsync());
        output.Content.AppendHtml(dialog);
    }
}

/// <summary>
/// Adds only the hi-dropdown-button target, and all rendering comes from HiActionMenuTagHelper.
/// </summary>
[HtmlTargetElement("hi-dropdown-button")]
public sealed class HiDropdownButtonTagHelper : HiActionMenuTagHelper;
