// Stand-in for DLToolkit.Forms.Controls.FlowListView (DLToolkit.Forms.Controls.FlowListView package,
// which no feed serves): a ListView that lays FlowItemsSource out in rows of FlowColumnCount cells,
// each cell made from FlowColumnTemplate with its item as BindingContext; tapping a cell sets
// FlowLastTappedItem and runs FlowItemTappedCommand with the item.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(
            nameof(FlowItemsSource), typeof(IList), typeof(FlowListView), null, propertyChanged: OnFlowItemsSourceChanged);

        public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create(
            nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(
            nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty FlowColumnExpandProperty = BindableProperty.Create(
            nameof(FlowColumnExpand), typeof(FlowColumnExpand), typeof(FlowListView), FlowColumnExpand.None, propertyChanged: OnLayoutChanged);

        public static readonly BindableProperty FlowItemTappedCommandProperty = BindableProperty.Create(
            nameof(FlowItemTappedCommand), typeof(ICommand), typeof(FlowListView), null);

        public static readonly BindableProperty FlowLastTappedItemProperty = BindableProperty.Create(
            nameof(FlowLastTappedItem), typeof(object), typeof(FlowListView), null, BindingMode.OneWayToSource);

        /// <summary>
        /// Only stored in this stub; the real FlowListView, when this is above zero, works out the
        /// column count from the list's width instead of using FlowColumnCount.
        /// </summary>
        public static readonly BindableProperty FlowColumnMinWidthProperty = BindableProperty.Create(
            nameof(FlowColumnMinWidth), typeof(double), typeof(FlowListView), 0d);

        public static readonly BindableProperty FlowIsLoadingInfiniteProperty = BindableProperty.Create(
            nameof(FlowIsLoadingInfinite), typeof(bool), typeof(FlowListView), false);

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new RowCell(this));
            Rebuild();
        }

        /// <summary>Kept for the callers of the real package; nothing needs setting up here.</summary>
        public static void Init()
        {
        }

        public IList FlowItemsSource
        {
            get { return (IList)GetValue(FlowItemsSourceProperty); }
            set { SetValue(FlowItemsSourceProperty, value); }
        }

        public DataTemplate FlowColumnTemplate
        {
            get { return (DataTemplate)GetValue(FlowColumnTemplateProperty); }
            set { SetValue(FlowColumnTemplateProperty, value); }
        }

        public int FlowColumnCount
        {
            get { return (int)GetValue(FlowColumnCountProperty); }
            set { SetValue(FlowColumnCountProperty, value); }
        }

        public FlowColumnExpand FlowColumnExpand
        {
            get { return (FlowColumnExpand)GetValue(FlowColumnExpandProperty); }
            set { SetValue(FlowColumnExpandProperty, value); }
        }

        public ICommand FlowItemTappedCommand
        {
            get { return (ICommand)GetValue(FlowItemTappedCommandProperty); }
            set { SetValue(FlowItemTappedCommandProperty, value); }
        }

        public object FlowLastTappedItem
        {
            get { return GetValue(FlowLastTappedItemProperty); }
            set { SetValue(FlowLastTappedItemProperty, value); }
        }

        public double FlowColumnMinWidth
        {
            get { return (double)GetValue(FlowColumnMinWidthProperty); }
            set { SetValue(FlowColumnMinWidthProperty, value); }
        }

        public bool FlowIsLoadingInfinite
        {
            get { return (bool)GetValue(FlowIsLoadingInfiniteProperty); }
            set { SetValue(FlowIsLoadingInfiniteProperty, value); }
        }

        int Columns => FlowColumnCount < 1 ? 1 : FlowColumnCount;

        static void OnFlowItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (FlowListView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= view.OnFlowItemsCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += view.OnFlowItemsCollectionChanged;
            }
            view.Rebuild();
        }

        static void OnLayoutChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FlowListView)bindable).Rebuild();
        }

        void OnFlowItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        // The base ListView shows one entry per row; each row is the list of its items.
        void Rebuild()
        {
            var rows = new List<List<object>>();
            var items = FlowItemsSource;
            if (items != null)
            {
                List<object> row = null;
                foreach (var item in items)
                {
                    if (row == null || row.Count == Columns)
                    {
                        row = new List<object>();
                        rows.Add(row);
                    }
                    row.Add(item);
                }
            }
            ItemsSource = rows;
        }

        void OnCellTapped(object item)
        {
            FlowLastTappedItem = item;
            var command = FlowItemTappedCommand;
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }

        View CreateCellView(object item)
        {
            var content = FlowColumnTemplate?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new ContentView();
            view.BindingContext = item;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => OnCellTapped(item);
            view.GestureRecognizers.Add(tap);
            return view;
        }

        sealed class RowCell : ViewCell
        {
            readonly FlowListView owner;

            public RowCell(FlowListView owner)
            {
                this.owner = owner;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                var columns = owner.Columns;
                for (var i = 0; i < columns; i++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                }
                if (BindingContext is List<object> row)
                {
                    // A last row that is not full: First widens its first cell, Last its last one.
                    var spare = columns - row.Count;
                    var column = 0;
                    for (var i = 0; i < row.Count; i++)
                    {
                        var span = 1;
                        if (spare > 0 && ((owner.FlowColumnExpand == FlowColumnExpand.First && i == 0)
                            || (owner.FlowColumnExpand == FlowColumnExpand.Last && i == row.Count - 1)))
                        {
                            span += spare;
                        }
                        var view = owner.CreateCellView(row[i]);
                        grid.Children.Add(view, column, column + span, 0, 1);
                        column += span;
                    }
                }
                View = grid;
            }
        }
    }
}
