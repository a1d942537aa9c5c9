/*
 * Runs a LongTaskMethod's work on a pool thread and sends every status message through one
 * Progress reporter to the method's reportProgress handler. startTask reports a start message,
 * awaits runTask in the background, then reports the final outcome, whether finished, failed or
 * cancelled. While it runs, runTask may call report to send its own commands. PopupBox builds,
 * updates and closes a modal popup that holds a single label.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace TelerikXamarinApp1.Portable.Utils
{
    public class LongTask
    {
        private LongTaskMethod method;
        private IProgress<LongTaskProgress> reporter;
        private CancellationTokenSource cts;
        private string taskName;

        public LongTask(LongTaskMethod m)
        {
            method = m;

            // For a method of class LoginTask, for example, the tag is "[LoginTask]" and prefixes
            // each outcome message.
            taskName = "[" + method.GetType().Name + "]";

            // register reporter
            reporter = new Progress<LongTaskProgress>(method.reportProgress);

            // register cancellator
            cts = new CancellationTokenSource();
        }

        /// <summary>
        /// This is async void, so callers cannot await it and learn the outcome only from reports.
        /// </summary>
        public async void startTask()
        {
            try
            {
                reporter.Report(new LongTaskProgress("showMessage", taskName + " start ..."));
                LongTaskProgress result = await Task.Run(() => runVeryLongTask());
                reporter.Report(result);
            }
            catch (OperationCanceledException)
            {
                // Reached when runTask throws OperationCanceledException; any other exception
                // becomes a taskFailed report instead of escaping the async void method.
                reporter.Report(new LongTaskProgress("taskCancelled", taskName + " cancelled by user"));
            }
            catch (Exception e)
            {
                reporter.Report(new LongTaskProgress("taskFailed", taskName + " failed:" + Tools.getErrorInfo(e)));
            }
        }

        /// <summary>
        /// Can be called from the background thread; Progress runs the handler on the context
        /// captured when this LongTask was built.
        /// </summary>
        public void report(string cmd, Object value)
        {
            reporter.Report(new LongTaskProgress(cmd, value));
        }

        // execute in background thread
        private LongTaskProgress runVeryLongTask()
        {
            method.runTask(this);
            return new LongTaskProgress("taskFinished", taskName + " finished");
        }
    }

    public class LongTaskProgress
    {
        public string command;
        public Object value;

        public LongTaskProgress(string cmd, Object value)
        {
            command = cmd;
            this.value = value;
        }
    }

    public class PopupBox
    {
        public static RadPopup openPopup(string initMessage)
        {
            // create popup
            RadPopup pup = new RadPopup();
            pup.IsModal = true;
            pup.OutsideBackgroundColor = Color.FromHex("#6F000000");
            pup.Placement = PlacementMode.Center; // center of screen or center of specified popup parent view

            // content of popup window
            Label label = new Label();
            label.Margin = new Thickness(50);
            label.MaxLines = 100;
            label.Text = initMessage;

            RadBorder border = new RadBorder();
            border.CornerRadius = new Thickness(8);
            border.BackgroundColor = Color.Wheat;
            border.Content = label;
            pup.Content = border;

            pup.IsOpen = true;       // visible
            return pup;
        }

        public static void showMessage(RadPopup pup, string message)
        {
            // modify pop up view message content (for next new message)
            Label label = (Label)((RadBorder)pup.Content).Content;
            // Assumes the popup still has the border-and-label layout that openPopup built, or the
            // casts throw.
            label.Text = message;
        }

        public static void closePopup(RadPopup pup)
        {
            pup.IsOpen = false;
        }

    }

}
