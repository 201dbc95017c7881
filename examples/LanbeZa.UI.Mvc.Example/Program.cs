using LanbeZa.UI.Mvc.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
builder.Services.AddHiMvc();

var app = builder.Build();
app.MapDefaultControllerRoute();
app.Run();

/// <summary>Reachable from the tests, which host the example in memory.</summary>
public partial class Program;
