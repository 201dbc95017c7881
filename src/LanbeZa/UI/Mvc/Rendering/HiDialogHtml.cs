/*
 * Builds a dialog element with a titled header, a body, an alert paragraph for errors and a footer
 * of action buttons. Ids derived from id tie the title and body to aria-labelledby and
 * aria-describedby. A Close button is added whenever no Cancel action is supplied.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Mvc.Rendering;
namespace LanbeZa.UI.Mvc.Rendering;
internal static class HiDialogHtml
{
  internal static TagBuilder Dialog(string id,DialogRequest request,bool open)
  {
    // Needs a nonblank title, at most eight actions and distinct action ids under the default
    // comparer; an empty action list passes.
    if(string.IsNullOrWhiteSpace(request.Title)||request.Actions.Count>8||request.Actions.Select(x=>x.Id).Distinct().Count()!=request.Actions.Count)throw new ArgumentException("Title and up to eight unique actions required.");
    // The open flag is only recorded in data-hi-dialog-open; no open attribute is set on the
    // element.
    var dialog=HiHtml.Tag("dialog","hi-dialog"); dialog.Attributes["id"]=id; dialog.Attributes["aria-labelledby"]=id+"-title";dialog.Attributes["aria-describedby"]=id+"-body";dialog.Attributes["data-hi-dialog"]="true";dialog.Attributes["data-hi-dialog-open"]=open.ToString().ToLowerInvariant();dialog.Attributes["data-hi-error-message"]=new HiLocalizationService().GetText("ActionFailed");
    var heading=HiHtml.Tag("h2",null,request.Title); heading.Attributes["id"]=id+"-title"; var header=HiHtml.Tag("header"); header.InnerHtml.AppendHtml(heading); dialog.InnerHtml.AppendHtml(header);
    var body=HiHtml.Tag("div","hi-dialog-body",request.Body);body.Attributes["id"]=id+"-body";dialog.InnerHtml.AppendHtml(body);
    var error=HiHtml.Tag("p","hi-field-errors");error.Attributes["role"]="alert";error.Attributes["data-hi-dialog-error"]="true";dialog.InnerHtml.AppendHtml(error);
    var actions=HiHtml.Tag("footer","hi-dialog-actions");
    foreach(var action in request.Actions)
    {
      // Destructive actions get the danger style; every other kind gets the secondary style.
      var button=HiHtml.Tag("button","hi-button "+(action.Kind==HiDialogActionKind.Destructive?"hi-button-danger":"hi-button-secondary"),action.Label);
      // Each Cancel action is flagged with data-hi-dialog-cancel true and given autofocus.
      button.Attributes["type"]="button";button.Attributes["data-hi-dialog-action"]=action.Id;button.Attributes["data-hi-dialog-cancel"]=(action.Kind==HiDialogActionKind.Cancel).ToString().ToLowerInvariant();if(action.Kind==HiDialogActionKind.Cancel)button.Attributes["autofocus"]="autofocus";actions.InnerHtml.AppendHtml(button);
    }
    // The fallback Close button carries the cancel flag but no data-hi-dialog-action id.
    if(!request.Actions.Any(x=>x.Kind==HiDialogActionKind.Cancel)){var close=HiHtml.Tag("button","hi-button hi-button-secondary",new HiLocalizationService().GetText("Close"));close.Attributes["type"]="button";close.Attributes["data-hi-dialog-cancel"]="true";actions.InnerHtml.AppendHtml(close);}
    dialog.InnerHtml.AppendHtml(actions);return dialog;
  }
}
