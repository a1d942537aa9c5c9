/*
 * Holds one delivery job's id, type, description and address. Id only has a setter that stores
 * into a private field, while Type, Description and Address can be read back.
 */
using System;
namespace TelerikXamarinApp1.Portable.Models
{
    public class Job
    {
        private string id;
        private string address;

        public Job(string id, string type, string description, string address)
        {
            Id = id;
            Description = description;
            Type = type;
            Address = address;
        }
        public string Id { 
            set { id = value; } 
        }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Address { get { return address; } set { address = value; } }
    }
}
