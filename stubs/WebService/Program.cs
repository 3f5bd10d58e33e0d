// Stand-in for the game server: serves the game's SOAP web service (WebService1.asmx) on this
// machine, with the accounts kept in memory while it runs.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;

namespace WebService
{
	public static class Program
	{
		/// <summary>
		/// The address the game's web service setting defaults to.
		/// </summary>
		public const string DefaultUrl = "http://127.0.0.1:5080";
		public const string Path = "/WebService1.asmx";

		public static void Main(string[] args)
		{
			Create(args).Run();
		}

		/// <summary>
		/// --urls sets where it listens; --SharedSecret the secret the game encrypts scores with.
		/// </summary>
		public static WebApplication Create(string[] args)
		{
			WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
			if (builder.Configuration["urls"] == null)
			{
				builder.WebHost.UseUrls(DefaultUrl);
			}
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			builder.Services.AddSoapCore();
			builder.Services.AddSingleton(new AccountStore(builder.Configuration["SharedSecret"] ?? AccountStore.DefaultSharedSecret));
			builder.Services.AddSingleton<IWebService1Soap, ScoreService>();
			WebApplication app = builder.Build();
			((IApplicationBuilder)app).UseSoapEndpoint<IWebService1Soap>(Path, new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
			return app;
		}
	}
}
