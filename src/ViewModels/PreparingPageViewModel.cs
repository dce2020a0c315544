/*
 * Adds no state or behaviour beyond what BaseViewModel provides.
 */
namespace BA.ViewModels
{
    public class PreparingPageViewModel : BaseViewModel
    {
        public PreparingPageViewModel()
        {

        }
    }
}
