/*
 * Base for these tag helpers. Element renames the output tag, forces a start and end tag, sets the
 * class to the given CSS plus any Class, and removes every attribute named style or starting with
 * "on", ignoring case.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;
public abstract class HiTagHelper : TagHelper
{
 public string? Class{get;set;}
 /// <summary>
 /// ToArray snapshots the matches, so removing them does not modify the collection while it is
 /// being enumerated.
 /// </summary>
 protected void Element(TagHelperOutput output,string tag,string css){output.TagName=tag;output.TagMode=TagMode.StartTagAndEndTag;output.Attributes.SetAttribute("class",string.IsNullOrWhiteSpace(Class)?css:css+" "+Class);foreach(var attribute in output.Attributes.Where(attribute=>attribute.Name.StartsWith("on",StringComparison.OrdinalIgnoreCase)||attribute.Name.Equals("style",StringComparison.OrdinalIgnoreCase)).ToArray())output.Attributes.Remove(attribute);}
}
