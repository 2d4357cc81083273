// Stand-ins for the parts of Furion that the plug-in uses: the dynamic API and DI markers, the API
// description attribute and friendly exceptions. The host serves IDynamicApiController classes as MVC
// controllers on their own [Route]/[Http*] attributes and registers ITransient classes in DI.
namespace Furion.DynamicApiController
{
    /// <summary>A class whose public actions are served as an API controller.</summary>
    public interface IDynamicApiController { }

    /// <summary>Describes an API group or action in the API documents (ordering, title, action name).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ApiDescriptionSettingsAttribute : Attribute
    {
        public int Order { get; set; }
        public string? Description { get; set; }
        public string? Name { get; set; }
    }
}

namespace Furion.DependencyInjection
{
    /// <summary>A class registered in DI with a transient lifetime, as itself.</summary>
    public interface ITransient { }

    /// <summary>A class that is injected only as itself, not through its interfaces.</summary>
    public interface IPrivateDependency { }
}

namespace Furion.FriendlyException
{
    /// <summary>An error whose message is meant for the caller.</summary>
    public class AppFriendlyException(string message) : Exception(message) { }

    public static class Oops
    {
        public static AppFriendlyException Oh(string message) => new(message);
    }
}

namespace Furion
{
    /// <summary>The start class of a plug-in: the host calls ConfigureServices before the app is built,
    /// and Configure once the tables and seed data are in.</summary>
    public abstract class AppStartup
    {
        public virtual void ConfigureServices(Microsoft.Extensions.DependencyInjection.IServiceCollection services) { }
        public virtual void Configure(Microsoft.AspNetCore.Builder.IApplicationBuilder app) { }
    }
}
