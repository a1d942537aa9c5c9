/*
 * Holds one delivery job's id, type, description and address. Id and Address only have setters
 * that store into private fields, while Type and Description can be read back.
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
        public string Address { set { address = value; } }
    }
}
