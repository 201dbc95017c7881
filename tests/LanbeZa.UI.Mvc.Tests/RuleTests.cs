/*
 * Checks the individual rules the feature tests rely on, mostly through the Hi renderer and
 * directly on the URL policy, GridQuery and HiDateTimeConversion. Each test pins edge cases:
 * refused inputs throw ArgumentException, and exact output fragments show how values are bounded,
 * merged or defaulted.
 */
using System.Text.RegularExpressions;
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Core.Services;
using LanbeZa.UI.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace LanbeZa.UI.Mvc.Tests;

/// <summary>The rules the jobs rest on, grouped by part.</summary>
public sealed class RuleTests
{
    [Fact]
    public void UrlPolicy_AcceptsHttpAndRelativeAddressesOnly()
    {
        // Accepted: http and https in any letter case, rooted and relative paths, and query-only
        // and fragment-only links.
        foreach (var link in new[] { "https://example.com/a?b=1", "HTTP://example.com", "/orders?tab=open#top", "orders/1", "?page=2", "#top" })
            Assert.True(HiUrlPolicy.IsSafeLink(link), link);
        // Refused: null and blank, other schemes in any case, a tab inside a scheme, spaces and
        // control characters, protocol-relative and backslash host forms, and https without
        // slashes.
        foreach (var link in new[] { null, "", "  ", "javascript:alert(1)", "JaVaScRiPt:alert(1)", "data:text/html,x", "vbscript:x", "file:///etc/passwd", "mailto:a@b.pl", "java\tscript:x", "/a b", "\u0001/x", "//evil.example/x", "/\\evil.example", "\\\\evil.example", "https:evil" })
            Assert.False(HiUrlPolicy.IsSafeLink(link), link);
        // Assets are stricter: query-only, fragment-only and data: URLs are refused, while paths
        // and https addresses pass.
        Assert.True(HiUrlPolicy.IsSafeAsset("/img/a.png"));
        Assert.True(HiUrlPolicy.IsSafeAsset("https://cdn.example.com/a.png"));
        Assert.False(HiUrlPolicy.IsSafeAsset("?img=1"));
        Assert.False(HiUrlPolicy.IsSafeAsset("#logo"));
        Assert.False(HiUrlPolicy.IsSafeAsset("data:image/png;base64,AAAA"));
    }

    [Fact]
    public async Task Dialog_NeedsATitleAndUpToEightUniqueActionsAndAlwaysHasACancelControl()
    {
        HiDialogAction Action(string id) => new() { Id = id, Label = id, Kind = HiDialogActionKind.Primary };
        // A whitespace title counts as missing.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiDialogTagHelper>(d => d.Request = new() { Title = " " }));
        // Nine actions, one more than the eight allowed.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiDialogTagHelper>(d => d.Request = new() { Title = "T", Actions = Enumerable.Range(0, 9).Select(i => Action($"a{i}")).ToArray() }));
        // Two actions with the same Id.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiDialogTagHelper>(d => d.Request = new() { Title = "T", Actions = [Action("ok"), Action("ok")] }));
        var html = await Hi.Html<HiDialogTagHelper>(d => d.Request = new() { Title = "T", Actions = [Action("ok")] });
        // Without a Cancel action the dialog still adds a Close button marked as cancel.
        Assert.Contains("<button class=\"hi-button hi-button-secondary\" data-hi-dialog-cancel=\"true\" type=\"button\">Close</button>", html);
        var error = await Hi.Html<HiErrorDialogTagHelper>(d => d.Request = new() { Title = "Failed" });
        // The error dialog's own Close is an action named close and is not marked as cancel.
        Assert.Contains("data-hi-dialog-action=\"close\" data-hi-dialog-cancel=\"false\" type=\"button\">Close</button>", error);
    }

    [Fact]
    public async Task SortHeader_KeepsThePagesOwnQueryDropsStaleGridKeysAndToggles()
    {
        var query = new GridQuery { Page = 3, PageSize = 500, Cursor = "c1", Filters = [new() { Field = "City", Value = "Łódź" }] };
        var html = await Hi.Html<HiSortHeaderTagHelper>(s => { s.Label = "Name"; s.Field = "Name"; s.Direction = HiSortDirection.Ascending; s.Query = query; s.Href = "/orders?tab=open&Page=4&PageSize=9&Cursor=old&sorts[1].Field=Old&Filters[0].Value=x#top"; });
        // The rebuilt link resets Page to 1, caps PageSize 500 at 100, drops Cursor and flips the
        // sort to Descending. It takes filters from the query rather than the href, encodes Łódź
        // as UTF-8, and keeps the href's own tab parameter and fragment; the stale lower-case
        // sorts[1] key is removed.
        Assert.Equal("<a class=\"hi-sort-header\" href=\"/orders?Page=1&PageSize=100&Sorts%5B0%5D.Field=Name&Sorts%5B0%5D.Direction=Descending&Filters%5B0%5D.Field=City&Filters%5B0%5D.Value=%C5%81%C3%B3d%C5%BA&tab=open#top\">Name</a>", html);
        // Without a Query the header still builds a sort, toggling Descending to Ascending.
        Assert.Contains("Sorts%5B0%5D.Direction=Ascending", await Hi.Html<HiSortHeaderTagHelper>(s => { s.Field = "Name"; s.Direction = HiSortDirection.Descending; s.Href = "/orders"; }));
        // A refused href falls back to #.
        Assert.Contains("href=\"#\"", await Hi.Html<HiSortHeaderTagHelper>(s => { s.Field = "Name"; s.Href = "javascript:x"; }));
    }

    [Fact]
    public void GridQuery_NormalizeBoundsPageAndPageSize()
    {
        // Page −3 becomes 1, PageSize 0 becomes 1, 500 is capped at the default 100, and a maximum
        // of 50 caps 80.
        Assert.Equal(new GridQuery { Page = 1, PageSize = 1 }, new GridQuery { Page = -3, PageSize = 0 }.Normalize());
        Assert.Equal(100, new GridQuery { PageSize = 500 }.Normalize().PageSize);
        Assert.Equal(new GridQuery { Page = 7, PageSize = 50 }, new GridQuery { Page = 7, PageSize = 80 }.Normalize(50));
    }

    [Fact]
    public async Task ToastHost_RendersEachMeaningOnceThreeVisibleAndAtMostFifty()
    {
        // Sixty distinct toasts plus a second t1 and a message whose DedupKey equals toast t2's
        // Id. Neither repeat is shown, which leaves 60 meanings: fifty are written, three visible
        // and 47 hidden, and data-hi-overflow counts the 10 left out.
        var messages = Enumerable.Range(0, 60).Select(i => new ToastMessage { Id = $"t{i}", Title = $"Toast {i}" })
            .Append(new() { Id = "t1", Title = "Repeated id" }).Append(new() { Id = "x", DedupKey = "t2", Title = "Same meaning" }).ToArray();
        var html = await Hi.Html<HiToastHostTagHelper>(h => h.Messages = messages);
        Assert.Equal(50, Regex.Matches(html, "<article").Count);
        Assert.Equal(47, Regex.Matches(html, "<article[^>]* hidden=\"hidden\"").Count);
        Assert.Contains("data-hi-overflow=\"10\"", html);
        Assert.DoesNotContain("Repeated id", html);
        Assert.DoesNotContain("Same meaning", html);
    }

    [Fact]
    public async Task Fields_MergeErrorsPostReadOnlyValuesAndNeverEchoPasswords()
    {
        var state = new ModelStateDictionary();
        // Password gets an attempted value and an error with an empty message, and Role gets an
        // attempted value.
        state.SetModelValue("Password", "hunter2", "hunter2");
        state.AddModelError("Password", "");
        state.SetModelValue("Role", "admin", "admin");
        var view = Hi.View(state: state);
        var password = await Hi.Html<HiPasswordFieldTagHelper>(f => { f.Name = "Password"; f.Errors = ["Too short"]; }, view);
        Assert.DoesNotContain("hunter2", password);
        // Errors passed in come first, then ModelState errors, with the empty message replaced by
        // a generic text.
        Assert.Contains("<li>Too short</li><li>The value is not valid.</li>", password);
        // The show-password toggle names its input by id and starts unpressed.
        Assert.Contains("aria-controls=\"Password\" aria-pressed=\"false\" class=\"hi-button hi-button-secondary\" data-hi-password=\"Password\"", password);
        var role = await Hi.Html<HiSelectTagHelper>(f => { f.Name = "Role"; f.ReadOnly = true; f.Options = [new() { Id = "user", Label = "User" }, new() { Id = "admin", Label = "Admin" }]; }, view);
        // A read-only select is also disabled, and disabled controls are not posted, so a hidden
        // input carries the attempted value admin, which also selects that option.
        Assert.Contains("disabled=\"disabled\" id=\"Role\" name=\"Role\" readonly=\"readonly\"", role);
        Assert.Contains("<option selected=\"selected\" value=\"admin\">Admin</option>", role);
        Assert.Contains("<input name=\"Role\" type=\"hidden\" value=\"admin\" />", role);
        // A disabled checkbox writes no hidden fallback input.
        Assert.DoesNotContain("type=\"hidden\"", await Hi.Html<HiCheckboxTagHelper>(f => { f.Name = "Agree"; f.Disabled = true; }, view));
    }

    [Fact]
    public async Task TextArea_CounterGoesFromNeutralToWarningToError()
    {
        Task<string> Render(int count) => Hi.Html<HiTextAreaTagHelper>(t => { t.Name = "Notes"; t.CharacterCount = count; t.CharacterLimit = 100; });
        // With a limit of 100, a count of 89 is neutral and 90 is already a warning.
        Assert.Contains("<span class=\"hi-character-count hi-count-neutral\" id=\"Notes-counter\">89 / 100</span>", await Render(89));
        Assert.Contains("hi-count-warning", await Render(90));
        // Past the limit the count turns to error, and the message appears both as a field error
        // and as a status announcement.
        var over = await Render(101);
        Assert.Contains("hi-count-error", over);
        Assert.Contains("<li>Character limit exceeded</li>", over);
        Assert.Contains("role=\"status\">Character limit exceeded</span>", over);
    }

    [Fact]
    public async Task Charts_RejectMismatchedSeriesNegativePiesAndWideGauges()
    {
        // Builds a model with two labels and one series per array.
        ChartModel Model(params double?[][] series) => new() { Labels = ["a", "b"], Series = series.Select(values => new ChartSeries { Label = "s", Values = values }).ToArray() };
        // One value against two labels.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiSparklineTagHelper>(c => { c.AccessibleSummary = "x"; c.Model = Model([1]); }));
        // A negative pie value.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiPieChartTagHelper>(c => { c.AccessibleSummary = "x"; c.Model = Model([1, -1]); }));
        // Two series in a doughnut.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiDoughnutChartTagHelper>(c => { c.AccessibleSummary = "x"; c.Model = Model([1, 2], [3, 4]); }));
        // A gauge given two values.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiGaugeChartTagHelper>(c => { c.AccessibleSummary = "x"; c.Model = Model([1, 2]); }));
        // A pie with no model renders a No data message.
        Assert.Contains("<p>No data</p>", await Hi.Html<HiPieChartTagHelper>(c => c.AccessibleSummary = "Sales by region"));
        Assert.Contains("data-hi-chart=\"timeseries\"", await Hi.Html<HiTimeSeriesChartTagHelper>(c => { c.AccessibleSummary = "x"; c.Model = Model([1, 2]); }));
    }

    [Fact]
    public async Task SignInForm_AsksForWhatEachStepAndModeNeeds()
    {
        var primary = await Hi.Html<HiSignInFormTagHelper>(f => { f.IdentifierKind = HiSignInIdentifierKind.Email; f.Model = new() { Identifier = "ala@example.pl", RememberMe = true }; });
        // The Email kind makes the identifier an email input under the Input prefix, beside a
        // password field and a checked remember-me box, with no code field.
        Assert.Contains("name=\"Input.Identifier\" required=\"required\" type=\"email\" value=\"ala@example.pl\"", primary);
        Assert.Contains("name=\"Input.Password\"", primary);
        Assert.Matches("checked=\"checked\"[^>]*name=\"Input.RememberMe\"", primary);
        Assert.DoesNotContain("Input.TotpCode", primary);
        // On the primary step, a TOTP mode alone adds no code field.
        Assert.DoesNotContain("Input.TotpCode", await Hi.Html<HiSignInFormTagHelper>(f => f.TotpMode = HiTotpMode.OneTimeCode));
        // The Totp step with a recovery mode asks only for the code and offers a back control.
        var totp = await Hi.Html<HiSignInFormTagHelper>(f => { f.Step = HiSignInStep.Totp; f.TotpMode = HiTotpMode.RecoveryCode; });
        Assert.Contains("name=\"Input.TotpCode\"", totp);
        Assert.DoesNotContain("Input.Password", totp);
        Assert.Contains("data-hi-signin-back=\"true\"", totp);
        // The Totp step with no mode set throws.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiSignInFormTagHelper>(f => f.Step = HiSignInStep.Totp));
        // An undefined identifier kind throws.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiSignInFormTagHelper>(f => f.IdentifierKind = (HiSignInIdentifierKind)7));
        await Assert.ThrowsAsync<ArgumentNullException>(() => Hi.Html<HiSignInFormTagHelper>(f => f.Model = null!));
    }

    [Fact]
    public void Resolve_HandlesGapOverlapStepRangeAndBlank()
    {
        DateTimeOffset min = DateTimeOffset.Parse("2026-01-01T00:00:00Z"), max = DateTimeOffset.Parse("2026-12-31T00:00:00Z");
        // Wraps Resolve with the Warsaw zone, a 15-minute step and the min to max range.
        HiDateTimeResult Resolve(string? local, int? offset = null, bool required = false) => HiDateTimeConversion.Resolve(local, "Europe/Warsaw", offset, 15, min, max, required);
        var summer = Resolve("2026-06-01T10:15:00");
        // Summer time is +2, so 10:15 local is 08:15 UTC, and the only choice is that instant.
        Assert.Equal(DateTimeOffset.Parse("2026-06-01T08:15:00Z"), summer.Value);
        Assert.Equal([summer.Value!.Value], summer.Choices);
        var gap = Resolve("2026-03-29T02:30");
        // A skipped local time gives InvalidLocalTime with no choices.
        Assert.Equal(("InvalidLocalTime", 0), (gap.ErrorKey, gap.Choices.Count));
        var overlap = Resolve("2026-10-25T02:30");
        Assert.Equal("AmbiguousLocalTime", overlap.ErrorKey);
        // A repeated local time gives AmbiguousLocalTime with both offsets, +120 and then +60
        // minutes.
        Assert.Equal([120.0, 60.0], overlap.Choices.Select(choice => choice.Offset.TotalMinutes));
        // A posted offset of 60 matches one choice and resolves to it.
        Assert.Equal(DateTimeOffset.Parse("2026-10-25T01:30:00Z"), Resolve("2026-10-25T02:30", 60).Value);
        // An offset of 30 matches neither choice, so the time stays ambiguous.
        Assert.Equal("AmbiguousLocalTime", Resolve("2026-10-25T02:30", 30).ErrorKey);
        // 10:20 is off the 15-minute step.
        Assert.Equal("InvalidValue", Resolve("2026-06-01T10:20").ErrorKey);
        // Only the ISO-style local format parses.
        Assert.Equal("InvalidValue", Resolve("01/06/2026 10:15").ErrorKey);
        Assert.Equal("DateTimeOutOfRange", Resolve("2027-01-01T10:00").ErrorKey);
        // Blank input that is not required is valid and has no value.
        Assert.Equal((true, null), (Resolve("").IsValid, Resolve("").Value));
        // Whitespace counts as blank and fails when required.
        Assert.Equal("InvalidValue", Resolve(" ", required: true).ErrorKey);
        // Validate throws for an unknown zone id, for 1441 out of range, and for min after max.
        Assert.Throws<ArgumentException>(() => HiDateTimeConversion.Validate("Mars/Base"));
        Assert.Throws<ArgumentOutOfRangeException>(() => HiDateTimeConversion.Validate("UTC", 1441));
        Assert.Throws<ArgumentException>(() => HiDateTimeConversion.Validate("UTC", 1, max, min));
    }

    [Fact]
    public void WeekRange_SpansLocalMidnightsAcrossADstChange()
    {
        var monday = HiDateTimeConversion.WeekStart(new DateOnly(2026, 3, 29), DayOfWeek.Monday);
        // A Sunday snaps back six days when weeks start on Monday, and stays put when weeks start
        // on Sunday.
        Assert.Equal(new DateOnly(2026, 3, 23), monday);
        Assert.Equal(new DateOnly(2026, 3, 29), HiDateTimeConversion.WeekStart(new DateOnly(2026, 3, 29), DayOfWeek.Sunday));
        var week = HiDateTimeConversion.WeekRange(monday, "Europe/Warsaw", DayOfWeek.Monday);
        // The bounds are local midnights expressed in UTC. The start at +1 is 23:00 UTC the day
        // before, and the end, after the clocks change to +2, is 22:00 UTC, so this week spans 167
        // hours.
        Assert.Equal(DateTimeOffset.Parse("2026-03-22T23:00:00Z"), week.StartUtc);
        Assert.Equal(DateTimeOffset.Parse("2026-03-29T22:00:00Z"), week.EndUtc);
        var havana = HiDateTimeConversion.WeekRange(new DateOnly(2024, 11, 3), "America/Havana", DayOfWeek.Sunday);
        Assert.Equal(DateTimeOffset.Parse("2024-11-03T04:00:00Z"), havana.StartUtc);
        // Havana changes its clocks around midnight, yet consecutive weeks must still meet
        // exactly, with one week's end equal to the next week's start.
        Assert.Equal(havana.StartUtc, HiDateTimeConversion.WeekRange(new DateOnly(2024, 10, 27), "America/Havana", DayOfWeek.Sunday).EndUtc);
    }
}
