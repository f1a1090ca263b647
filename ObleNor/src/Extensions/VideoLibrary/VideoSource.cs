/*
 * Types for the video player: its playback state, and the source it plays, which here is only an
 * address.
 */
namespace ObleNor.Extensions.VideoLibrary
{
    public enum VideoStatus
    {
        NotReady,
        Playing,
        Paused
    }

    public abstract class VideoSource
    {
    }

    public class UriVideoSource : VideoSource
    {
        public string Uri { get; set; }
    }
}
