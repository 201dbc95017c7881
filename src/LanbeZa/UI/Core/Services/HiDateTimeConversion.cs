using System.Globalization;

namespace LanbeZa.UI.Core.Services;

/// <summary>The outcome of reading a local date-time in a zone; ErrorKey is a localization key.</summary>
public sealed record HiDateTimeResult(bool IsValid, DateTimeOffset? Value, string? ErrorKey, IReadOnlyList<DateTimeOffset> Choices);

/// <summary>A week as UTC instants: local midnight of its first day, and seven days later.</summary>
public readonly record struct HiWeekRange(DateTimeOffset StartUtc, DateTimeOffset EndUtc);

public static class HiDateTimeConversion
{
    public static TimeZoneInfo Validate(string timeZoneId, int minuteStep = 1, DateTimeOffset? min = null, DateTimeOffset? max = null)
    {
        if (string.IsNullOrWhiteSpace(timeZoneId) || !TimeZoneInfo.TryFindSystemTimeZoneById(timeZoneId, out var zone))
            throw new ArgumentException("A known time zone id is required.", nameof(timeZoneId));
        if (minuteStep is < 1 or > 1440) throw new ArgumentOutOfRangeException(nameof(minuteStep));
        if (min > max) throw new ArgumentException("Min must not be after max.", nameof(min));
        return zone;
    }

    /// <summary>
    /// Reads a datetime-local value (yyyy-MM-ddTHH:mm, seconds allowed) on the minute step. A time
    /// in a DST gap is invalid; one in an overlap needs offsetMinutes to pick one of its instants.
    /// </summary>
    public static HiDateTimeResult Resolve(string? local, string timeZoneId, int? offsetMinutes, int minuteStep, DateTimeOffset? min, DateTimeOffset? max, bool required)
    {
        var zone = Validate(timeZoneId, minuteStep, min, max);
        if (string.IsNullOrWhiteSpace(local)) return required ? Error("InvalidValue", []) : new(true, null, null, []);
        if (!DateTime.TryParseExact(local, ["yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var time)
            || (long)time.TimeOfDay.TotalSeconds % (minuteStep * 60) != 0)
            return Error("InvalidValue", []);
        if (zone.IsInvalidTime(time)) return Error("InvalidLocalTime", []);
        var offsets = zone.IsAmbiguousTime(time) ? zone.GetAmbiguousTimeOffsets(time) : [zone.GetUtcOffset(time)];
        var choices = offsets.Select(offset => new DateTimeOffset(time, offset)).OrderBy(choice => choice.UtcDateTime).ToArray();
        var value = choices.Length == 1 ? choices[0] : choices.Cast<DateTimeOffset?>().FirstOrDefault(choice => choice!.Value.Offset.TotalMinutes == offsetMinutes);
        if (value is null) return Error("AmbiguousLocalTime", choices);
        if (value < min || value > max) return Error("DateTimeOutOfRange", choices);
        return new(true, value, null, choices);
    }

    /// <summary>The day on or before date that falls on firstDayOfWeek.</summary>
    public static DateOnly WeekStart(DateOnly date, DayOfWeek firstDayOfWeek) =>
        date.AddDays(-(((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7));

    public static HiWeekRange WeekRange(DateOnly weekStart, string timeZoneId, DayOfWeek firstDayOfWeek)
    {
        var zone = Validate(timeZoneId);
        var start = WeekStart(weekStart, firstDayOfWeek);
        return new(ToUtc(start, zone), ToUtc(start.AddDays(7), zone));
    }

    // A midnight that falls in a DST gap starts at the first minute that exists; one that occurs
    // twice starts at the earlier of its two instants.
    private static DateTimeOffset ToUtc(DateOnly date, TimeZoneInfo zone)
    {
        var local = date.ToDateTime(TimeOnly.MinValue);
        while (zone.IsInvalidTime(local)) local = local.AddMinutes(1);
        if (zone.IsAmbiguousTime(local)) return new DateTimeOffset(local, zone.GetAmbiguousTimeOffsets(local).Max()).ToUniversalTime();
        return new DateTimeOffset(TimeZoneInfo.ConvertTimeToUtc(local, zone), TimeSpan.Zero);
    }

    private static HiDateTimeResult Error(string key, IReadOnlyList<DateTimeOffset> choices) => new(false, null, key, choices);
}
