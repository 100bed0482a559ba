// Test harness: drives the program's windows as a person would. Modal dialogs and message boxes that
// the program opens are answered by a WinForms timer that runs while the program's own modal loops run.
//
// Usage:
//   using (var ui = new Ui()) {
//       ui.On<frmUserDelete>(f => Ui.Click(f, "btnOK"));        // answer the next frmUserDelete
//       ui.Answer = DialogResult.Yes;                            // how message boxes are answered
//       Ui.Click(main, "miDeleteUser");                          // runs the handler; returns when done
//       Assert.Contains(ErrorResource.Message_X, ui.Messages);   // texts of the message boxes shown
//   }
// Forms nobody handles that stay open longer than UnexpectedAfterMs are closed and listed in Unexpected,
// so a test fails instead of hanging; so is a handled modal form still open after StuckAfterMs. An exception raised on the UI thread (e.g. a failed assertion inside
// an On<> handler) is kept in Errors and rethrown by Dispose, so it fails the test.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace VPNManagementTool.Tests.Harness
{
    public sealed class Ui : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly List<KeyValuePair<Type, Action<Form>>> handlers = new List<KeyValuePair<Type, Action<Form>>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Dictionary<Form, Stopwatch> waiting = new Dictionary<Form, Stopwatch>();
        private readonly Dictionary<Form, Stopwatch> handled = new Dictionary<Form, Stopwatch>();

        /// <summary>Texts of the message boxes shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>Forms that nobody handled and were closed.</summary>
        public readonly List<string> Unexpected = new List<string>();
        /// <summary>Exceptions that reached the UI thread's handler.</summary>
        public readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The answer given to each message box (by its text).</summary>
        public Func<string, DialogResult> Answer = text => DialogResult.OK;
        public int UnexpectedAfterMs = 15000;
        /// <summary>A handled modal form still open this long is closed and listed in Unexpected as stuck.</summary>
        public int StuckAfterMs = 60000;

        public Ui()
        {
            Application.ThreadException += OnThreadException;
            foreach (Form form in Application.OpenForms) { seen.Add(form); }
            timer.Interval = 30;
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>Handles the next form of type T that opens (once).</summary>
        public void On<T>(Action<T> handle) where T : Form
        {
            handlers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => handle((T)f)));
        }

        /// <summary>Handles the next form of a type that can't be named (e.g. a file dialog's form) (once).</summary>
        public void On(Type type, Action<Form> handle)
        {
            handlers.Add(new KeyValuePair<Type, Action<Form>>(type, handle));
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Errors.Add(e.Exception);
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (KeyValuePair<Form, Stopwatch> entry in handled.ToList())
            {
                Form form = entry.Key;
                if (form.IsDisposed || !form.Visible) { handled.Remove(form); continue; }
                if (form.Modal && entry.Value.ElapsedMilliseconds > StuckAfterMs)
                {
                    handled.Remove(form);
                    Unexpected.Add("stuck: " + form.GetType().Name);
                    form.BeginInvoke((MethodInvoker)(() => form.DialogResult = DialogResult.Cancel));
                }
            }
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (seen.Contains(form) || !form.Visible || !form.IsHandleCreated) { continue; }
                if (form.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    seen.Add(form);
                    string text = (string)form.GetType().GetField("msgbox_text", Any).GetValue(form);
                    Messages.Add(text);
                    DialogResult answer = Answer(text);
                    form.BeginInvoke((MethodInvoker)(() => form.DialogResult = answer));
                    continue;
                }
                int index = handlers.FindIndex(h => h.Key.IsInstanceOfType(form));
                if (index >= 0)
                {
                    Action<Form> handle = handlers[index].Value;
                    handlers.RemoveAt(index);
                    seen.Add(form);
                    handled[form] = Stopwatch.StartNew();
                    form.BeginInvoke((MethodInvoker)(() => handle(form)));
                    continue;
                }
                if (form is MimeTra.MethodAgencyForm || !form.Modal) { continue; }
                Stopwatch watch;
                if (!waiting.TryGetValue(form, out watch)) { waiting[form] = watch = Stopwatch.StartNew(); }
                if (watch.ElapsedMilliseconds > UnexpectedAfterMs)
                {
                    seen.Add(form);
                    Unexpected.Add(form.GetType().Name);
                    form.BeginInvoke((MethodInvoker)(() => form.DialogResult = DialogResult.Cancel));
                }
            }
        }

        /// <summary>Runs the message loop until cond holds; false on time-out.</summary>
        public static bool PumpUntil(Func<bool> cond, int timeoutMs = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!cond())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) { return false; }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Lets queued messages run for a moment.</summary>
        public static void Pump(int ms = 200)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>A private field of a form or control (a control, a component, a value).</summary>
        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (field != null) { return (T)field.GetValue(owner); }
                PropertyInfo property = type.GetProperty(name, Any | BindingFlags.DeclaredOnly);
                if (property != null) { return (T)property.GetValue(owner, null); }
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        /// <summary>Calls a private method (e.g. an event handler) of a form.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(Any | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try { return method.Invoke(owner, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        /// <summary>Clicks a button or menu item of a form as a person would (nothing when disabled).</summary>
        public static void Click(object owner, string name)
        {
            object item = Get<object>(owner, name);
            if (item is ToolStripItem)
            {
                ToolStripItem menuItem = (ToolStripItem)item;
                if (menuItem.Enabled) { menuItem.PerformClick(); }
            }
            else
            {
                Control control = (Control)item;
                if (control.Enabled && control.Visible)
                {
                    MethodInfo onClick = typeof(Control).GetMethod("OnClick", Any);
                    onClick.Invoke(control, new object[] { EventArgs.Empty });
                }
            }
        }

        /// <summary>Clicks the middle of a grid cell with the mouse (a check box cell toggles); the edit is committed
        /// when the grid is left, e.g. for the button a person clicks next.</summary>
        public static void ClickCell(DataGridView grid, int column, int row)
        {
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            grid.Focus();
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
            {
                typeof(DataGridView).GetMethod(handler, Any).Invoke(grid, new object[] { mouse });
            }
            Pump(100);
        }

        /// <summary>Names of a form's labels lower than their text and list boxes whose rows are lower than their font.</summary>
        public static string[] Clipped(Control parent)
        {
            return parent.Controls.Cast<Control>()
                .Where(c => (c is Label && c.Height < ((Label)c).PreferredHeight) || (c is ListBox && ((ListBox)c).ItemHeight < c.Font.Height))
                .Select(c => c.Name).Concat(parent.Controls.Cast<Control>().SelectMany(Clipped)).ToArray();
        }

        /// <summary>Types text into a text box, combo box etc. of a form.</summary>
        public static void Type(object owner, string name, string text)
        {
            Get<Control>(owner, name).Text = text;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            Application.ThreadException -= OnThreadException;
            if (Errors.Count > 0)
            {
                throw new AggregateException("exception on the UI thread", Errors);
            }
        }
    }
}
