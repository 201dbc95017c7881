/*
 * Carries what the dialog and toast services are asked to show: a titled dialog with its actions,
 * and a toast that can carry details, actions and a display duration.
 */
using LanbeZa.UI.Core.Enums;

namespace LanbeZa.UI.Core.Models;

public sealed record DialogRequest
{
    public string Title { get; init; } = string.Empty;
    public string? Body { get; init; }
    public IReadOnlyList<HiDialogAction> Actions { get; init; } = [];
    public HiSeverity Severity { get; init; }
}

public sealed class HiDialogAction
{
    public string Id { get; set; } = string.Empty;
    public string Label { get; set; } = string.Empty;
    public HiDialogActionKind Kind { get; set; }
}

public sealed record ToastMessage
{
    public string Id { get; init; } = string.Empty;
    public HiSeverity Severity { get; init; }
    public string Title { get; init; } = string.Empty;
    public string? Message { get; init; }
    /// <summary>
    /// Toasts sharing this key merge, and the toast tests render three of them as one card titled
    /// with ×3.
    /// </summary>
    public string? DedupKey { get; init; }
    public TimeSpan? Duration { get; init; }
    public int OccurrenceCount { get; init; } = 1;
    public IReadOnlyList<string> Details { get; init; } = [];
    public IReadOnlyList<HiActionItem> Actions { get; init; } = [];
}
