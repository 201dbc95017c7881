/*
 * Builds shared markup pieces: Tag creates a TagBuilder with an optional class and encoded text,
 * and the other methods use it to render navigation entries and action controls. A link is emitted
 * only when HiUrlPolicy accepts its target; otherwise a span or button is rendered instead.
 */
using LanbeZa.UI.Core.Models;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace LanbeZa.UI.Mvc.Rendering;

internal static class HiHtml
{
    internal static TagBuilder Tag(string name,string? css=null,string? text=null)
    {
        // Append encodes the text as HTML, so labels containing markup characters appear
        // literally.
        var tag=new TagBuilder(name);if(css is not null)tag.AddCssClass(css);if(text is not null)tag.InnerHtml.Append(text);return tag;
    }
    internal static TagBuilder NavItem(NavItem item)
    {
        var li=Tag("li","hi-nav-item");
        // An item with children renders as a collapsible group, open when active, with its
        // children rendered recursively; its own Href is not used.
        if(item.Children.Count>0)
        {
            var details=Tag("details","hi-nav-group");if(item.IsActive)details.Attributes["open"]="open";
            details.InnerHtml.AppendHtml(Tag("summary",null,item.Label));
            var nested=Tag("ul");foreach(var child in item.Children)nested.InnerHtml.AppendHtml(NavItem(child));
            details.InnerHtml.AppendHtml(nested);li.InnerHtml.AppendHtml(details);return li;
        }
        bool safe=!item.IsDisabled&&LanbeZa.UI.Core.Security.HiUrlPolicy.IsSafeLink(item.Href);
        // The label passed in is cleared so the content can be rebuilt below as a symbol plus a
        // label span.
        var a=Tag(safe?"a":"span","hi-nav-link"+(item.IsActive?" is-active":""),item.Label);a.InnerHtml.Clear();
        string symbol=Symbol(item.Label);
        a.Attributes["aria-label"]=LanbeZa.UI.Core.Security.HiUrlPolicy.IsSafeAsset(item.Icon)?item.Label:$"{symbol} {item.Label}";a.Attributes["title"]=item.Label;
        if(LanbeZa.UI.Core.Security.HiUrlPolicy.IsSafeAsset(item.Icon))
        {var img=Tag("img","hi-nav-symbol");img.Attributes["src"]=item.Icon;img.Attributes["alt"]=string.Empty;a.InnerHtml.AppendHtml(img);}
        else{var span=Tag("span","hi-nav-symbol",symbol);span.Attributes["aria-hidden"]="true";a.InnerHtml.AppendHtml(span);}
        a.InnerHtml.Append(" ").AppendHtml(Tag("span","hi-nav-label",item.Label));
        // aria-current is set only on an active item that actually renders as a link.
        if(safe)a.Attributes["href"]=item.Href;else a.Attributes["aria-disabled"]="true";if(item.IsActive&&safe)a.Attributes["aria-current"]="page";
        li.InnerHtml.AppendHtml(a);return li;
    }
    /// <summary>
    /// Takes the first text element, so a label starting with a letter plus combining accent yields
    /// both together; null or empty gives "?".
    /// </summary>
    internal static string Symbol(string? label)=>string.IsNullOrEmpty(label)?"?":System.Globalization.StringInfo.GetNextTextElement(label);
    /// <summary>
    /// Disabled items never become anchors, since an anchor cannot be disabled: an item is a link
    /// only while enabled and its Href passes the policy. Otherwise it is a button carrying the
    /// action id, disabled unless enabled. Anchors navigate by href.
    /// </summary>
    internal static TagBuilder ActionItem(HiActionItem item,bool enabled)
    {
        var link=enabled&&LanbeZa.UI.Core.Security.HiUrlPolicy.IsSafeLink(item.Href);
        var element=Tag(link?"a":"button","hi-button hi-button-secondary",item.Label);
        if(link)element.Attributes["href"]=item.Href!;
        else{element.Attributes["type"]="button";element.Attributes["data-hi-action"]=item.Id;if(!enabled)element.Attributes["disabled"]="disabled";}
        return element;
    }
}
