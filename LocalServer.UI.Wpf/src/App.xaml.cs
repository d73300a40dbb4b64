using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;

namespace LocalServer.UI.Wpf
{
    /// <summary>
    /// Starts the local web API on startup and stops it on exit. The program has no main window;
    /// it runs until it is shut down explicitly.
    /// </summary>
    public partial class App : Application
    {
        private WebApplication _host;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var builder = WebApplication.CreateBuilder(e.Args);
            builder.Services.AddControllers();
            _host = builder.Build();
            _host.MapControllers();
            _host.StartAsync().GetAwaiter().GetResult();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            _host?.StopAsync().GetAwaiter().GetResult();
        }
    }
}
