// Stands in for Android.OS.Bundle (Mono.Android): the app only passes bundles along.
namespace Android.OS
{
    public class Bundle
    {
    }
}
