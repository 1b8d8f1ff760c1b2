// Stand-in for Acr.UserDialogs: an alert or confirm goes to the host as the Pending dialog; the
// host shows it and answers it.
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class Dialog
    {
        readonly TaskCompletionSource<bool> answer = new TaskCompletionSource<bool>();

        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public Task<bool> Answered => answer.Task;

        public void Answer(bool ok)
        {
            if (UserDialogs.Pending == this)
            {
                UserDialogs.Pending = null;
            }
            answer.TrySetResult(ok);
        }
    }

    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>The dialog on screen, until it is answered.</summary>
        public static Dialog Pending { get; internal set; }

        /// <summary>
        /// Init ignores the activity here; Acr.UserDialogs uses it to show its dialogs.
        /// </summary>
        public static void Init(object activity) { }

        public Task AlertAsync(string message, string title = null, string okText = null)
            => Show(new Dialog { Message = message, Title = title, OkText = okText ?? "OK" });

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
            => Show(new Dialog { Message = message, Title = title, OkText = okText ?? "OK", CancelText = cancelText ?? "Abbrechen" });

        static Task<bool> Show(Dialog dialog)
        {
            Pending = dialog;
            return dialog.Answered;
        }
    }
}
