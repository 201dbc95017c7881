/*
 * Provides the text area and text field helpers on top of HiFieldTagHelper. The text area asks
 * HiCharacterCounter.State for a counter state from the count, the limit and WarningRatio. An
 * "error" state adds a localized message to Errors before the base renders the field. When a count
 * is given, it appends a visible counter whose id the field references. When a limit is also
 * given, it stores the message for each state on the field and adds a hidden status line for the
 * current state.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using System.Linq;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Services;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
[HtmlTargetElement("hi-text-area")]
public sealed class HiTextAreaTagHelper : HiFieldTagHelper
{
 public HiTextAreaTagHelper(IHtmlGenerator generator,IModelMetadataProvider metadata):base(generator,metadata){}
 /// <summary>
 /// Passed to HiCharacterCounter.State as the warning threshold ratio.
 /// </summary>
 public decimal WarningRatio{get;set;}=.9m;
 public int? CharacterCount{get;set;}
 public int? CharacterLimit{get;set;}
 public bool UpdateOnInput{get;set;}
 protected override string InputType=>"textarea";
 public override void Process(TagHelperContext context,TagHelperOutput output)
 {
  var state=HiCharacterCounter.State(CharacterCount,CharacterLimit,WarningRatio);
  // This must run before base.Process so the extra error is already in Errors when the base
  // renders.
  if(state=="error")Errors=Errors.Append(new HiLocalizationService().GetText("CharacterLimitExceeded")).ToArray();
  base.Process(context,output);output.Attributes.SetAttribute("data-hi-text-area","true");output.Attributes.SetAttribute("data-hi-update-input",UpdateOnInput.ToString().ToLowerInvariant());
  // Without a count no counter markup is added, but the limit check above has already run.
  if(CharacterCount is null)return;
  // Built from For's name when it is set, otherwise from Name. With the view's field prefix
  // applied, invalid id characters become "_", so "Profile.Bio" gives "Profile_Bio-counter".
  var id=Microsoft.AspNetCore.Mvc.Rendering.TagBuilder.CreateSanitizedId(ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(For?.Name??Name),"_")+"-counter";
  output.Attributes.SetAttribute("data-hi-counter",id);
  // A count of 95 with a limit of 100 shows "95 / 100"; without a limit it shows just "95".
  var counter=HiHtml.Tag("span","hi-character-count hi-count-"+state,CharacterLimit is null?CharacterCount.ToString():$"{CharacterCount} / {CharacterLimit}");
  counter.Attributes["id"]=id;output.Content.AppendHtml(counter);
  if(CharacterLimit is not null)
  {
   // The messages for all three states travel with the field as data attributes, keyed by state
   // name.
   var localization=new HiLocalizationService();output.Attributes.SetAttribute("data-hi-count-neutral",localization.GetText("CharacterLimitWithin"));output.Attributes.SetAttribute("data-hi-count-warning",localization.GetText("CharacterLimitNear"));output.Attributes.SetAttribute("data-hi-count-error",localization.GetText("CharacterLimitExceeded"));
   // The role="status" span announces the current state's message while staying visually hidden.
   var status=HiHtml.Tag("span","hi-visually-hidden",localization.GetText(state=="error"?"CharacterLimitExceeded":state=="warning"?"CharacterLimitNear":"CharacterLimitWithin"));status.Attributes["role"]="status";status.Attributes["data-hi-count-status"]="true";output.Content.AppendHtml(status);
  }
 }
}
[HtmlTargetElement("hi-text-field")]
public sealed class HiTextFieldTagHelper : HiFieldTagHelper
{
 public HiTextFieldTagHelper(IHtmlGenerator generator,IModelMetadataProvider metadata):base(generator,metadata){}
 protected override string InputType=>"text";
}
