/*
 * Runs a tag helper outside a Razor page by giving it a fresh context and output named
 * hi-internal, with empty attributes and empty child content, and returns the output it filled.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.Rendering;

internal static class HiTagHelperRenderer
{
    internal static async Task<TagHelperOutput> RenderAsync(TagHelper helper)
    {
        var context=new TagHelperContext("hi-internal",new TagHelperAttributeList(),new Dictionary<object,object>(),Guid.NewGuid().ToString("N"));
        var output=new TagHelperOutput("hi-internal",new TagHelperAttributeList(),
            (_,_)=>Task.FromResult<TagHelperContent>(new DefaultTagHelperContent()));
        await helper.ProcessAsync(context,output);return output;
    }
}
