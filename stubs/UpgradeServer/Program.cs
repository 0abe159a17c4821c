// Stand-in for the upgrade web server (IIS with the GarroToService ASMX web service and the upgrade files under
// /WebService/) and for SQL Server (a TDS listener that hands the SQL to SQLite), both outside this project.
// Settings (appsettings.json beside the content root, or --Name=value): Urls, SqlPort, ContentFolder, DataFolder,
// SchemaFile, DefaultKey, and Projects:<project>:Database, :Version (the server database's fVer), :Users:<user>=<password>.
using Microsoft.Extensions.FileProviders;
using SoapCore;
using UpgradeServer;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
IConfiguration config = builder.Configuration;
string root = builder.Environment.ContentRootPath;
string contentFolder = Path.GetFullPath(Path.Combine(root, config["ContentFolder"]));
SqlDatabase db = new SqlDatabase(Path.Combine(root, config["DataFolder"]), Path.Combine(root, config["SchemaFile"]));
foreach (IConfigurationSection project in config.GetSection("Projects").GetChildren())
{
    db.Execute(project["Database"], "update sys_ConfigInfo set fVer=$ver", ("$ver", project["Version"]));
}
TdsListener.Start(int.Parse(config["SqlPort"]), db);

builder.Services.AddSoapCore();
builder.Services.AddSingleton<IGarroToService>(new GarroToService(config, db, contentFolder));
WebApplication app = builder.Build();
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(contentFolder), RequestPath = "/WebService", ServeUnknownFileTypes = true });
((IApplicationBuilder)app).UseSoapEndpoint<IGarroToService>("/WebService/GarroToService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.Run();
