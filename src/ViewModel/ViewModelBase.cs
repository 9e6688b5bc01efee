/*
 * Base for the view models. It raises PropertyChanged so that WPF bindings pick up new values.
 */
using System.ComponentModel;

namespace EyeCareApp.ViewModel
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            // Skipped when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
