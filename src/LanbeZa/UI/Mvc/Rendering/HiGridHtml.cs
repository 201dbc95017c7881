/*
 * Builds grid HTML as TagBuilder trees: the pager, the sortable and selectable table, and nested
 * key-value lists. Pagination and the sort headers derive a changed GridQuery with a with
 * expression and pass it to Url, which writes it into the caller's href. Table throws
 * ArgumentException on too many or duplicate columns, or on bad row keys, before returning markup.
 */
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

namespace LanbeZa.UI.Mvc.Rendering;

internal static class HiGridHtml
{
    /// <summary>
    /// Returns "#" when the policy rejects href; otherwise rebuilds href with the grid state as
    /// model-binding keys, keeping its path, other query keys and fragment.
    /// </summary>
    internal static string Url(string href, GridQuery query)
    {
        if (!HiUrlPolicy.IsSafeLink(href)) return "#";
        // Grid keys go in first, so TryAdd below never lets a same-named key from href, in any
        // letter case, override them. A key repeated in href keeps each of its values.
        var values = new Dictionary<string,StringValues>(StringComparer.OrdinalIgnoreCase)
        {
            ["Page"]=query.Page.ToString(System.Globalization.CultureInfo.InvariantCulture),
            ["PageSize"]=query.Normalize(100).PageSize.ToString(System.Globalization.CultureInfo.InvariantCulture),
            ["Cursor"]=query.Cursor
        };
        // Two sorts give Sorts[0].Field, Sorts[0].Direction, Sorts[1].Field and
        // Sorts[1].Direction, with Direction written as the enum name.
        for(int i=0;i<query.Sorts.Count;i++){values[$"Sorts[{i}].Field"]=query.Sorts[i].Field;values[$"Sorts[{i}].Direction"]=query.Sorts[i].Direction.ToString();}
        for(int i=0;i<query.Filters.Count;i++){values[$"Filters[{i}].Field"]=query.Filters[i].Field;values[$"Filters[{i}].Value"]=query.Filters[i].Value;}
        // Only the first '#' and then the first '?' split the string, so "/orders?tab=open#top"
        // gives path "/orders", query "tab=open" and fragment "top".
        var split=href.Split('#',2);var path=split[0].Split('?',2);
        // Grid keys already in href are dropped so stale Sorts[n] or Filters[n] entries cannot
        // linger beside the new ones; this Page, PageSize and Cursor test is case-sensitive, but
        // TryAdd still rejects other casings.
        if(path.Length>1)foreach(var pair in QueryHelpers.ParseQuery(path[1]))
            if(pair.Key is not "Page" and not "PageSize" and not "Cursor"
                && !pair.Key.StartsWith("Sorts[",StringComparison.OrdinalIgnoreCase)
                && !pair.Key.StartsWith("Filters[",StringComparison.OrdinalIgnoreCase))
                values.TryAdd(pair.Key,pair.Value);
        // The fragment goes back after the new query string, since a query placed after '#' never
        // reaches the server.
        return QueryHelpers.AddQueryString(path[0],values)+(split.Length>1?"#"+split[1]:string.Empty);
    }
    internal static TagBuilder Pagination(GridQuery query,long? total,bool more,string? cursor,string href)
    {
        var text=new HiLocalizationService();var nav=HiHtml.Tag("nav","hi-pagination");
        void Link(string label,bool enabled,GridQuery next)
        {var a=HiHtml.Tag(enabled?"a":"span","hi-button hi-button-secondary",label);if(enabled)a.Attributes["href"]=Url(href,next);else a.Attributes["aria-disabled"]="true";nav.InnerHtml.AppendHtml(a);}
        nav.Attributes["aria-label"]=text.GetText("Pagination");
        // Previous works only for offset paging, so any cursor disables it; Page 3 without a
        // cursor links to Page 2.
        Link(text.GetText("Previous"),query.Page>1&&query.Cursor is null,query with{Page=query.Page-1,Cursor=null});
        nav.InnerHtml.AppendHtml(HiHtml.Tag("span",null,$"{text.GetText("Page")} {query.Page}"+(total is null?"":$" · {text.GetText("Total")}: {total}")));
        // Next is offered only when more is true and carries the caller's cursor for the following
        // page, so Page 3 links to Page 4.
        Link(text.GetText("Next"),more,query with{Page=query.Page+1,Cursor=cursor});
        return nav;
    }
    internal static TagBuilder Table(string caption,GridResult<HiGridRow> result,GridQuery query,IReadOnlyList<HiGridColumn> columns,string href,IReadOnlySet<string> selected,bool selectable)
    {
        if(columns.Count>100||columns.Select(x=>x.Key).Distinct().Count()!=columns.Count)throw new ArgumentException("At most 100 unique columns required.");
        // Rows past the normalized page size are not rendered, and the key checks below cover only
        // the rows kept.
        var items=result.Items.Take(query.Normalize(100).PageSize).ToArray();
        if(items.Any(x=>string.IsNullOrWhiteSpace(x.Key))||items.Select(x=>x.Key).Distinct().Count()!=items.Length)throw new ArgumentException("Unique nonempty row keys required.");
        var table=HiHtml.Tag("table","hi-table");table.InnerHtml.AppendHtml(HiHtml.Tag("caption",null,caption));
        var head=HiHtml.Tag("thead");var row=HiHtml.Tag("tr");
        if(selectable)row.InnerHtml.AppendHtml(HiHtml.Tag("th",null,new HiLocalizationService().GetText("Select")));
        foreach(var column in columns)
        {
            var th=HiHtml.Tag("th");th.Attributes["scope"]="col";
            var sort=query.Sorts.FirstOrDefault(x=>x.Field==column.Key);
            th.Attributes["aria-sort"]=sort is null?"none":sort.Direction==HiSortDirection.Ascending?"ascending":"descending";
            if(column.Sortable)
            {
                var a=HiHtml.Tag("a","hi-sort-header",column.Label+(sort is null?" ↕":sort.Direction==HiSortDirection.Ascending?" ↑":" ↓"));
                // Sorting returns to page 1 without a cursor and replaces every sort with one on
                // this column: ascending becomes descending, and descending or unsorted becomes
                // ascending.
                a.Attributes["href"]=Url(href,query with{Page=1,Cursor=null,Sorts=[new GridSort{Field=column.Key,Direction=sort?.Direction==HiSortDirection.Ascending?HiSortDirection.Descending:HiSortDirection.Ascending}]});
                th.InnerHtml.AppendHtml(a);
            }
            else th.InnerHtml.Append(column.Label);
            row.InnerHtml.AppendHtml(th);
        }
        head.InnerHtml.AppendHtml(row);table.InnerHtml.AppendHtml(head);
        var body=HiHtml.Tag("tbody");
        foreach(var item in items)
        {
            var tr=HiHtml.Tag("tr");tr.Attributes["data-hi-row"]=item.Key;
            if(selectable)
            {
                var td=HiHtml.Tag("td");var box=HiHtml.Tag("input");box.TagRenderMode=TagRenderMode.SelfClosing;
                box.Attributes["type"]="checkbox";box.Attributes["name"]="SelectedKeys";box.Attributes["value"]=item.Key;
                box.Attributes["aria-label"]=new HiLocalizationService().GetText("Select")+" "+item.Key;
                // All checkboxes share the name SelectedKeys, so a submitted form sends one value
                // per checked row key.
                if(selected.Contains(item.Key))box.Attributes["checked"]="checked";
                td.InnerHtml.AppendHtml(box);tr.InnerHtml.AppendHtml(td);
            }
            foreach(var column in columns)tr.InnerHtml.AppendHtml(HiHtml.Tag("td",null,item.Values.GetValueOrDefault(column.Key)));
            body.InnerHtml.AppendHtml(tr);
        }
        table.InnerHtml.AppendHtml(body);return table;
    }
    internal static TagBuilder KeyValues(IReadOnlyList<HiKeyValueItem> items,IReadOnlySet<string> expanded,int depth=0)
    {
        var list=HiHtml.Tag("dl","hi-key-value-list");
        foreach(var item in HiPresentationTree.Limit(items))
        {
            var row=HiHtml.Tag("div");row.InnerHtml.AppendHtml(HiHtml.Tag("dt",null,item.Label));var value=HiHtml.Tag("dd");
            // Nesting stops at depth 4: an item reached at depth 4 shows only its Value, and its
            // children are left out.
            if(item.Children.Count>0&&depth<4)
            {
                var details=HiHtml.Tag("details");if(expanded.Contains(item.Key))details.Attributes["open"]="open";
                details.InnerHtml.AppendHtml(HiHtml.Tag("summary",null,item.Value)).AppendHtml(KeyValues(item.Children,expanded,depth+1));
                value.InnerHtml.AppendHtml(details);
            }
            else value.InnerHtml.Append(item.Value??string.Empty);
            // The visible text uses the current culture's general short format, while datetime
            // gets the culture-independent round-trip form.
            if(item.Timestamp is {} timestamp){var time=HiHtml.Tag("time",null,timestamp.ToString("g"));time.Attributes["datetime"]=timestamp.ToString("O");value.InnerHtml.AppendHtml(time);}
            row.InnerHtml.AppendHtml(value);list.InnerHtml.AppendHtml(row);
        }
        return list;
    }
}
