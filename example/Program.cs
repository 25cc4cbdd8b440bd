// A short stand-in for the web console that loads the module: it does the console's part only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using Sysato.AspNetCore.WebConsole.Widget;
using Sysato.Module.LayoutView.Domain;
using Sysato.Module.LayoutView.WebConsole;
using Sysato.SelectOptions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;
using Moonlit.AspNetCore.GraphQL.GqlDynamicFetch;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSysatoWebConsoleLayoutView(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("LayoutView")));

var app = builder.Build();
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<LayoutViewDbContext>().Database.EnsureCreated();
}

// Sign-in stand-in: one "permission" claim per comma-separated value of the X-Permissions header.
app.Use((context, next) =>
{
    var permissions = context.Request.Headers["X-Permissions"].ToString()
        .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    context.User = new ClaimsPrincipal(new ClaimsIdentity(
        permissions.Select(p => new Claim("permission", p)), "X-Permissions"));
    return next(context);
});
app.MapControllers();

// The console fills its dropdowns from the provider whose TypeAlias is the alias.
app.MapGet("/dataoption/{alias}", (string alias, string args, IEnumerable<IDataOptionProvider> providers) =>
    providers.Single(p => p.GetType().GetCustomAttribute<TypeAliasAttribute>().Alias == alias).GetData(args));

// Stand-in for the console's GraphQL dynamic fetch of layouts: each query-string pair is a filter
// entry, applied by the filter that handles it and left unapplied where none does.
app.MapGet("/uilayouts", (HttpRequest request, ILayoutViewSearchDb searchDb,
    IEnumerable<IGqlDynamicFetchFilter<UiLayout>> filters) =>
{
    var query = searchDb.GetQuery<UiLayout>();
    foreach (var pair in request.Query)
    {
        var entry = new GqlDynamicFetchFilterEntry(pair.Key, pair.Value);
        foreach (var filter in filters)
        {
            query = filter.DoFilter(query, entry) ?? query;
        }
    }
    return query.ToList();
});

app.Run();

public class TextWidget : Widget
{
    public override string Name => "text";

    public override string Title => "文本";
}

public class ImageWidget : Widget
{
    public override string Name => "image";

    public override string Title => "图片";
}
