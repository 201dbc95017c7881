/*
 * Wraps the child content in an aside and appends a navigation list built from Items, one
 * HiHtml.NavItem per entry, after that content.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

/// <summary>Renders child content in a navigation landmark with supplied navigation items.</summary>
[HtmlTargetElement("hi-sidebar")]
public sealed class HiSidebarTagHelper : HiTagHelper {
    public IReadOnlyList<NavItem> Items { get; set; } = Array.Empty<NavItem>();
    public string Label { get; set; } = "Nawigacja / Navigation";

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output) {
        var children = await output.GetChildContentAsync();
        Element(output, "aside", "hi-sidebar");
        output.Attributes.SetAttribute("aria-label", Label);
        var nav = HiHtml.Tag("nav", "hi-nav-menu");
        nav.Attributes["aria-label"] = Label;
        var items = HiHtml.Tag("ul");
        foreach (var item in Items) {
            items.InnerHtml.AppendHtml(HiHtml.NavItem(item));
        }
        nav.InnerHtml.AppendHtml(items);
        // Children are set first and the nav is appended after them, so the menu always follows
        // the caller's markup. An empty Items still renders an empty list.
        output.Content.SetHtmlContent(children).AppendHtml(nav);
    }
}
