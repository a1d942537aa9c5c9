/*
 * Stands in for the phone: one main thread with its own SynchronizationContext runs the real App,
 * shows the current page (and an open popup above it) as text whenever it changes, and carries
 * out typed commands: type <x:Name> <text>, tap <button text>, hold <row>, back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Telerik.XamarinForms.DataControls;
using TelerikXamarinApp1.Portable;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceStandIn
{
    /// <summary>
    /// Keeps one counter of posted work items and started async operations. Run posts a command to
    /// the loop thread, then spins until that counter is back at zero, or throws after 60 seconds,
    /// so the screen it returns already shows whatever the command set off. Each render also
    /// rebuilds the numbered row list, so hold numbers refer to the rows of the last render.
    /// </summary>
    public class Phone : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly List<(RadListView list, object item)> rows = new List<(RadListView, object)>();
        private readonly Action<string> show;
        private readonly Thread thread;
        private int pending; // work posted to the main thread and async operations still running
        private string shown;
        private App app;

        public Phone(Action<string> show)
        {
            this.show = show;
            thread = new Thread(Loop) { IsBackground = true };
            thread.Start();
            Post(state =>
            {
                Device.PlatformServices = new PlatformServices(this);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                app = new App();
            }, null);
            WaitIdle();
        }

        public bool OnMainThread
        {
            get { return Thread.CurrentThread == thread; }
        }

        /// <summary>
        /// Carries out one command, waits until the app has finished what it started, and returns
        /// the screen.
        /// </summary>
        public string Run(string command)
        {
            Post(state => Show(Command(command)), null);
            WaitIdle();
            return shown;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // Unlike the base SynchronizationContext, which queues work to the thread pool, this
            // queues it for the single loop thread in posting order and counts it until the loop
            // has run it.
            Interlocked.Increment(ref pending);
            queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref pending);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref pending);
        }

        /// <summary>
        /// Returns this very instance, where the base class returns a new plain context, so copies
        /// still post to the loop thread.
        /// </summary>
        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        private void WaitIdle()
        {
            if (!SpinWait.SpinUntil(() => Volatile.Read(ref pending) == 0, TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("the app is still busy");
            }
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (Action work in queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                    Show(null);
                }
                catch (Exception e)
                {
                    Show("error: " + e.Message + "\n");
                }
                Interlocked.Decrement(ref pending);
            }
        }

        // Shows the screen when it changed, or always when there is a message to show above it.
        private void Show(string message)
        {
            string screen = Render();
            if (message == null && screen == shown) return;
            shown = screen;
            show?.Invoke(message + screen + "\n");
        }

        private string Render()
        {
            var text = new StringBuilder();
            rows.Clear();
            foreach (Page popup in app.MainPage.Navigation.ModalStack)
            {
                Walk(popup, text, "popup: ");
            }
            Page page = ((NavigationPage)app.MainPage).CurrentPage;
            text.Append("== ").Append(page.Title).Append(" ==\n");
            Walk(page, text, "");
            return text.ToString();
        }

        private void Walk(Element element, StringBuilder text, string prefix)
        {
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text)) text.Append(prefix).Append(label.Text).Append('\n');
                    break;
                case Entry entry:
                    string value = string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")"
                        : entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text;
                    text.Append(prefix).Append(entry.StyleId).Append(": ").Append(value).Append('\n');
                    break;
                case Button button:
                    text.Append(prefix).Append('[').Append(button.Text).Append("]\n");
                    break;
                case RadListView list:
                    foreach (object item in list.ItemsSource ?? new object[0])
                    {
                        var cell = (ViewCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        var cells = new StringBuilder();
                        Walk(cell.View, cells, "");
                        rows.Add((list, item));
                        text.Append(prefix).Append(rows.Count).Append(". ")
                            .Append(cells.ToString().TrimEnd('\n').Replace("\n", " | ")).Append('\n');
                    }
                    break;
                default:
                    foreach (Element child in ((IElementController)element).LogicalChildren)
                    {
                        Walk(child, text, prefix);
                    }
                    break;
            }
        }

        // Returns an error message, or "" when the command was carried out.
        private string Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3);
            INavigation navigation = app.MainPage.Navigation;
            Page page = navigation.ModalStack.LastOrDefault() ?? ((NavigationPage)app.MainPage).CurrentPage;
            switch (words[0])
            {
                case "type" when words.Length > 1:
                    var entry = page.FindByName<Entry>(words[1]);
                    if (entry == null) return "no entry named " + words[1] + "\n";
                    entry.Text = words.Length > 2 ? words[2] : "";
                    return "";
                case "tap" when words.Length > 1:
                    string name = line.Trim().Substring(3).Trim();
                    var button = ((IElementController)page).Descendants().OfType<Button>().FirstOrDefault(b => b.Text == name);
                    if (button == null) return "no button " + name + "\n";
                    ((IButtonController)button).SendClicked();
                    return "";
                case "hold" when words.Length == 2:
                    if (!int.TryParse(words[1], out int row) || row < 1 || row > rows.Count) return "no row " + words[1] + "\n";
                    rows[row - 1].list.OnItemHold(rows[row - 1].item);
                    return "";
                case "back" when words.Length == 1:
                    if (navigation.ModalStack.Count > 0) navigation.PopModalAsync();
                    else navigation.PopAsync();
                    return "";
                default:
                    return "unknown command: " + line + " (type <name> <text>, tap <button>, hold <row>, back, quit)\n";
            }
        }
    }
}
