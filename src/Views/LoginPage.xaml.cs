/*
 * Opens a popup, saves the entered credentials in fields and starts a LongTask with the page
 * itself as the LongTaskMethod. runTask passes those saved values to Session.userLogin, and
 * reportProgress acts on named commands by updating the popup or closing it and opening the run
 * sheet list.
 */
using System;
using TelerikXamarinApp1.Portable.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelerikXamarinApp1.Portable.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage, LongTaskMethod
    {
        private Telerik.XamarinForms.Primitives.RadPopup loginPopup;
        private LongTask task;
        private String user;
        private String password;

        public LoginPage()
        {
            InitializeComponent();
        }

        public void OnLoginButtonClicked(object sender, EventArgs e)
        {
            // show login popup
            loginPopup = PopupBox.openPopup("start login to server ...");
            // save text fields values
            this.user = this.txtUser.Text;
            // runTask reads these fields rather than the entries, so they must be set before
            // startTask.
            this.password = this.txtPassword.Text;
            // start login task
            task = new LongTask(this);
            // Each click creates a new task and popup, replacing the references held in the
            // fields.
            task.startTask();
        }

        public void reportProgress(LongTaskProgress p)
        {
            // Commands match by exact string; unknown commands are ignored, and loginFailed leaves
            // the popup open to show its message.
            if ("taskFinished".Equals(p.command))
            {
                // do nothing
            }
            else if ("showMessage".Equals(p.command))
            {
                // update message label
                PopupBox.showMessage(loginPopup, p.value.ToString());
            }
            else if ("loginOk".Equals(p.command))
            {
                // close login popup
                PopupBox.closePopup(loginPopup);
                // go to next page
                this.Navigation.PushAsync(new RunsheetListPage());
            }
            else if ("loginFailed".Equals(p.command))
            {
                // update message label
                PopupBox.showMessage(loginPopup, p.value.ToString());
            }
        }

        public void runTask(LongTask task)
        {
            // Uses the credentials saved by the last click, not the current entry text.
            Session.userLogin(task, this.user, this.password);
        }
    }
}
