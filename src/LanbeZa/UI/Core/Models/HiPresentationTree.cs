namespace LanbeZa.UI.Core.Models;

public static class HiPresentationTree
{
    private const int MaxItems = 100;

    /// <summary>The first 100 items, each with its children limited the same way.</summary>
    public static IReadOnlyList<HiKeyValueItem> Limit(IReadOnlyList<HiKeyValueItem> items) =>
        items.Take(MaxItems).Select(item => new HiKeyValueItem
        {
            Key = item.Key,
            Label = item.Label,
            Value = item.Value,
            Timestamp = item.Timestamp,
            Children = Limit(item.Children)
        }).ToArray();
}
