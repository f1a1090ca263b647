// Stands in for Android.App.Activity (Mono.Android): the members that the app's activities call.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// As on Android, the new activity starts after the current main-loop work is done.
        /// </summary>
        public void StartActivity(Type type)
        {
            StandInDevice.Post(() => StandInDevice.Start(type));
        }

        public void Finish()
        {
            IsFinishing = true;
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }
}
