/*
 * Wraps the run sheet list read from Session.currentRunsheetList at construction; replacing that
 * member later doesn't update it.
 */
using System.Collections.Generic;
using TelerikXamarinApp1.Portable.Utils;

namespace TelerikXamarinApp1.Portable.Models
{
    public class RunsheetListViewModel
    {
        private List<Runsheet> runsheets;

        public RunsheetListViewModel()
        {
            Source = Session.currentRunsheetList;
        }

        public List<Runsheet> Source
        {
            get { return runsheets; }
            set { runsheets = value; }
        }
    }
}
