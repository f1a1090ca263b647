// Stand-in for FFImageLoading.Forms.CachedImage (Xamarin.FFImageLoading.Forms package, which no feed
// serves): a ContentView holding a plain Xamarin.Forms.Image that shows Source, or LoadingPlaceholder
// while Source is not there yet. No caching: CacheDuration is only kept.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// This stub derives from ContentView so that it can hold an Image as Content; the real
    /// CachedImage derives from View and draws the image itself.
    /// </summary>
    public class CachedImage : ContentView
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            nameof(Source), typeof(ImageSource), typeof(CachedImage), null, propertyChanged: OnImageChanged);

        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(
            nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null, propertyChanged: OnImageChanged);

        public static readonly BindableProperty AspectProperty = BindableProperty.Create(
            nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit, propertyChanged: OnImageChanged);

        public static readonly BindableProperty CacheDurationProperty = BindableProperty.Create(
            nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage), null);

        readonly Image image = new Image();

        public CachedImage()
        {
            Content = image;
            Update();
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource LoadingPlaceholder
        {
            get { return (ImageSource)GetValue(LoadingPlaceholderProperty); }
            set { SetValue(LoadingPlaceholderProperty, value); }
        }

        public Aspect Aspect
        {
            get { return (Aspect)GetValue(AspectProperty); }
            set { SetValue(AspectProperty, value); }
        }

        public TimeSpan? CacheDuration
        {
            get { return (TimeSpan?)GetValue(CacheDurationProperty); }
            set { SetValue(CacheDurationProperty, value); }
        }

        static void OnImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CachedImage)bindable).Update();
        }

        void Update()
        {
            image.Aspect = Aspect;
            image.Source = Source ?? LoadingPlaceholder;
        }
    }
}
