/*
 * Holds the app's static session state: an HttpClient for the transport management web service,
 * plus the organisation, driver and token returned by login. init must run first because it
 * prepares Database and the client. userLogin posts the credentials through makeApiRequest, keeps
 * the reply's ids and token, fills currentRunsheetList with built-in sample sheets, and reports
 * each stage as a LongTask command.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using TelerikXamarinApp1.Portable.Models;

namespace TelerikXamarinApp1.Portable.Utils
{
    public class Session
    {
        private static HttpClient httpClient;
        private static string organizationId;
        private static string driverId;
        private static string tmsApiToken;
        public static List<Runsheet> currentRunsheetList;

        public static void init()
        {
            Database.init(); // init emdedded resource (database etc)

            httpClient = new HttpClient();

            httpClient.BaseAddress = new Uri(Environment.GetEnvironmentVariable("TMS_API_URL") ?? "https://demo.zalrafen.example/");
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        }

        // try login with a name and password
        // if OK, set various info for later use
        public static void userLogin(LongTask task, string user, string password)
        {
            task.report("showMessage", "start login ...");

            JObject req = new JObject();
            req.Add("loginId", user);
            req.Add("password", password);

            Object reply = Session.makeApiRequest("auth/token", req);

            // check login result
            if (reply is String == true)
            {
                task.report("loginFailed", "login failed:" + (String)reply);
                return; // login failed
            }
            else // parse reply
            {
                // Cleared first so that an empty organisationIds list leaves no organisation from
                // an earlier login; only the first id is kept.
                organizationId = null;
                JObject data = (JObject)reply;
                JArray organisationIds = (JArray)data["organisationIds"];

                if (organisationIds.Count > 0)
                {
                    organizationId = (string)organisationIds[0];
                }
                driverId = (string)data["userGuid"];
                tmsApiToken = (string)data["accessToken"];

                task.report("showMessage", "start read runsheet list ...");

                // The run sheet list is not read from the server; sample data is used instead.
                currentRunsheetList = createTestRunsheets();

                task.report("loginOk", "login OK");
            }
        }

        // make a request to web api server
        // if data=null -> GET call
        // else -> POST call
        public static Object makeApiRequest(string apiUrl, JObject data)
        {
            // create web api request url
            String fullUrl = "/ntms-v1/webapi/" + apiUrl;

            HttpRequestMessage req;
            if (data == null)
            {
                req = new HttpRequestMessage(HttpMethod.Get, fullUrl);
            }
            else
            {
                req = new HttpRequestMessage(HttpMethod.Post, fullUrl);
                req.Content = new StringContent(data.ToString(), System.Text.Encoding.UTF8, "application/json");
            }

            // check login token exist
            if (Tools.isEmpty(tmsApiToken) == false)
            {
                req.Headers.Add("Authorization", "Token " + tmsApiToken);
            }

            // make request and wait for the reply
            var result = httpClient.SendAsync(req).Result;

            // check server reply code
            if (result.IsSuccessStatusCode == false)
            {
                // Failure is signalled by returning the reason text rather than by throwing.
                // Success returns the parsed JObject, and a body that is not a JSON object makes
                // JObject.Parse throw. Both .Result calls block the calling thread.
                return result.ReasonPhrase;
            }

            // convert reply to jSon object notion
            return JObject.Parse(result.Content.ReadAsStringAsync().Result);
        }

        private static List<Runsheet> createTestRunsheets()
        {
            List<Job> jobs = createTestJobs();

            // All three sheets share the same jobs list instance, so a change to one sheet's jobs
            // shows up in every sheet.
            return new List<Runsheet> {
                new Runsheet("1", "Melbourne Weekly Run", "Brisbane Depot", "Melbourne Depot", jobs),
                new Runsheet("2", "Sydney Monday Run", "Brisbane Depot", "Sydney Depot", jobs),
                new Runsheet("3", "Gold Coast AM Run", "Brisbane Depot", "Gold Coast Depot", jobs)
            };
        }

        private static List<Job> createTestJobs()
        {
            return new List<Job> {
                new Job("1", "Pickup", "3 boxes", "1 Long Rd Somewhere 4100"),
                new Job("2", "Delivery", "2 Carton", "102 Bruce Highway 2390"),
                new Job("3", "Linehaul", "10 Pallets", "Gold Coast Depot"),
                new Job("4", "Delivery", "1 TV Sets 1 Bag", "200 Far Av North Brisbane 4202"),
                new Job("5", "Delivery", "ebay order 12345678", "200 Far Av North Brisbane 4202")
            };
        }
    }
}
