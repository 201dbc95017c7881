/*
 * Supplies shell tag helpers: a plain header element, a user menu that renders an avatar and an
 * action menu by running those tag helpers through HiTagHelperRenderer, and a profile card that
 * places a heading, avatar and optional tenant name before the element's own child content.
 */
namespace LanbeZa.UI.Mvc.TagHelpers;

using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;

[HtmlTargetElement("hi-top-bar")]
public sealed class HiTopBarTagHelper : HiTagHelper
{
    public override void Process(TagHelperContext context, TagHelperOutput output) =>
        Element(output, "header", "hi-topbar");
}
[HtmlTargetElement("hi-user-menu")]
public sealed class HiUserMenuTagHelper : HiTagHelper
{
    /// <summary>
    /// These defaults let the menu render when nothing is bound: an empty UserPresentation and no
    /// menu items.
    /// </summary>
    public UserPresentation User { get; set; } = new();
    public IReadOnlyList<HiActionItem> Options { get; set; } = Array.Empty<HiActionItem>();
    public bool Allowed { get; set; } = true;
    public TenantPresentation? Tenant { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        await output.GetChildContentAsync();
        Element(output, "div", "hi-user-menu");
        output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(new HiAvatarTagHelper
        {
            Name = User.DisplayName,
            ImageUrl = User.AvatarUrl
        }));
        // The action menu is disabled when Allowed is false, and its label reuses the user's
        // display name.
        output.Content.AppendHtml(await HiTagHelperRenderer.RenderAsync(new HiActionMenuTagHelper
        {
            Label = User.DisplayName,
            Items = Options,
            Disabled = !Allowed
        }));

        // No tenant element is written when Tenant is null.
        if (Tenant is not null)
        {
            output.Content.AppendHtml(HiHtml.Tag("span", null, Tenant.DisplayName));
        }
    }
}

[HtmlTargetElement("hi-user-profile-card")]
public sealed class HiUserProfileCardTagHelper : HiTagHelper
{
    public UserPresentation User { get; set; } = new();
    public TenantPresentation? Tenant { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // Child content is read before the card markup is built and appended last, so authored
        // content follows the heading, avatar and tenant line.
        var child = await output.GetChildContentAsync();
        Element(output, "article", "hi-card");
        output.Content.AppendHtml(HiHtml.Tag("h2", null, User.DisplayName));
        output.Content.AppendHtml(
            await HiTagHelperRenderer.RenderAsync(new HiAvatarTagHelper
            {
                Name = User.DisplayName,
                ImageUrl = User.AvatarUrl
            }));

        if (Tenant is not null)
        {
            output.Content.AppendHtml(HiHtml.Tag("p", null, Tenant.DisplayName));
        }

        output.Content.AppendHtml(child);
    }
}
