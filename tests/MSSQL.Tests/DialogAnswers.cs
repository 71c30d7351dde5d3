using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BelroRen.Tests
{
    /// <summary>
    /// Answers the modal dialogs a program's handler opens, as a user would, from a timer on the
    /// test's own thread (it ticks inside the dialogs' message loops): message boxes get Yes or OK
    /// and their text is kept, a file dialog gets FileName typed in and is accepted (the folder it
    /// opened in is kept), and a finished status box gets Ok. Meanwhile the thread has the Windows
    /// Forms synchronization context, as a program's UI thread has, so a BackgroundWorker reports
    /// back to it.
    /// </summary>
    internal sealed class DialogAnswers : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> FileDialogFolders = new List<string>();
        public string StatusText;
        private readonly string fileName;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public DialogAnswers(string fileName = null)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            this.fileName = fileName;
            timer.Interval = 200;
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                List<Control> controls = All(form).ToList();
                switch (form.GetType().Name)
                {
                    case "MessageBoxForm":
                        Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        Click(controls, "Yes", "OK");
                        break;
                    case "DialogForm":
                        FileDialogFolders.Add(controls.First(c => c.GetType().Name == "DirComboBox").Text);
                        controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        Click(controls, "Save", "Open");
                        break;
                    case "FormStatusBox":
                        Button ok = (Button)controls.First(c => c.Name == "btnOk");
                        if (ok.Enabled)
                        {
                            StatusText = controls.First(c => c.Name == "txtStatus").Text;
                            ok.PerformClick();
                        }
                        break;
                }
            }
        }

        private static void Click(List<Control> controls, params string[] texts)
        {
            foreach (string text in texts)
            {
                Button button = controls.OfType<Button>().FirstOrDefault(b => b.Text == text);
                if (button != null)
                {
                    button.PerformClick();
                    return;
                }
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }
}
