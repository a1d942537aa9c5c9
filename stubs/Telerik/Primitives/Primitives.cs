/*
 * Stands in for Telerik UI for Xamarin's Primitives assembly (not served by any registry here):
 * RadPopup shows its Content over the current page as a modal page on the app's navigation, and
 * RadBorder is a ContentView with a corner radius.
 */
using System.Linq;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public enum PlacementMode
    {
        Center
    }

    public class RadPopup
    {
        private ContentPage page;

        public bool IsModal { get; set; }
        public Color OutsideBackgroundColor { get; set; }
        public PlacementMode Placement { get; set; }
        public View Content { get; set; }

        // Open while its page is on the app's modal stack; the phone's back button can take it away.
        public bool IsOpen
        {
            get { return page != null && Navigation.ModalStack.Contains(page); }
            set
            {
                if (value == IsOpen) return;
                if (value)
                {
                    page = new ContentPage { BackgroundColor = OutsideBackgroundColor, Content = Content };
                    Navigation.PushModalAsync(page);
                }
                else if (Navigation.ModalStack.Last() == page)
                {
                    Navigation.PopModalAsync();
                }
            }
        }

        private static INavigation Navigation
        {
            get { return Application.Current.MainPage.Navigation; }
        }
    }

    public class RadBorder : ContentView
    {
        public Thickness CornerRadius { get; set; }
    }
}
