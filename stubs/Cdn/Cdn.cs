// Stand-in for the game's resource server (CDN): a static file server on 127.0.0.1 over the sample
// tree in www/. Clients reach it through the standard HTTP proxy setting, so the absolute URLs a
// proxy is sent are served by their path.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using System;
using System.IO;

public static class Cdn
{
    public static void Main(string[] args)
    {
        Serve(Path.Combine(AppContext.BaseDirectory, "www"), args.Length > 0 ? args[0] : "http://127.0.0.1:8099").WaitForShutdown();
    }

    public static WebApplication Serve(string root, string url)
    {
        WebApplication app = WebApplication.Create();
        app.Urls.Add(url);
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(root), ServeUnknownFileTypes = true });
        app.Start();
        return app;
    }
}
