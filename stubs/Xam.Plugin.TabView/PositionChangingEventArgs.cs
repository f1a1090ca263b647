// Stand-in for the PositionChanging event types of the Xam.Plugin.TabView package, which no feed
// serves: raised before a TabViewControl changes tab; setting Canceled keeps the old tab.
using System;

namespace Xam.Plugin.TabView
{
    public delegate void PositionChangingEventHandler(object sender, PositionChangingEventArgs e);

    public class PositionChangingEventArgs : EventArgs
    {
        public int OldPosition { get; set; }

        public int NewPosition { get; set; }

        public bool Canceled { get; set; }
    }
}
