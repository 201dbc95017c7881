using System.Globalization;
using LanbeZa.UI.Core.Abstracts;

namespace LanbeZa.UI.Core.Localization;

/// <summary>
/// The library's texts: Polish under a Polish UI culture, English under any other. A key it doesn't
/// know comes back as the key itself.
/// </summary>
public sealed class HiLocalizationService : IHiLocalizationService
{
    public string GetText(string key) =>
        (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "pl" ? HiTexts.Polish : HiTexts.English).TryGetValue(key, out var text) ? text : key;
}
