// Stand-in for Xam.Plugin.TabView.TabItem (Xam.Plugin.TabView package, which no feed serves):
// one tab of a TabViewControl, its header text and the view it shows.
using System.ComponentModel;
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    public class TabItem : INotifyPropertyChanged
    {
        string headerText;
        View content;

        public event PropertyChangedEventHandler PropertyChanged;

        public string HeaderText
        {
            get { return headerText; }
            set
            {
                headerText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HeaderText)));
            }
        }

        public View Content
        {
            get { return content; }
            set
            {
                content = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Content)));
            }
        }
    }
}
