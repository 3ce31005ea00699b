/*
 * Wraps Windows calls for the console window, its system menu and its scroll bars behind a
 * platform check. Off Windows, each wrapper returns a neutral value (a zero handle, -1 or a zero
 * position) or does nothing. Setting the scroll position moves both bars and then posts scroll
 * messages, so the window content follows the bars.
 */
namespace Eco.Server
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>Windows console and window calls. Off Windows there is no console window, so they do nothing.</summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The system menu's close command and the flags EnableMenuItem takes to enable or grey it
        /// out.
        /// </summary>
        public const int SC_CLOSE   = 0xF060;
        public const int MF_ENABLED = 0x0000;
        public const int MF_GRAYED  = 0x0001;
        const int SB_HORZ = 0, SB_VERT = 1, WM_HSCROLL = 0x0114, WM_VSCROLL = 0x0115, SB_THUMBPOSITION = 4;

        /// <summary>
        /// Only Win32NT counts as Windows. Elsewhere the Win32 methods are never called, so their
        /// DLLs are never loaded.
        /// </summary>
        static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        public static IntPtr GetConsoleWindow() => IsWindows ? Win32.GetConsoleWindow() : IntPtr.Zero;
        public static IntPtr GetSystemMenu(IntPtr hWnd, bool revert) => IsWindows ? Win32.GetSystemMenu(hWnd, revert) : IntPtr.Zero;
        /// <summary>
        /// Off Windows this returns -1, the value Windows gives for a menu item that does not
        /// exist.
        /// </summary>
        public static int EnableMenuItem(IntPtr hMenu, int item, int enable) => IsWindows ? Win32.EnableMenuItem(hMenu, item, enable) : -1;

        /// <summary>A window's scroll position; zero off Windows.</summary>
        public static void GetScrollPosition(IntPtr hWnd, out int x, out int y)
        {
            x = IsWindows ? Win32.GetScrollPos(hWnd, SB_HORZ) : 0;
            y = IsWindows ? Win32.GetScrollPos(hWnd, SB_VERT) : 0;
        }

        public static void SetScrollPosition(IntPtr hWnd, int x, int y)
        {
            if (!IsWindows) return;
            Win32.SetScrollPos(hWnd, SB_HORZ, x, true);
            Win32.SetScrollPos(hWnd, SB_VERT, y, true);
            // wParam carries the request in its low word and the position in its high word. For x
            // = 30 this is 4 | (30 << 16) = 1966084.
            Win32.PostMessage(hWnd, WM_HSCROLL, (IntPtr)(SB_THUMBPOSITION | (x << 16)), IntPtr.Zero);
            Win32.PostMessage(hWnd, WM_VSCROLL, (IntPtr)(SB_THUMBPOSITION | (y << 16)), IntPtr.Zero);
        }

        static class Win32
        {
            [DllImport("kernel32.dll")] public static extern IntPtr GetConsoleWindow();
            [DllImport("user32.dll")] public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
            [DllImport("user32.dll")] public static extern int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);
            [DllImport("user32.dll")] public static extern int GetScrollPos(IntPtr hWnd, int nBar);
            [DllImport("user32.dll")] public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);
            [DllImport("user32.dll")] public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        }
    }
}
