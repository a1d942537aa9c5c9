/*
 * Computes where the app's local database file lives and keeps that path in a static field; init
 * must run before anything reads dbPath.
 */
using System;
using System.IO;
using SQLite;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Telerik.XamarinForms.Primitives;
using System.Net.Http;
using System.Net.Http.Headers;
using TelerikXamarinApp1.Portable.Models;

namespace TelerikXamarinApp1.Portable.Utils
{
    // single instance database
    public class Database
    {
        private static string dbPath;
        /// <summary>
        /// The path is the per-app local data folder joined with "database.db3".
        /// </summary>
        public static void init()
        {
            // Get an absolute path to the database file
            dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "database.db3");
        }
    }

}
