/*
 * Routes a date-time property or parameter to HiDateTimeModelBinder and carries its settings: time
 * zone id, minute step and optional Min and Max bounds, which ParseBoundary turns from text into
 * instants.
 */
using System.Globalization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace LanbeZa.UI.Mvc.ModelBinding;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
public sealed class HiDateTimeBindingAttribute : ModelBinderAttribute
{
    /// <summary>Names HiDateTimeModelBinder, so MVC binds Name.Local and Name.Offset through it.</summary>
    public HiDateTimeBindingAttribute(string timeZoneId, int minuteStep = 1) : base(typeof(HiDateTimeModelBinder))
    {
        TimeZoneId = timeZoneId;
        MinuteStep = minuteStep;
    }

    public string TimeZoneId { get; }
    public int MinuteStep { get; }
    public string? Min { get; set; }
    public string? Max { get; set; }

    internal static DateTimeOffset? ParseBoundary(string? value)
    {
        // A null bound means there is no limit on that side.
        if (value is null)
        {
            return null;
        }

        // Parsing alone is not enough, because the text must also end in Z or in a "+hh:mm" or
        // "-hh:mm" suffix, checked through a colon three characters from the end and a sign six
        // from the end, so a bound without an offset throws.
        var valid = DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed)
            && (value.EndsWith('Z') || (value.Length >= 6 && value[^3] == ':' && value[^6] is '+' or '-'));
        if (!valid)
        {
            throw new ArgumentException("Boundary must be an ISO instant with an explicit UTC offset.");
        }

        return parsed;
    }
}
