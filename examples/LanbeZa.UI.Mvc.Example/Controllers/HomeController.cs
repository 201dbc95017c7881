/*
 * Serves a demo page that lists eight fixed people in a paged, sortable, filterable grid and
 * accepts a posted date and time. GET binds the grid query from the URL and POST binds an instant
 * from a zoned local time. Both build the view model through Page with three rows per page, and
 * the POST always shows the first page.
 */
using LanbeZa.UI.Core.Abstracts;
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Mvc.ModelBinding;
using LanbeZa.UI.Mvc.Models;
using Microsoft.AspNetCore.Mvc;

namespace LanbeZa.UI.Mvc.Example.Controllers;

public sealed record HomePage(GridQuery Query, GridResult<HiGridRow> Result, string? Filter, DateTimeOffset? Scheduled);

public sealed class HomeController(IHiToastService toasts) : Controller
{
    private static readonly (string Name, string City)[] People =
    [
        ("Anna", "Kraków"), ("Bartek", "Gdańsk"), ("Celina", "Poznań"), ("Dawid", "Warszawa"),
        ("Ewa", "Wrocław"), ("Filip", "Łódź"), ("Grażyna", "Lublin"), ("Henryk", "Szczecin"),
    ];

    [HttpGet]
    public IActionResult Index(HiGridQueryInput input) => View(Page(input.ToQuery() with { PageSize = 3 }, null));

    [HttpPost]
    public IActionResult Index([HiDateTimeBinding("Europe/Warsaw", 15)] DateTimeOffset? when)
    {
        if (ModelState.IsValid && when is not null)
            toasts.Show(new ToastMessage { Id = "scheduled", Severity = HiSeverity.Success, Title = "Scheduled", Message = $"{when.Value.UtcDateTime:yyyy-MM-dd HH:mm} UTC" });
        return View(Page(new GridQuery { PageSize = 3 }, when));
    }

    // Filters by name, sorts by the grid's sorts and takes the requested page of the list.
    private static HomePage Page(GridQuery query, DateTimeOffset? scheduled)
    {
        var filter = query.Filters.FirstOrDefault(f => f.Field == "Name")?.Value;
        // Only the first Name filter counts, and an empty or missing value means no filtering.
        var rows = People.Where(p => string.IsNullOrEmpty(filter) || p.Name.Contains(filter, StringComparison.OrdinalIgnoreCase));
        // Sorts are applied from last to first, and OrderBy is stable, so the first sort ends up
        // as the primary key and later sorts break its ties.
        foreach (var sort in query.Sorts.Reverse())
        {
            Func<(string Name, string City), string> key = sort.Field == "City" ? p => p.City : p => p.Name;
            rows = sort.Direction == HiSortDirection.Descending ? rows.OrderByDescending(key) : rows.OrderBy(key);
        }
        var all = rows.ToArray();
        // Example: page 2 at size 3 skips 3 rows and takes the next 3, and HasMore is 2 × 3 = 6 <
        // 8, so it is true.
        var page = all.Skip((query.Page - 1) * query.PageSize).Take(query.PageSize)
            .Select(p => new HiGridRow { Key = p.Name, Values = new Dictionary<string, string?> { ["Name"] = p.Name, ["City"] = p.City } }).ToArray();
        return new(query, new GridResult<HiGridRow> { Items = page, TotalCount = all.Length, HasMore = query.Page * query.PageSize < all.Length }, filter, scheduled);
    }
}
