/*
 * Opens a URL via the operating system's shell handler.
 */
using System.Diagnostics;

public static class WebUtils
{
    public static void OpenUrl(string url)
    {
        Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }
}
