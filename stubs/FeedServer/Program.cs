// Stand-in for the funeral home's feed servers, which these machines cannot reach: they are
// static web hosts of JSON files, so this serves the files under feeds/ by path, whatever the
// Host header, on 127.0.0.1 port 80 (http) and 443 (https, with the certificate in certs/ that
// stubs/with-feeds makes). Run it from this folder.
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(args);
var certificate = X509Certificate2.CreateFromPemFile("certs/feeds.crt", "certs/feeds.key");
builder.WebHost.ConfigureKestrel(kestrel =>
{
    kestrel.Listen(IPAddress.Loopback, 80);
    kestrel.Listen(IPAddress.Loopback, 443, listen => listen.UseHttps(certificate));
});

var app = builder.Build();
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.GetFullPath("feeds")),
    ServeUnknownFileTypes = true
});
app.Run();
