/*
 * An empty view model whose private constructor keeps other code from creating one.
 */
namespace EyeCareApp.ViewModel
{
    internal class MainWindowVM : ViewModelBase
    {
        private MainWindowVM()
        {
        }
    }
}
