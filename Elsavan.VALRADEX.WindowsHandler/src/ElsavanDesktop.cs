/*
 * Finds a host application's top-level window by title prefix, then its MDI client area among that
 * window's descendants, and reparents other windows into that area with user32 SetParent. Windows
 * and ChildWindows fill lists of WindowInfo (handle, class name, title, module path) from
 * EnumWindows and EnumChildWindows callbacks. The lookup methods scan those lists in enumeration
 * order and return the first match, or 0 when nothing matches. ElsavanDesktop also remembers an
 * embedded form in a static field and starts a timer that keeps re-showing it. ElsavanDesktopa
 * offers static counterparts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
namespace Elsavan.VALRADEX.WindowsHandler 
{
    public class ElsavanDesktop : System.ComponentModel.Component
    {
        /// <summary>
        /// Created in InitializeComponent with a 500 ms interval. It is enabled by the Form
        /// overload of EmbedInElsavanDesktop or by AlwaysOnTop, and each tick re-shows callingForm.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static, so it is shared by every ElsavanDesktop instance: embedding a form through one
        /// instance replaces the form that every instance's timer re-shows.
        /// </summary>
        public static Form callingForm = null;

        #region Public methods
        public ElsavanDesktop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding this component to the container makes its disposal part of the container's
        /// disposal.
        /// </summary>
        public ElsavanDesktop(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// IndexOf(...) == 0 is a starts-with test: "Viewpoint - Plan" matches, "My Viewpoint" does
        /// not. Each call takes a fresh snapshot of all top-level windows and returns the first
        /// match, or 0.
        /// </summary>
        public int GetMainHandle()
        {
            Windows Windows = new Windows();
            foreach (WindowInfo Window in Windows.Collection)
            {
                if (Window.Title.IndexOf("Elsavan Desktop") == 0 || Window.Title.IndexOf("Viewpoint") == 0)
                {
                    return Window.Handle;
                }
            }
            return 0;
        }

        /// <summary>
        /// EnumChildWindows also visits descendants below the direct children, so this returns the
        /// first window at any depth whose class name starts with "MDIClient".
        /// </summary>
        public int GetMDIAreaHandle()
        {
            int MainHandle = this.GetMainHandle();
            ChildWindows ChildWindows = new ChildWindows(MainHandle);
            foreach (WindowInfo Window in ChildWindows.Collection)
            {
                if (Window.ClassName.IndexOf("MDIClient") == 0)
                {
                    return Window.Handle;
                }
            }
            return 0;
        }

        /// <summary>
        /// Wraps the handle so it can be passed wherever WinForms expects an owner window. A lookup
        /// result of 0 becomes IntPtr.Zero.
        /// </summary>
        public IWin32Window GetMDIAreaWindow()
        {
            int  WindowHandle = this.GetMDIAreaHandle();
            IntPtr Window = new System.IntPtr(WindowHandle);
            return new Win32Window(Window);
        }

        /// <summary>
        /// Unlike the prefix tests above, this is an exact, case-sensitive title comparison. It
        /// searches beneath the MDI client area rather than the main window.
        /// </summary>
        public int GetMDIChildWindowHandle(string windowTitle)
        {
            int MainHandle = this.GetMDIAreaHandle();
            ChildWindows ChildWindows = new ChildWindows(MainHandle);
            foreach (WindowInfo Window in ChildWindows.Collection)
            {
                if (Window.Title == windowTitle)
                {
                    return Window.Handle;
                }
            }
            return 0;
        }

        /// <summary>
        /// Each call re-enumerates every top-level window and the main window's descendants before
        /// reparenting.
        /// </summary>
        public  void EmbedInElsavanDesktop(int handleChildWindow)
        {
            int HandleMDIArea = GetMDIAreaHandle();
            Win32API.SetParent(handleChildWindow, HandleMDIArea);
        }

        /// <summary>
        /// Reading childForm.Handle creates the form's native window if it does not exist yet. The
        /// form is stored and the timer started only after it has been reparented.
        /// </summary>
        public  void EmbedInElsavanDesktop(Form childForm)
        {
            EmbedInElsavanDesktop((int)childForm.Handle);
            callingForm = childForm;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Write-only. True restarts re-showing callingForm every tick and false stops it; neither
        /// value changes which form is stored.
        /// </summary>
        public bool AlwaysOnTop
        {
            set { timer1.Enabled = value; }
        }
        #endregion

        /// <summary>
        /// The disposal checks keep the tick from touching a form that is being or has been torn
        /// down. While the timer runs, hiding the form lasts at most about 500 ms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (callingForm != null && !callingForm.Disposing && !callingForm.IsDisposed)
                callingForm.Visible = true;
        }

        /// <summary>
        /// components owns timer1, so disposing it also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        }
    }

    /// <summary>
    /// The snapshot is taken once in the constructor, and Collection is not refreshed afterwards.
    /// </summary>
    public class Windows
    {
        public List<WindowInfo> Collection = new List<WindowInfo>();

        public Windows()
        {
            Win32API.EnumWindowsProc ewp = new Win32API.EnumWindowsProc(this.EvalWindow);
            Win32API.EnumWindows(ewp, 0);
        }

        /// <summary>
        /// Called once per top-level window; returning true lets enumeration continue. Each buffer
        /// holds 256 characters, so longer titles, class names or paths are truncated.
        /// </summary>
        public bool EvalWindow(int hWnd, int lParam)
        {
            System.Text.StringBuilder title = new System.Text.StringBuilder(256);
            System.Text.StringBuilder module = new System.Text.StringBuilder(256);
            System.Text.StringBuilder className = new System.Text.StringBuilder(256);
            WindowInfo Window;

            Win32API.GetWindowModuleFileName(hWnd, module, 256);
            Win32API.GetWindowText(hWnd, title, 256);
            Win32API.GetClassName(hWnd,className, 256);

            Window = new WindowInfo(hWnd, className.ToString(), title.ToString(), module.ToString());
            this.Collection.Add(Window);
            return true;
        }

    }

    #region Win32Window class
    /// <summary>
    /// Only stores the raw handle; it neither validates nor releases it.
    /// </summary>
    public class Win32Window : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;
        public Win32Window(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }

    #endregion

    #region WindowInfo class
    /// <summary>
    /// Read-only after construction. The internal constructor limits creation to this assembly, as
    /// the enumeration classes do.
    /// </summary>
    public class WindowInfo
    {
        private int handle;
        private string className;
        private string title;
        private string module;
        public int Handle
        {
            get { return handle; }
        }
        public string ClassName
        {
            get { return className; }
        }
        public string Title
        {
            get { return title; }
        }
        public string Module
        {
            get { return module; }
        }
        internal WindowInfo(int handle, string className, string title, string module)
        {
            this.handle = handle;
            this.className = className;
            this.title = title;
            this.module = module;
        }
    }
    #endregion

    /// <summary>
    /// Unlike ElsavanDesktop, this class accepts only the "Elsavan Desktop" title and never
    /// starts a timer to keep the form visible.
    /// </summary>
    public class ElsavanDesktopa
    {
        public static int GetMainHandle()
        {
            Windows Windows = new Windows();
            foreach (WindowInfo Window in Windows.Collection)
            {
                if (Window.Title.IndexOf("Elsavan Desktop") == 0)//Test it's the main window
                {
                    return Window.Handle;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same search as the instance version, but it starts from this class's stricter
        /// GetMainHandle.
        /// </summary>
        public static int GetMDIAreaHandle()
        {
            int MainHandle = GetMainHandle();
            ChildWindows ChildWindows = new ChildWindows(MainHandle);
            foreach (WindowInfo Window in ChildWindows.Collection)
            {
                if (Window.ClassName.IndexOf("MDIClient") == 0)
                {
                    return Window.Handle;
                }
            }
            return 0;
        }

        public static void EmbedInElsavanDesktop(int handleChildWindow)
        {
            int HandleMDIArea = GetMDIAreaHandle();
            Win32API.SetParent(handleChildWindow, HandleMDIArea);
        }

        public static void EmbedInElsavanDesktop(Form childForm)
        {
            // Only reparents; the form is not remembered anywhere.
            EmbedInElsavanDesktop((int)childForm.Handle);

        }


    }
}
namespace Elsavan.VALRADEX.WindowsHandler
{
    #region Win32 class
    class Win32API
    {

        /// <summary>
        /// One signature serves both EnumWindows and EnumChildWindows; the lParam passed is always
        /// 0 here.
        /// </summary>
        internal delegate bool EnumWindowsProc(int hWnd, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int SetParent(int hWndChild, int hWndNewParent);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int GetClassName(int hWnd, System.Text.StringBuilder title, int size);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int GetWindowText(int hWnd, System.Text.StringBuilder title, int size);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int GetWindowModuleFileName(int hWnd, System.Text.StringBuilder title, int size);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

        [System.Runtime.InteropServices.DllImport("user32")]
        internal static extern int EnumChildWindows(int hwndParent, EnumWindowsProc lpEnumFunc, int lParam);
    }
    #endregion
}
namespace Elsavan.VALRADEX.WindowsHandler
{
    /// <summary>
    /// Same gathering as Windows but limited to one parent's descendants. Collection is filled
    /// once, in the constructor.
    /// </summary>
    public class ChildWindows
    {
        public List<WindowInfo> Collection = new List<WindowInfo>();

        public ChildWindows(int handleMainWindow)
        {
            Win32API.EnumWindowsProc ewp = new Win32API.EnumWindowsProc(this.EvalWindow);
            // The enumeration runs synchronously, so the local delegate ewp only needs to stay
            // alive for this call.
            Win32API.EnumChildWindows(handleMainWindow, ewp, 0);
        }

        /// <summary>
        /// Builds a WindowInfo for each visited descendant in the same way as Windows.EvalWindow,
        /// and returns true so every descendant is visited.
        /// </summary>
        public bool EvalWindow(int hWnd, int lParam)
        {
            System.Text.StringBuilder title = new System.Text.StringBuilder(256);
            System.Text.StringBuilder module = new System.Text.StringBuilder(256);
            System.Text.StringBuilder className = new System.Text.StringBuilder(256);
            WindowInfo Window;

            Win32API.GetWindowModuleFileName(hWnd, module, 256);
            Win32API.GetWindowText(hWnd, title, 256);
            Win32API.GetClassName(hWnd, className, 256);
            Window = new WindowInfo(hWnd, className.ToString(), title.ToString(), module.ToString());
            this.Collection.Add(Window);
            return true;
        }
    }
}
