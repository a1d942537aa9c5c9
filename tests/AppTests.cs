/*
 * One test for each job of the app, run through the phone stand-in against the web service
 * stand-in on a free loopback port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using DeviceStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelerikXamarinApp1.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Started at most once for the class, and StartPhone hands its URL to each App.
        /// </summary>
        private static readonly string ServerUrl = StartServer();

        [Fact]
        public void StartsOnDriverLogin()
        {
            string screen = null;
            // Keeps only the last string shown. The constructor waits until the app is idle, so
            // that string is the first page, ending in two newlines because Show adds one after
            // the screen's own.
            StartPhone(shown => screen = shown);
            Assert.Equal("== Driver Login ==\nUser Name:\ntxtUser: (Enter User Name)\n"
                + "Password:\ntxtPassword: (Enter Password)\n[Login]\n\n", screen);
        }

        [Fact]
        public void DriverLogsInAndSeesTheRunsheets()
        {
            string screen = LogIn(StartPhone(null));
            Assert.Equal("== Runsheet List ==\n"
                + "1. Melbourne Weekly Run | from Brisbane Depot to Melbourne Depot\n"
                + "2. Sydney Monday Run | from Brisbane Depot to Sydney Depot\n"
                + "3. Gold Coast AM Run | from Brisbane Depot to Gold Coast Depot\n", screen);
        }

        [Theory]
        [InlineData("driver1", "wrong")]
        [InlineData("", "truck01")]
        public void FailedLoginShowsUnauthorized(string user, string password)
        {
            Phone phone = StartPhone(null);
            // With an empty user the command is "type txtUser ", which trims to two words, so the
            // entry's text is set to the empty string.
            phone.Run("type txtUser " + user);
            phone.Run("type txtPassword " + password);
            string screen = phone.Run("tap Login");
            // The refusal is shown from the modal stack, each line prefixed "popup: ", above the
            // login page still underneath.
            Assert.StartsWith("popup: login failed:Unauthorized\n== Driver Login ==\n", screen);
        }

        [Fact]
        public void HoldingASheetShowsItsDepotsAndJobs()
        {
            Phone phone = StartPhone(null);
            LogIn(phone);
            // Row 2 is the second sheet of the list that LogIn's screen just rendered.
            Assert.Equal("== Sydney Monday Run ==\nfrom\nBrisbane Depot\nto\nSydney Depot\n"
                + "1. Pickup | 1 Long Rd Somewhere 4100\n"
                + "2. Delivery | 102 Bruce Highway 2390\n"
                + "3. Linehaul | Gold Coast Depot\n"
                + "4. Delivery | 200 Far Av North Brisbane 4202\n"
                + "5. Delivery | 200 Far Av North Brisbane 4202\n", phone.Run("hold 2"));
        }

        [Fact]
        public void HoldingAJobOpensItsPage()
        {
            Phone phone = StartPhone(null);
            LogIn(phone);
            phone.Run("hold 1");
            // hold 1 opens the first sheet, and row 3 then counts within the page that opens.
            Assert.Equal("== Linehaul 10 Pallets ==\n", phone.Run("hold 3"));
        }

        private static Phone StartPhone(Action<string> show)
        {
            Environment.SetEnvironmentVariable("TMS_API_URL", ServerUrl);
            return new Phone(show);
        }

        private static string LogIn(Phone phone)
        {
            phone.Run("type txtUser driver1");
            phone.Run("type txtPassword truck01");
            return phone.Run("tap Login");
        }

        internal static int FreePort()
        {
            // Port 0 makes the system pick a free loopback port, and the listener is stopped at
            // once so the caller can bind to it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Runs the web service stand-in's own entry point, and waits until it listens.
        private static string StartServer()
        {
            int port = FreePort();
            string[] args = { "--urls", "http://127.0.0.1:" + port, "--Logging:LogLevel:Default=Warning" };
            MethodInfo main = Assembly.Load("TmsServer").EntryPoint;
            new Thread(() => main.Invoke(null, new object[] { args })) { IsBackground = true }.Start();
            // Polls by opening a TCP connection until one succeeds or 30 seconds pass.
            SpinWait.SpinUntil(() =>
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Dispose();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }, TimeSpan.FromSeconds(30));
            return "http://127.0.0.1:" + port + "/";
        }
    }
}
