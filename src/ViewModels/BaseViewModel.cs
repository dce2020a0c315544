using System.ComponentModel;

namespace BA.ViewModels
{
    /// <summary>
    /// Base of every page and modal view model; tells the bound view which property changed.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
