// Stands in for Android.App.Application (Mono.Android): the application context.
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }
}
