/*
 * Settings for the product name and a logo image with alt text.
 */
namespace LanbeZa.UI.Core.Options;

public sealed class BrandingOptions
{
    public string ProductName { get; set; } = string.Empty;
    public string? LogoUrl { get; set; }
    public string LogoAlt { get; set; } = string.Empty;
}
