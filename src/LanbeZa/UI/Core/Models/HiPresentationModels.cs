/*
 * Declares plain data carriers that tag helpers render: navigation entries, actions, links,
 * options, list and wizard items, key-value trees, calendar entries, date ranges, notifications,
 * and user and tenant display data. NavItem and HiKeyValueItem nest through Children.
 */
namespace LanbeZa.UI.Core.Models;

public sealed class NavItem
{
    public string Label { get; set; } = string.Empty;
    /// <summary>
    /// Written as a link only when the URL policy accepts it; the navigation test shows a
    /// javascript: target rendered as a disabled span.
    /// </summary>
    public string? Href { get; set; }
    public string? Icon { get; set; }
    public bool IsActive { get; set; }
    public bool IsDisabled { get; set; }
    public IReadOnlyList<NavItem> Children { get; set; } = [];
}

public sealed class HiActionItem
{
    public string Id { get; set; } = string.Empty;
    public string Label { get; set; } = string.Empty;
    /// <summary>
    /// An action with no Href, or with one the policy refuses, renders as a button that carries its
    /// Id in data-hi-action.
    /// </summary>
    public string? Href { get; set; }
    public bool Disabled { get; set; }
}

public sealed class HiLinkItem
{
    public string Label { get; set; } = string.Empty;
    public string? Href { get; set; }
}

public sealed class HiSelectOption
{
    public string Id { get; set; } = string.Empty;
    public string Label { get; set; } = string.Empty;
    public bool Disabled { get; set; }
}

public sealed class HiListItem
{
    public string Title { get; set; } = string.Empty;
    public string? Href { get; set; }
    public string? Description { get; set; }
}

public sealed class HiWizardStep
{
    public string Label { get; set; } = string.Empty;
}

public sealed class HiKeyValueItem
{
    /// <summary>
    /// Matched against ExpandedIds to open a node, and the tree view rejects a key repeated
    /// anywhere in the tree.
    /// </summary>
    public string Key { get; set; } = string.Empty;
    public string Label { get; set; } = string.Empty;
    public string? Value { get; set; }
    public DateTimeOffset? Timestamp { get; set; }
    public IReadOnlyList<HiKeyValueItem> Children { get; set; } = [];
}

public sealed class HiCalendarItem
{
    public string Id { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    /// <summary>
    /// Null marks the item unscheduled, and the week calendar lists it separately when
    /// ShowUnscheduled is on.
    /// </summary>
    public DateTimeOffset? Start { get; set; }
    public string? Href { get; set; }
}

/// <summary>Posted by the date-range picker as Name.Start and Name.End.</summary>
public sealed class HiDateRange
{
    public DateOnly? Start { get; set; }
    public DateOnly? End { get; set; }
}

public sealed class NotificationItem
{
    public string Id { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string? Body { get; set; }
    public bool IsRead { get; set; }
    public DateTimeOffset? Timestamp { get; set; }
}

public sealed class UserPresentation
{
    public string DisplayName { get; set; } = string.Empty;
    public string? AvatarUrl { get; set; }
}

public sealed class TenantPresentation
{
    public string DisplayName { get; set; } = string.Empty;
}
