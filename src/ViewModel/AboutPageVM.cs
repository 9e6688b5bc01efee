/*
 * Exposes one command that opens a feedback web page in the system's default browser.
 */
using EyeCareApp.Helper;

namespace EyeCareApp.ViewModel
{
    public class AboutPageVM : ViewModelBase
    {
        public RelayCommand feedbackBtnCommand { get; set; }
        public AboutPageVM()
        {
            feedbackBtnCommand = new RelayCommand(param => this.feedBack());
        }
        void feedBack()
        {
            System.Diagnostics.Process.Start("http://forum.example/topic/6/eyecareapp-win10%E4%B8%8A%E7%9A%84%E6%8A%A4%E7%9C%BC%E8%BD%AF%E4%BB%B6-%E7%8E%B0%E5%B7%B2%E5%8F%91%E5%B8%83");
        }
    }
}
