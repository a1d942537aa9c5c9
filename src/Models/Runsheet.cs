/*
 * Holds a run sheet's id, description, two depots and jobs, plus a "from ... to ..." label. The
 * given job list is stored as is.
 */
using System.Collections.Generic;

namespace TelerikXamarinApp1.Portable.Models
{
    public class Runsheet
    {
        private string id;
        private string fromAndTo;

        public Runsheet(string id, string description, string fromDepot, string toDepot,List<Job> jobs)
        {
            Id = id;
            Description = description;
            this.fromDepot = fromDepot;
            this.toDepot = toDepot;
            // Built once, so later depot changes don't update it; depots "A" and "B" give "from A
            // to B".
            fromToDepots = "from " + fromDepot + " to " + toDepot;
            JobList = jobs;
        }
        public string Id { 
            set { id = value; } 
        }
        public string Description { get; set; }
        public string fromDepot { get; set; }
        public string toDepot { get; set; }
        public string fromToDepots { get { return fromAndTo; } set { fromAndTo = value; } }
        public List<Job> JobList { get; set; }
    }
}
