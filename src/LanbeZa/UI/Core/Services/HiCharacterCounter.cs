namespace LanbeZa.UI.Core.Services;

public static class HiCharacterCounter
{
    /// <summary>"error" over the limit, "warning" at or above limit × warningRatio, otherwise "neutral".</summary>
    public static string State(int? count, int? limit, decimal warningRatio) =>
        count is null || limit is null ? "neutral" : count > limit ? "error" : count >= limit * warningRatio ? "warning" : "neutral";
}
