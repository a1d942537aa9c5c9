/*
 * Shows one job and titles the page from that job.
 */
using System;
using Xamarin.Forms;

namespace TelerikXamarinApp1.Portable.Views
{
    public partial class JobPage : ContentPage
    {
        private Models.Job job;
        public JobPage(Models.Job job)
        {
            InitializeComponent();
            this.job = job;
            // Type "A" and description "B" give the title "A B"; a null job throws here.
            this.Title = job.Type + " " + job.Description;
        }
    }
}
