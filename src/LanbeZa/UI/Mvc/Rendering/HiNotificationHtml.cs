/*
 * Renders notifications as HTML: Toast builds an article with a severity class, ARIA role and
 * data-hi attributes for dedup, timing, actions and dismissal, while Alert builds a simpler
 * section with an optional link and dismiss button. Both give Error and Danger role alert and
 * other severities role status, and use a neutral class for undefined enum values.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace LanbeZa.UI.Mvc.Rendering;

internal static class HiNotificationHtml
{
    internal static TagBuilder Toast(ToastMessage message)
    {
        var severity=Enum.IsDefined(message.Severity)?message.Severity.ToString().ToLowerInvariant():"neutral";
        var toast=HiHtml.Tag("article","hi-toast hi-severity-"+severity);
        toast.Attributes["role"]=message.Severity is HiSeverity.Error or HiSeverity.Danger?"alert":"status";
        toast.Attributes["aria-atomic"]="true";
        toast.Attributes["data-hi-toast"]=message.Id;
        // data-hi-dedup falls back to Id. Together with the next statement, Success and Info get a
        // positive Duration in milliseconds or else 6000, and every other severity gets 0; an Info
        // toast with Duration zero first gets 0 here, then 6000 below.
        toast.Attributes["data-hi-dedup"]=message.DedupKey??message.Id;toast.Attributes["data-hi-duration"]=((message.Severity is HiSeverity.Success or HiSeverity.Info)?(message.Duration?? TimeSpan.FromSeconds(6)).TotalMilliseconds:0).ToString(System.Globalization.CultureInfo.InvariantCulture);
        if(message.Severity is HiSeverity.Success or HiSeverity.Info)toast.Attributes["data-hi-duration"]=(message.Duration is {} duration&&duration>TimeSpan.Zero?duration.TotalMilliseconds:6000).ToString(System.Globalization.CultureInfo.InvariantCulture);
        var text=new HiLocalizationService();
        var body=HiHtml.Tag("div","hi-toast-body");
        toast.Attributes["data-hi-action-failed"]=text.GetText("ActionFailed");
        // A repeated toast shows its count in the title, so OccurrenceCount 3 appends " ×3"; a
        // count of 1 or less adds nothing.
        body.InnerHtml.AppendHtml(HiHtml.Tag("strong",null,message.Title+(message.OccurrenceCount>1?" ×"+message.OccurrenceCount:"")))
            .AppendHtml(HiHtml.Tag("p",null,message.Message));
        // At most five details are listed; with 8 details the first 5 appear, followed by the
        // AdditionalMessages text and 3.
        if(message.Details.Count>0)
        {
            var details=HiHtml.Tag("ul","hi-toast-details");foreach(var detail in message.Details.Take(5))details.InnerHtml.AppendHtml(HiHtml.Tag("li",null,detail));
            body.InnerHtml.AppendHtml(details);
            if(message.Details.Count>5)body.InnerHtml.AppendHtml(HiHtml.Tag("p",null,text.GetText("AdditionalMessages")+": "+(message.Details.Count-5)));
        }
        // Action ids must be non-blank and unique by ordinal comparison, and labels non-blank;
        // otherwise ArgumentException is thrown and no toast is returned.
        if(message.Actions.Select(action=>action.Id).Distinct(StringComparer.Ordinal).Count()!=message.Actions.Count||message.Actions.Any(action=>string.IsNullOrWhiteSpace(action.Id)||string.IsNullOrWhiteSpace(action.Label)))
            throw new ArgumentException("Toast actions need unique IDs and labels.");
        var actions=HiHtml.Tag("div","hi-toast-actions");
        foreach(var action in message.Actions)
        {var button=HiHtml.Tag("button","hi-button hi-button-secondary",action.Label);button.Attributes["type"]="button";button.Attributes["data-hi-toast-action"]=action.Id;
            if(action.Disabled)button.Attributes["disabled"]="disabled";actions.InnerHtml.AppendHtml(button);}
        body.InnerHtml.AppendHtml(actions);
        // Every toast gets this empty paragraph with role alert, marked by data-hi-toast-error.
        var error=HiHtml.Tag("p");error.Attributes["data-hi-toast-error"]="true";error.Attributes["role"]="alert";body.InnerHtml.AppendHtml(error);
        toast.InnerHtml.AppendHtml(body);
        // The close button carries the message id in data-hi-toast-dismiss and a localized
        // aria-label, since its visible text is only ×.
        var close=HiHtml.Tag("button","hi-button hi-button-secondary","×");close.Attributes["type"]="button";close.Attributes["data-hi-toast-dismiss"]=message.Id;
        close.Attributes["aria-label"]=text.GetText("Dismiss");toast.InnerHtml.AppendHtml(close);
        return toast;
    }
    internal static TagBuilder Alert(HiSeverity severity,string title,string message,HiLinkItem? action,bool dismissible,DateTimeOffset? updated)
    {
        var alert=HiHtml.Tag("section","hi-alert hi-severity-"+(Enum.IsDefined(severity)?severity.ToString().ToLowerInvariant():"neutral"));
        alert.Attributes["role"]=severity is HiSeverity.Error or HiSeverity.Danger?"alert":"status";
        alert.InnerHtml.AppendHtml(HiHtml.Tag("strong",null,title)).AppendHtml(HiHtml.Tag("p",null,message));
        if(updated is {} value){var time=HiHtml.Tag("time",null,value.ToString("g"));time.Attributes["datetime"]=value.ToString("O");alert.InnerHtml.AppendHtml(time);}
        // An action whose Href fails the link policy is left out entirely rather than rendered
        // disabled.
        if(action is not null&&HiUrlPolicy.IsSafeLink(action.Href))
        {var a=HiHtml.Tag("a",null,action.Label);a.Attributes["href"]=action.Href;alert.InnerHtml.AppendHtml(a);}
        if(dismissible)
        {
            var button=HiHtml.Tag("button","hi-button hi-button-secondary",new HiLocalizationService().GetText("Dismiss"));
            button.Attributes["type"]="button";button.Attributes["data-hi-alert-dismiss"]="true";alert.InnerHtml.AppendHtml(button);
        }
        return alert;
    }
}
