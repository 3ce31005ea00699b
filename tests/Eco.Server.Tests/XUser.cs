using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Eco.Server.Tests
{
    /// <summary>A user at the X display: clicks and types with xdotool, and closes a window as its title bar's close button does.</summary>
    static class XUser
    {
        public static string Xdotool(string args)
        {
            using var process = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            if (!process.WaitForExit(30000)) { process.Kill(); throw new TimeoutException("xdotool " + args); }
            Thread.Sleep(500);
            return process.StandardOutput.ReadToEnd().Trim();
        }

        /// <summary>The id of the first window whose title contains <paramref name="title"/>, once it is shown.</summary>
        public static string Window(string title) => Xdotool($"search --sync --onlyvisible --name \"{title}\"").Split('\n')[0];

        /// <summary>Clicks at (<paramref name="x"/>, <paramref name="y"/>) within <paramref name="window"/>.</summary>
        public static void Click(string window, int x, int y) => Xdotool($"mousemove --window {window} {x} {y} click 1");

        /// <summary>Types <paramref name="text"/> and presses Enter.</summary>
        public static void Enter(string text) { Xdotool($"type \"{text}\""); Xdotool("key Return"); }

        /// <summary>Sends the window manager's close request (WM_DELETE_WINDOW) to <paramref name="window"/>.</summary>
        public static void Close(string window)
        {
            var display = XOpenDisplay(null);
            var protocols = XInternAtom(display, "WM_PROTOCOLS", false);
            var message = new byte[192];
            BitConverter.GetBytes(33).CopyTo(message, 0);                          // type: ClientMessage
            BitConverter.GetBytes(ulong.Parse(window)).CopyTo(message, 32);        // window
            BitConverter.GetBytes((long)protocols).CopyTo(message, 40);            // message_type
            BitConverter.GetBytes(32).CopyTo(message, 48);                          // format
            BitConverter.GetBytes((long)XInternAtom(display, "WM_DELETE_WINDOW", false)).CopyTo(message, 56); // data.l[0]
            XSendEvent(display, (IntPtr)long.Parse(window), false, IntPtr.Zero, message);
            XCloseDisplay(display);
        }

        /// <summary>The pixels of a rectangle within <paramref name="window"/>, as the screen shows them.</summary>
        public static byte[] Pixels(string window, int x, int y, int width, int height)
        {
            var display = XOpenDisplay(null);
            var image = XGetImage(display, (IntPtr)long.Parse(window), x, y, (uint)width, (uint)height, ~0UL, 2); // ZPixmap
            var pixels = new byte[Marshal.ReadInt32(image, 44) * height];          // bytes_per_line * height
            Marshal.Copy(Marshal.ReadIntPtr(image, 16), pixels, 0, pixels.Length); // data
            XDestroyImage(image);
            XCloseDisplay(display);
            return pixels;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, byte[] message);
        [DllImport("libX11.so.6")] static extern IntPtr XGetImage(IntPtr display, IntPtr drawable, int x, int y, uint width, uint height, ulong planes, int format);
        [DllImport("libX11.so.6")] static extern int XDestroyImage(IntPtr image);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
    }
}
