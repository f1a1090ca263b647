/*
 * The bindable state of a video player, shared with its platform renderer: the source, autoplay,
 * whether controls show, and a status. Play and Pause only change Status here; nothing else in
 * this class acts on them.
 */
using ObleNor.Extensions.VideoLibrary;
using Xamarin.Forms;

namespace ObleNor.Renderers
{
    /// <summary>
    /// The shared side of the video player: the platform renderer plays Source and shows the
    /// transport controls while AreTransportControlsEnabled is set.
    /// </summary>
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer));

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(VideoPlayer), true);

        public static readonly BindableProperty AreTransportControlsEnabledProperty =
            BindableProperty.Create(nameof(AreTransportControlsEnabled), typeof(bool), typeof(VideoPlayer), true);

        /// <summary>
        /// The setter is private, so outside code reads Status. It starts at NotReady.
        /// </summary>
        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(VideoStatus), typeof(VideoPlayer), VideoStatus.NotReady);

        public VideoSource Source
        {
            get { return (VideoSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public bool AutoPlay
        {
            get { return (bool)GetValue(AutoPlayProperty); }
            set { SetValue(AutoPlayProperty, value); }
        }

        public bool AreTransportControlsEnabled
        {
            get { return (bool)GetValue(AreTransportControlsEnabledProperty); }
            set { SetValue(AreTransportControlsEnabledProperty, value); }
        }

        public VideoStatus Status
        {
            get { return (VideoStatus)GetValue(StatusProperty); }
            private set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Ignored while Source is null, so Status never becomes Playing without something to play.
        /// Calling it again while playing changes nothing.
        /// </summary>
        public void Play()
        {
            if (Source != null)
                Status = VideoStatus.Playing;
        }

        /// <summary>
        /// Only a playing video can pause. From NotReady or Paused the call does nothing, so Pause
        /// never moves a not-ready player to Paused.
        /// </summary>
        public void Pause()
        {
            if (Status == VideoStatus.Playing)
                Status = VideoStatus.Paused;
        }
    }
}
