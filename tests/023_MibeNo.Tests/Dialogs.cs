using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Answers the modal dialogs the admin program opens (as its user would) and records the message boxes' texts.
sealed class Dialogs : IDisposable
{
    readonly Timer timer = new Timer { Interval = 100 };
    readonly HashSet<Form> answered = new HashSet<Form>();
    public readonly List<string> Messages = new List<string>();
    public string PadFile, User, Password;

    public Dialogs()
    {
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && answered.Add(f)).ToList())
                Answer(form);
        };
        timer.Start();
    }

    void Answer(Form form)
    {
        switch (form.GetType().Name)
        {
            case "MessageBoxForm":
                Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                form.Close();
                break;
            case "DialogForm": // the file dialog: type the .pad's path, then Open
                form.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = PadFile;
                form.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                break;
            case "Login":
                form.Controls["txtUserName"].Text = User;
                form.Controls["txtPassword"].Text = Password;
                ((Button)form.Controls["btnOK"]).PerformClick();
                break;
            case "ConfirmIISResetDlg":
                ((Button)form.Controls["btnNo"]).PerformClick();
                break;
            case "RemoveDB":
                ((Button)form.Controls["btnOK"]).PerformClick();
                break;
            default:
                answered.Remove(form);
                break;
        }
    }

    // Clicks a button of the form as its Click does, also while its tab page is not the one shown.
    public static void Click(Form form, string button)
    {
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form.Controls.Find(button, true)[0], new object[] { EventArgs.Empty });
    }

    public void Dispose() => timer.Dispose();
}
