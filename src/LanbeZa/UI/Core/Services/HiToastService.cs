using LanbeZa.UI.Core.Abstracts;
using LanbeZa.UI.Core.Models;

namespace LanbeZa.UI.Core.Services;

public sealed class HiToastService : IHiToastService
{
    private readonly List<ToastMessage> messages = [];
    public IReadOnlyList<ToastMessage> Messages => messages;

    /// <summary>
    /// A message with the same meaning as one held (the same DedupKey, or the same Id where
    /// DedupKey is null) replaces it in its place, counted once more.
    /// </summary>
    public void Show(ToastMessage message)
    {
        var index = messages.FindIndex(held => (held.DedupKey ?? held.Id) == (message.DedupKey ?? message.Id));
        if (index < 0) messages.Add(message);
        else messages[index] = message with { OccurrenceCount = messages[index].OccurrenceCount + 1 };
    }
}
