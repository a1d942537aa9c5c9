/*
 * Builds the app: calls the session's init before any page exists, then shows the login page as
 * the first screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelerikXamarinApp1.Portable
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            Utils.Session.init();
            // Wrapping the login page in a NavigationPage gives later pages a navigation stack and
            // a title bar.
            MainPage = new NavigationPage(new Views.LoginPage());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
