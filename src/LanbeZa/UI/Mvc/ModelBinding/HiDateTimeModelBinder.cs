/*
 * Binds a date-time from two posted fields, Name.Local and Name.Offset, with settings taken from
 * the HiDateTimeBindingAttribute on the model. Both raw values go into ModelState, and
 * HiDateTimeConversion.Resolve checks them against zone, step, bounds and required-ness, so a
 * valid result becomes the bound value and any other result adds a localized error.
 */
using System.Globalization;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Services;

namespace LanbeZa.UI.Mvc.ModelBinding;

public sealed class HiDateTimeModelBinder : IModelBinder
{
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        ArgumentNullException.ThrowIfNull(bindingContext);
        // The attributes are only reached through DefaultModelMetadata, so any other metadata type
        // also ends in this exception.
        var attr = (bindingContext.ModelMetadata as DefaultModelMetadata)?.Attributes.Attributes
            .OfType<HiDateTimeBindingAttribute>().FirstOrDefault()
            ?? throw new InvalidOperationException("HiDateTimeBindingAttribute is required.");
        var local = bindingContext.ValueProvider.GetValue($"{bindingContext.ModelName}.Local");
        // When no Local field is posted, Result stays unset and no error is added.
        if (local == ValueProviderResult.None)
{
    return Task.CompletedTask;
}
        var offsetValue = bindingContext.ValueProvider.GetValue($"{bindingContext.ModelName}.Offset");
        bindingContext.ModelState.SetModelValue($"{bindingContext.ModelName}.Local", local);
        bindingContext.ModelState.SetModelValue($"{bindingContext.ModelName}.Offset", offsetValue);
        // A missing or non-integer Offset is passed as null, and a malformed Min or Max throws
        // from ParseBoundary on every bind.
        var result = HiDateTimeConversion.Resolve(local.FirstValue, attr.TimeZoneId, int.TryParse(offsetValue.FirstValue, CultureInfo.InvariantCulture, out var offset) ? offset : null, attr.MinuteStep, HiDateTimeBindingAttribute.ParseBoundary(attr.Min), HiDateTimeBindingAttribute.ParseBoundary(attr.Max), bindingContext.ModelMetadata.IsRequired);
        if (result.IsValid) bindingContext.Result = ModelBindingResult.Success(result.Value);
        else bindingContext.ModelState.TryAddModelError(bindingContext.ModelName, new HiLocalizationService().GetText(result.ErrorKey!));
        return Task.CompletedTask;
    }
}
