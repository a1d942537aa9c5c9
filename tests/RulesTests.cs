/*
 * The rules the jobs rest on: Tools' helpers and Session.makeApiRequest against a loopback
 * listener that records what it is sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TelerikXamarinApp1.Portable.Utils;
using Xunit;

namespace TelerikXamarinApp1.Tests
{
    /// <summary>
    /// Implements LongTaskMethod with empty methods and passes itself to the LongTask the login
    /// needs. Tools' helpers are checked directly, and Session's requests are recorded by an HTTP
    /// listener.
    /// </summary>
    public class RulesTests : LongTaskMethod
    {
        [Fact]
        public void IsEmptyTakesNullAndBlankAsEmpty()
        {
            // Whitespace alone counts as empty, but text with spaces around it does not.
            Assert.True(Tools.isEmpty(null));
            Assert.True(Tools.isEmpty(" \t "));
            Assert.False(Tools.isEmpty(" a "));
        }

        [Fact]
        public void GetErrorInfoDescribesNullExceptionsAndOtherObjects()
        {
            Assert.Equal("null", Tools.getErrorInfo(null));
            // Only the prefix is compared, so whatever follows the second bracket is not asserted.
            Assert.StartsWith("Exception[System.InvalidOperationException]boom[", Tools.getErrorInfo(new InvalidOperationException("boom")));
            Assert.Equal("42", Tools.getErrorInfo(42));
        }

        [Fact]
        public async Task MakeApiRequestPostsJsonGetsWithTheTokenAndReturnsTheReasonOnFailure()
        {
            string url = "http://127.0.0.1:" + AppTests.FreePort() + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var requests = new List<HttpListenerRequest>();
            var bodies = new List<string>();
            // Answers exactly two requests in order: the login with 200 and a token, then the next
            // one with 404 and no body. Each body is read before its response closes.
            Task server = Task.Run(() =>
            {
                foreach (var (status, reply) in new[] { (200, "{\"organisationIds\":[\"o1\"],\"userGuid\":\"g1\",\"accessToken\":\"t1\"}"), (404, "") })
                {
                    HttpListenerContext context = listener.GetContext();
                    requests.Add(context.Request);
                    bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
                    context.Response.Close();
                }
            });
            Environment.SetEnvironmentVariable("TMS_API_URL", url);
            Session.init();

            Session.userLogin(new LongTask(this), "driver", "secret");
            // A null body makes a GET. The 404 comes back as its reason phrase, "Not Found",
            // rather than as an exception.
            object reply = Session.makeApiRequest("runsheets", null);
            // Awaited before asserting so that both requests and bodies are recorded. The token t1
            // from the first reply must come back as "Token t1" on the second request.
            await server;
            listener.Stop();

            Assert.Equal("POST /ntms-v1/webapi/auth/token", requests[0].HttpMethod + " " + requests[0].Url.AbsolutePath);
            Assert.StartsWith("application/json", requests[0].ContentType);
            Assert.Equal(JObject.Parse("{\"loginId\":\"driver\",\"password\":\"secret\"}"), JObject.Parse(bodies[0]), JToken.EqualityComparer);
            Assert.Equal("GET /ntms-v1/webapi/runsheets", requests[1].HttpMethod + " " + requests[1].Url.AbsolutePath);
            Assert.Equal("Token t1", requests[1].Headers["Authorization"]);
            Assert.Equal("Not Found", reply);
        }

        void LongTaskMethod.reportProgress(LongTaskProgress p)
        {
        }

        void LongTaskMethod.runTask(LongTask task)
        {
        }
    }
}
