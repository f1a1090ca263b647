// Stand-in for Xam.Plugin.TabView.TabViewControl (Xam.Plugin.TabView package, which no feed serves):
// a header row with one tappable Label per TabItem and an underline under the selected one, above a
// ContentView that shows the selected tab's Content. Every tab's Content gets this control's
// BindingContext, shown or not.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    public class TabViewControl : ContentView
    {
        public static readonly BindableProperty SelectedTabIndexProperty = BindableProperty.Create(
            nameof(SelectedTabIndex), typeof(int), typeof(TabViewControl), 0, BindingMode.TwoWay,
            coerceValue: CoerceSelectedTabIndex, propertyChanged: OnSelectedTabIndexChanged);

        readonly Grid header = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
        /// <summary>
        /// Tabs change here only by a header tap or by setting SelectedTabIndex; the real
        /// TabViewControl shows the tab bodies in a carousel that can also be swiped.
        /// </summary>
        readonly ContentView body = new ContentView { VerticalOptions = LayoutOptions.FillAndExpand };
        string headerTabTextFontFamily;
        Color headerBackgroundColor = Color.Default;
        Color headerTabTextColor = Color.Default;
        Color headerSelectionUnderlineColor = Color.Default;
        double headerSelectionUnderlineThickness = 2;

        public TabViewControl()
        {
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ItemSource.CollectionChanged += OnItemSourceChanged;
            Content = new StackLayout { Spacing = 0, Children = { header, body } };
            Rebuild();
        }

        public event PositionChangingEventHandler PositionChanging;

        public ObservableCollection<TabItem> ItemSource { get; } = new ObservableCollection<TabItem>();

        public int SelectedTabIndex
        {
            get { return (int)GetValue(SelectedTabIndexProperty); }
            set { SetValue(SelectedTabIndexProperty, value); }
        }

        /// <summary>
        /// These header settings are plain properties in this stub, each rebuilding the header when
        /// set. In the real TabViewControl they are bindable properties, so here they accept fixed
        /// values but not bindings.
        /// </summary>
        public string HeaderTabTextFontFamily
        {
            get { return headerTabTextFontFamily; }
            set { headerTabTextFontFamily = value; Rebuild(); }
        }

        public Color HeaderBackgroundColor
        {
            get { return headerBackgroundColor; }
            set { headerBackgroundColor = value; Rebuild(); }
        }

        public Color HeaderTabTextColor
        {
            get { return headerTabTextColor; }
            set { headerTabTextColor = value; Rebuild(); }
        }

        public Color HeaderSelectionUnderlineColor
        {
            get { return headerSelectionUnderlineColor; }
            set { headerSelectionUnderlineColor = value; Rebuild(); }
        }

        public double HeaderSelectionUnderlineThickness
        {
            get { return headerSelectionUnderlineThickness; }
            set { headerSelectionUnderlineThickness = value; Rebuild(); }
        }

        // Runs before every change of SelectedTabIndex, from a header tap or from code or a binding:
        // PositionChanging handlers see the old and new position and may cancel.
        static object CoerceSelectedTabIndex(BindableObject bindable, object value)
        {
            var control = (TabViewControl)bindable;
            var oldPosition = control.SelectedTabIndex;
            var newPosition = (int)value;
            if (newPosition == oldPosition)
            {
                return value;
            }
            var args = new PositionChangingEventArgs { OldPosition = oldPosition, NewPosition = newPosition };
            control.PositionChanging?.Invoke(control, args);
            return args.Canceled ? oldPosition : newPosition;
        }

        static void OnSelectedTabIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TabViewControl)bindable).Rebuild();
        }

        void OnItemSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (TabItem item in e.OldItems)
                {
                    item.PropertyChanged -= OnTabItemChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (TabItem item in e.NewItems)
                {
                    item.PropertyChanged += OnTabItemChanged;
                }
            }
            Rebuild();
        }

        void OnTabItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Rebuild();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ShareBindingContext();
        }

        void Rebuild()
        {
            header.Children.Clear();
            header.ColumnDefinitions.Clear();
            header.BackgroundColor = HeaderBackgroundColor;
            for (var i = 0; i < ItemSource.Count; i++)
            {
                var index = i;
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var label = new Label
                {
                    Text = ItemSource[i].HeaderText,
                    FontFamily = HeaderTabTextFontFamily,
                    TextColor = HeaderTabTextColor,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 10)
                };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => SelectedTabIndex = index;
                label.GestureRecognizers.Add(tap);
                header.Children.Add(label, i, 0);
                var underline = new BoxView
                {
                    Color = HeaderSelectionUnderlineColor,
                    HeightRequest = HeaderSelectionUnderlineThickness,
                    IsVisible = i == SelectedTabIndex
                };
                header.Children.Add(underline, i, 1);
            }

            var selected = SelectedTabIndex >= 0 && SelectedTabIndex < ItemSource.Count ? ItemSource[SelectedTabIndex].Content : null;
            if (body.Content != selected)
            {
                body.Content = selected;
            }
            ShareBindingContext();
        }

        // The shown Content inherits through body; the others get it here, so their bindings work too.
        void ShareBindingContext()
        {
            foreach (var item in ItemSource)
            {
                if (item.Content != null && item.Content != body.Content)
                {
                    SetInheritedBindingContext(item.Content, BindingContext);
                }
            }
        }
    }
}
