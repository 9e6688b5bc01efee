/*
 * Derives from ViewModel.ViewModelBase and adds only a public parameterless constructor.
 */
namespace EyeCareApp.Model
{
    class ModelBase : ViewModel.ViewModelBase
    {
        public ModelBase() { }
    }
}
