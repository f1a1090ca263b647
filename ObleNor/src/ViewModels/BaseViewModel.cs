/*
 * Base for view models, raising PropertyChanged for IsBusy through a shared helper that any
 * subclass setter can call.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ObleNor.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Raised on every set, even when the value does not change.
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name, so a property setter can call this
        /// without an argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called by the page each time it appears.
        /// </summary>
        public virtual void OnLoading()
        {
        }
    }
}
