/*
 * Fills the page's depot labels from the given run sheet and binds the job list to a view model
 * built from it; holding a listed job opens that job's page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelerikXamarinApp1.Portable.Models;

namespace TelerikXamarinApp1.Portable.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunsheetDetailsPage : ContentPage
    {
        Runsheet runsheet;

        public RunsheetDetailsPage(Runsheet sheet)
        {
            InitializeComponent();

            runsheet = sheet;
            Title = runsheet.Description;
            labFromDepot.Text = runsheet.fromDepot;
            labToDepot.Text = runsheet.toDepot;
            // The XAML list binds its ItemsSource to Source on this view model.
            BindingContext = new JobListViewModel(runsheet);
        }

        public void job_Hold(object sender, Telerik.XamarinForms.DataControls.ListView.ItemHoldEventArgs e)
        {
            // A cast, so an item that is not a Job throws InvalidCastException.
            Job job = (Job)e.Item;
            Navigation.PushAsync(new JobPage(job));
        }
    }
}
