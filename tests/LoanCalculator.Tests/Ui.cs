using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LoanCalculator.Tests
{
    /// <summary>
    /// Drives real forms under Xvfb: a modal dialog or message box is answered by a timer started
    /// just before the call that opens it.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static void Click(object owner, string field)
        {
            var item = Get<object>(owner, field);
            if (item is ToolStripItem tsi) tsi.PerformClick(); else ((Button)item).PerformClick();
        }

        /// <summary>Answers the next shown form of type T (or whose type is named T's name).</summary>
        public static void Answer<T>(Action<T> act, string typeName = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible &&
                    (typeName == null ? f is T : f.GetType().Name == typeName));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                act((T)form);
            };
            timer.Start();
        }

        /// <summary>Closes the next message box and hands back its text.</summary>
        public static Func<string> Message()
        {
            string text = null;
            Answer<Form>(f => { text = Get<string>(f, "msgbox_text"); f.Close(); }, "MessageBoxForm");
            return () => text;
        }

        /// <summary>Answers the next open or save dialog with the given file.</summary>
        public static void File(string path)
        {
            Answer<Form>(f =>
            {
                var dialog = Get<FileDialog>(f, "owner");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
            }, "DialogForm");
        }
    }
}
