// Test harness: Xvfb runs no window manager, so asking Mono to minimise a window changes nothing by
// itself. Iconify does the window manager's part: it sets or clears _NET_WM_STATE_HIDDEN on the window,
// which Mono reads back as FormWindowState.Minimized / Normal and answers with the form's Resize event.
// A window the program hides while iconified keeps that state, as a window manager keeps it; Iconify(form, false)
// restores only a window the program shows, as a window manager does when the program maps it again.
//
// Usage: Desktop.Iconify(main, true);   // as if the minimise button was pressed
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPNManagementTool.Tests.Harness
{
    public static class Desktop
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, IntPtr[] data, int count);

        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);

        public static void Iconify(Form form, bool iconic)
        {
            if (iconic) { form.WindowState = FormWindowState.Minimized; }
            if (iconic || form.Visible) { SetState(form, iconic); }
        }

        private static void SetState(Form form, bool iconic)
        {
            Assembly winForms = typeof(Form).Assembly;
            IntPtr display = (IntPtr)winForms.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", Any).GetValue(null);
            Type hwndType = winForms.GetType("System.Windows.Forms.Hwnd");
            object hwnd = hwndType.GetMethod("ObjectFromHandle", Any).Invoke(null, new object[] { form.Handle });
            IntPtr window = (IntPtr)hwndType.GetField("whole_window", Any).GetValue(hwnd);
            IntPtr[] state = iconic ? new[] { XInternAtom(display, "_NET_WM_STATE_HIDDEN", false) } : new IntPtr[0];
            XChangeProperty(display, window, XInternAtom(display, "_NET_WM_STATE", false), (IntPtr)4 /* XA_ATOM */, 32, 0 /* replace */, state, state.Length);
            XFlush(display);
            Ui.Pump(300);
        }
    }
}
