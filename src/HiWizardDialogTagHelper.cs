/*
 * Renders a wizard inside a container div: a dialog from HiDialogHtml.Dialog with no actions, an
 * ordered list of step labels marking the current step, the tag's child content, then Previous and
 * Next buttons. The current index and localized labels are written as data attributes on the
 * dialog.
 */
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-wizard-dialog")]
public sealed class HiWizardDialogTagHelper : HiTagHelper
{
  public DialogRequest Request { get; set; } = new() { Title = "Wizard" };
  public IReadOnlyList<HiWizardStep> Steps { get; set; } = [];
  public bool Open { get; set; }
  public string Id { get; set; } = $"hi-wizard-{Guid.NewGuid():N}";
  public int SelectedIndex { get; set; }
  public override async Task ProcessAsync(TagHelperContext context,TagHelperOutput output)
  {
    // Allows at most 20 steps; SelectedIndex must be in 0..Count-1, though with no steps any
    // non-negative index is accepted.
    if(Steps.Count>20||SelectedIndex<0||(Steps.Count>0&&SelectedIndex>=Steps.Count))throw new ArgumentOutOfRangeException(nameof(SelectedIndex));
    Element(output,"div","hi-wizard-container");
    // Actions are emptied with a with-copy, so Dialog finds no Cancel action and adds only its own
    // Close button.
    var dialog=HiDialogHtml.Dialog(Id,Request with{Actions=[]},Open); dialog.AddCssClass("hi-wizard-dialog"); dialog.Attributes["data-hi-wizard"]="true"; dialog.Attributes["data-hi-step"]=SelectedIndex.ToString();
    var text=new HiLocalizationService(); dialog.Attributes["data-hi-finish-label"]=text.GetText("Confirm"); dialog.Attributes["data-hi-next-label"]=text.GetText("Next");
    var progress=HiHtml.Tag("ol","hi-wizard-steps");
    for(int index=0;index<Steps.Count;index++){var step=HiHtml.Tag("li",null,Steps[index].Label);if(index==SelectedIndex)step.Attributes["aria-current"]="step";progress.InnerHtml.AppendHtml(step);}
    dialog.InnerHtml.AppendHtml(progress).AppendHtml(await output.GetChildContentAsync());
    var actions=HiHtml.Tag("div","hi-dialog-actions");
    foreach(var direction in new[]{"previous","next"})
    {
      var button=HiHtml.Tag("button","hi-button hi-button-secondary",new HiLocalizationService().GetText(direction=="previous"?"Previous":"Next"));
      // Previous is disabled on the first step; Next is never disabled here.
      button.Attributes["type"]="button";button.Attributes["data-hi-wizard-move"]=direction;if(direction=="previous"&&SelectedIndex==0)button.Attributes["disabled"]="disabled";
      actions.InnerHtml.AppendHtml(button);
    }
    dialog.InnerHtml.AppendHtml(actions);output.Content.AppendHtml(dialog);
  }
}
