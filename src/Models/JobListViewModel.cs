/*
 * Wraps one run sheet's job list, keeping the same list reference; a null sheet throws during
 * construction.
 */
using System.Collections.Generic;
namespace TelerikXamarinApp1.Portable.Models
{
    public class JobListViewModel
    {
        private List<Job> jobs;

        public JobListViewModel(Runsheet sheet)
        {
            Source = sheet.JobList;
        }

        public List<Job> Source
        {
            get { return jobs; }
            set { jobs = value; }
        }
    }
}
