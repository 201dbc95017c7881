/*
 * Registers the scoped localization, toast and dialog services used by the Hi MVC layer and
 * returns the same collection so calls can be chained.
 */
using LanbeZa.UI.Core.Abstracts;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace LanbeZa.UI.Mvc.Extensions.DependencyInjection;

public static class HiMvcServiceCollectionExtensions
{
    public static IServiceCollection AddHiMvc(this IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);
        // TryAddScoped skips any service type that is already registered, so an implementation the
        // app adds earlier is kept.
        services.TryAddScoped<IHiLocalizationService, HiLocalizationService>();
        services.TryAddScoped<IHiToastService, HiToastService>();
        services.TryAddScoped<IHiDialogService, HiDialogService>();
        return services;
    }
}
