/*
 * Code-behind for the run sheet list; the XAML supplies the view model and binding, and holding an
 * item opens that sheet's detail page.
 */
using Telerik.XamarinForms.DataControls.ListView;
using TelerikXamarinApp1.Portable.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Telerik.XamarinForms.DataControls;

namespace TelerikXamarinApp1.Portable.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunsheetListPage : ContentPage
    {
        public RunsheetListPage()
        {
            InitializeComponent();
        }

        // run sheet detail page
        public void runsheetItem_Hold(object sender, ItemHoldEventArgs e)
        {
            // The cast requires every list item to be a Runsheet.
            Runsheet rs = (Runsheet) e.Item;
            Navigation.PushAsync(new RunsheetDetailsPage(rs));
        }
    }
}
