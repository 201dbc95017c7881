/*
 * Contract for fetching display text by a string key.
 */
namespace LanbeZa.UI.Core.Abstracts;

public interface IHiLocalizationService
{
    string GetText(string key);
}
