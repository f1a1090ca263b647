// Stands in for Android.Content.Context (Mono.Android): what the app reads from it.
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        public Resources Resources => Resources.System;
    }
}
