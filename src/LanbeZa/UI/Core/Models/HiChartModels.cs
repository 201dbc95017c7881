using LanbeZa.UI.Core.Enums;

namespace LanbeZa.UI.Core.Models;

public sealed record ChartModel
{
    public IReadOnlyList<string> Labels { get; init; } = [];
    public IReadOnlyList<ChartSeries> Series { get; init; } = [];
    public string? Unit { get; init; }
    public string? Format { get; init; }
}

/// <summary>One value per label; a null value is a gap shown as NoData.</summary>
public sealed record ChartSeries
{
    public string Label { get; init; } = string.Empty;
    public IReadOnlyList<double?> Values { get; init; } = [];
}

/// <summary>Serialized into data-hi-chart-options; the renderer reads nothing from it yet.</summary>
public sealed class HiChartOptions;

public static class HiChartData
{
    public static void Validate(ChartModel model, HiChartOptions options, HiChartKind kind)
    {
        if (model.Series.Any(series => series.Values.Count != model.Labels.Count))
            throw new ArgumentException("Every series needs exactly one value per label.");
        if (kind is HiChartKind.Pie or HiChartKind.Doughnut && (model.Series.Count > 1 || model.Series.Any(series => series.Values.Any(value => value < 0))))
            throw new ArgumentException("A pie or doughnut chart takes at most one series, without negative values.");
        if (kind == HiChartKind.Gauge && (model.Series.Count > 1 || model.Series.Any(series => series.Values.Count > 1)))
            throw new ArgumentException("A gauge takes at most one series, with at most one value.");
    }

    /// <summary>A copy in which every non-finite value is null, since JSON can't carry NaN or infinities.</summary>
    public static ChartModel Normalize(ChartModel model) => model with
    {
        Series = model.Series.Select(series => series with { Values = series.Values.Select(value => value is { } number && double.IsFinite(number) ? value : null).ToArray() }).ToArray()
    };
}
