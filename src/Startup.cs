/*
 * Registers SignalR and serves PosHub at /PosHub, the path the test tills connect to.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace NordaRio
{
    public class Startup
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddSignalR();
        }

        public void Configure(IApplicationBuilder app)
        {
            // Routing must be added before UseEndpoints so the hub route can be matched.
            app.UseRouting();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapHub<PosHub>("/PosHub");
            });
        }
    }
}
