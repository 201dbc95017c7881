/*
 * Renders a hierarchy of HiKeyValueItem records as nested ARIA tree lists by recursing through the
 * local Nodes function over the list returned by HiPresentationTree.Limit. Key uniqueness and the
 * single tab stop are tracked in state shared by the whole recursion, while expansion and
 * selection come from ExpandedIds and SelectedId.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

[HtmlTargetElement("hi-tree-view")]
public sealed class HiTreeViewTagHelper : HiTagHelper
{
    public IReadOnlyList<HiKeyValueItem> Items { get; set; } = Array.Empty<HiKeyValueItem>();
    public IReadOnlySet<string> ExpandedIds { get; set; } = new HashSet<string>();
    public string? SelectedId { get; set; }
    public string Label { get; set; } = "Tree";

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Element(output, "div", "hi-tree-view");
        output.Attributes.SetAttribute("data-hi-tree", "true");
        // keys spans every level, so a key may appear only once in the whole tree, not just among
        // siblings; first marks the one node that gets tabindex 0.
        var keys = new HashSet<string>();
        var first = true;

        TagBuilder Nodes(IReadOnlyList<HiKeyValueItem> items, int level)
        {
            var list = HiHtml.Tag("ul");
            // Only the outermost list is the tree and carries the label; nested lists are groups.
            list.Attributes["role"] = level == 1 ? "tree" : "group";
            if (level == 1)
            {
                list.Attributes["aria-label"] = Label;
            }

            for (var index = 0; index < items.Count; index++)
            {
                var item = items[index];
                // An empty, whitespace-only or repeated key stops rendering with an
                // ArgumentException.
                if (string.IsNullOrWhiteSpace(item.Key) || !keys.Add(item.Key))
                {
                    throw new ArgumentException("Unique nonempty tree keys required.");
                }

                var node = HiHtml.Tag("li");
                node.Attributes["role"] = "treeitem";
                // first is cleared before any recursion, so only the first root item gets tabindex
                // 0 and every other node gets -1, leaving one tab stop.
                node.Attributes["tabindex"] = first ? "0" : "-1";
                first = false;
                node.Attributes["aria-label"] = item.Label;
                node.Attributes["data-hi-key"] = item.Key;
                node.Attributes["aria-level"] = level.ToString();
                // With three siblings, the second gets aria-setsize 3 and aria-posinset 2.
                node.Attributes["aria-setsize"] = items.Count.ToString();
                node.Attributes["aria-posinset"] = (index + 1).ToString();
                node.Attributes["aria-selected"] = (SelectedId == item.Key)
                    .ToString()
                    .ToLowerInvariant();
                var row = HiHtml.Tag("div", "hi-tree-row");
                var labelId = "hi-tree-label-" + Guid.NewGuid().ToString("N");
                row.Attributes["id"] = labelId;
                // The aria-label set above is replaced by aria-labelledby pointing at the row's
                // fresh Guid id.
                node.Attributes.Remove("aria-label");
                node.Attributes["aria-labelledby"] = labelId;
                // A dot marks leaves, a down triangle expanded parents and a right triangle
                // collapsed ones.
                var marker = HiHtml.Tag(
                    "span",
                    null,
                    item.Children.Count == 0 ? "·" :
                        ExpandedIds.Contains(item.Key) ? "▾" : "▸");
                marker.Attributes["aria-hidden"] = "true";
                marker.Attributes["data-hi-tree-marker"] = "true";
                row.InnerHtml.AppendHtml(marker)
                    .AppendHtml(HiHtml.Tag("strong", null, item.Label))
                    .AppendHtml(HiHtml.Tag("span", null, item.Value));
                if (item.Timestamp is { } timestamp)
                {
                    // The visible text uses the current culture's general short format; the
                    // datetime attribute uses the round-trip O format.
                    var time = HiHtml.Tag("time", null, timestamp.ToString("g"));
                    time.Attributes["datetime"] = timestamp.ToString("O");
                    row.InnerHtml.AppendHtml(time);
                }

                node.InnerHtml.AppendHtml(row);
                if (item.Children.Count > 0)
                {
                    var expanded = ExpandedIds.Contains(item.Key);
                    node.Attributes["aria-expanded"] = expanded.ToString().ToLowerInvariant();
                    var children = Nodes(item.Children, level + 1);
                    // Collapsed children are still rendered in full and only hidden, so their keys
                    // still count toward uniqueness.
                    if (!expanded)
                    {
                        children.Attributes["hidden"] = "hidden";
                    }

                    node.InnerHtml.AppendHtml(children);
                }

                list.InnerHtml.AppendHtml(node);
            }

            return list;
        }

        output.Content.AppendHtml(Nodes(HiPresentationTree.Limit(Items), 1));
    }
}
