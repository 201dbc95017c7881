/*
 * Renders a toast container with localized labels and timer settings as attributes, then adds one
 * toast per distinct message from Messages. A message is dropped when its Id, or its DedupKey
 * (falling back to Id), has already appeared. Of the distinct messages, the first three are
 * visible, the next forty-seven are emitted hidden, and the rest are only counted in
 * data-hi-overflow.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-toast-host")]
public sealed class HiToastHostTagHelper : HiTagHelper
{
 public IReadOnlyList<ToastMessage> Messages{get;set;}=Array.Empty<ToastMessage>(); public bool AdvanceTimers{get;set;}=true;
 public override void Process(TagHelperContext context,TagHelperOutput output)
 {
  Element(output,"div","hi-toast-host");
  output.Attributes.SetAttribute("data-hi-advance-timers",AdvanceTimers.ToString().ToLowerInvariant());
  output.Attributes.SetAttribute("data-hi-toast-host","true");
  // The live-region container names the otherwise unlabelled log/status list for assistive technology.
  output.Attributes.SetAttribute("aria-label",new HiLocalizationService().GetText("Notifications"));
  output.Attributes.SetAttribute("data-hi-dismiss",new HiLocalizationService().GetText("Dismiss"));
  output.Attributes.SetAttribute("data-hi-overflow-label",new HiLocalizationService().GetText("AdditionalMessages"));
  var ids=new HashSet<string>();var meanings=new HashSet<string>();var rendered=0;long overflow=0;
  foreach(var message in Messages)
  {
   // The Id check runs first, so a repeated Id is skipped without touching the meaning set.
   if(!ids.Add(message.Id))continue;
   // Messages with different Ids but the same DedupKey render only once.
   if(!meanings.Add(message.DedupKey??message.Id))continue;
   // A broken misconfigured source cannot create an unbounded number of DOM nodes.
   if(rendered>=50){overflow++;continue;}
   // The post-increment leaves rendered values 0 to 2 visible, so with 60 distinct messages 3 are
   // visible, 47 hidden and 10 counted as overflow.
   var toast=HiNotificationHtml.Toast(message);if(rendered++>=3)toast.Attributes["hidden"]="hidden";output.Content.AppendHtml(toast);
  }
  // Overflow counts only distinct messages beyond the fifty rendered, never skipped duplicates.
  output.Attributes.SetAttribute("data-hi-overflow",overflow);
 }
}
