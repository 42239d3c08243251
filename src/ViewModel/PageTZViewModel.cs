/*
 * Declares a view model whose only member is an empty constructor.
 */
using WFanManager.Model;

namespace WFanManager.ViewModel
{
    public class PageTZViewModel
    {
        public PageTZViewModel()
        {

        }
    }
}
