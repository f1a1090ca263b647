// Stands in for Android.Views.Window and View (Mono.Android): the status-bar settings of the app.
using System;
using Android.Graphics;

namespace Android.Views
{
    public class Window
    {
        public Color StatusBarColor { get; private set; }

        public View DecorView { get; } = new View();

        /// <summary>
        /// Only stores the color for StatusBarColor to return; unlike Android, no status bar is
        /// drawn or changed.
        /// </summary>
        public void SetStatusBarColor(Color color)
        {
            StatusBarColor = color;
        }
    }

    public class View
    {
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LightStatusBar = 8192
    }
}
