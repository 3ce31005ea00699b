/*
 * Reports exceptions to a remote bug-report endpoint and writes a local dump file. Initialize
 * hooks the process-wide unhandled-exception event. Dump starts the upload on the thread pool,
 * writes the dump synchronously, and returns the upload task so the caller decides whether to
 * wait. SendToBugreports reduces the exception to its innermost cause, adds language, OS,
 * architecture and a per-process session id, and posts it as JSON, logging rather than throwing on
 * HTTP failure.
 */
using Eco.Core.Serialization;
using Eco.Core.Plugins;
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Eco.Shared;

namespace Eco.Core.ErrorReporting
{
    public class ErrorReporterPlugin : Singleton<ErrorReporterPlugin>, IServerPlugin, IInitializablePlugin
    {
        /// <summary>
        /// Created once per process, so every report from this run carries the same id.
        /// </summary>
        public static Guid SessionId = Guid.NewGuid();
        /// <summary>
        /// Subscribers are invoked for an unhandled exception before the dump and upload begin.
        /// </summary>
        public static ThreadSafeAction<string, Exception, string> OnException { get; private set; } = new ();

        public string GetStatus() => Localizer.DoStr("Reporting errors");

        public string GetCategory() => Localizer.DoStr("System");

        readonly PluginConfig<ErrorReporterConfig> config = new PluginConfig<ErrorReporterConfig>("ErrorReporter");

        public void Initialize(TimedTask timer)
        { AppDomain.CurrentDomain.UnhandledException += ReportUnhandled; }

        /// <summary>Dumps and reports an exception nothing caught, waiting a little for the upload as the process is about to end.</summary>
        public static void ReportUnhandled(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = (Exception)e.ExceptionObject;
            OnException.Invoke("Unhandled", exception, Environment.UserName);
            // Dump has already written the file when it returns, so this ten-second limit can only
            // cut the upload short.
            Dump(exception, "Unhandled", Environment.UserName).Wait(TimeSpan.FromSeconds(10));
        }

        public static async Task SendToBugreports(Exception e, string category, string user)
        {
            // Only the innermost exception is reported; for an aggregate wrapping an IO error, the
            // IO error's type, message and stack are sent.
            while (e.InnerException != null)
                e = e.InnerException;

            var language = SupportedLanguageUtils.ToCrowdinLangCode(Localizer.CurrentLanguage);
            // Any architecture other than X64, Arm64 included, is reported as x86.
            var arch = RuntimeInformation.OSArchitecture == Architecture.X64 ? "x64" : "x86";
            // macOS is checked first, then Linux, and every other platform counts as Windows;
            // combined with arch this gives an OS value such as "linux-x64".
            var os = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "osx" : RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? "linux" : "win";

            var tags = new StringBuilder();
            var platformException = e as System.ComponentModel.Win32Exception;
            // Only Win32Exception supplies native codes, added as comma-terminated key=value tags;
            // other exceptions send an empty tag string.
            if (platformException != null)
            {
                tags.Append($"NativeErrorCode={platformException.NativeErrorCode},");
                tags.Append($"ErrorCode={platformException.ErrorCode},");
            }

            var report = new ExceptionEntryUploadDto
            {
                Category = category,
                Version = EcoVersion.Version,
                Type = e.GetType().Name,
                Source = e.Source,
                StackTrace = e.StackTrace ?? "",
                HResult = e.HResult,
                HelpLink = e.HelpLink,
                Language = language,
                Message = e.Message,
                OS = $"{os}-{arch}",
                SessionId = SessionId,
                Token = null,
                Tags = tags.ToString(),
                ReportingUser = user
            };

            string json = SerializationUtils.SerializeRawJson(report);

            try
            {
                using var client = new HttpClient();

                // Uses the configured URL when the singleton exists, otherwise the URL from a
                // default-constructed config, so a report can still be sent without the plugin
                // instance.
                var url = Obj?.config.Config.UploadUrl ?? new ErrorReporterConfig().UploadUrl;
                
                client.DefaultRequestHeaders.Add("X-Eco-Version", EcoVersion.Version);
                var result = await client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"));
                // A non-success response is logged with its reason phrase and body; there is no
                // retry.
                if (result.IsSuccessStatusCode)
                {
                    Log.WriteLine(Localizer.DoStr("Uploaded crash report"));
                } else
                    Log.WriteErrorLine(Localizer.Do($"Error uploading crash report: '{result.ReasonPhrase}' ({await result.Content.ReadAsStringAsync()})"));
            } catch (Exception err)
            {
                // Network and HTTP errors in this block are only logged, so they do not fault the
                // returned task.
                Log.WriteError(Localizer.DoStr("Error uploading crash report"), err);
            }
        }

        public static Task Dump(Exception exception, string dumpType, string userID)
        {
            // Started first so the upload proceeds while the dump file is written.
            var upload = Task.Run(() => SendToBugreports(exception, dumpType, userID));

            Directory.CreateDirectory("Dump");
            var exceptionName = exception.GetType().Name;
            // The name joins dump type, exception type and a month-day-hour-minute-second stamp;
            // two dumps of the same kind within one second share a path and the later write
            // overwrites the earlier.
            var dumpPath = Path.Combine("Dump", $"{dumpType} {exceptionName} {DateTime.Now:MMddHHmmss}.ecodmp");
            var dump = new StringBuilder();
            dump.AppendLine("--BEGIN DUMP--");
            dump.AppendLine("Dump Time");
            // Invariant culture keeps the time text the same whatever the machine's locale.
            dump.AppendLine(DateTime.Now.ToString(CultureInfo.InvariantCulture));
            dump.AppendLine();
            dump.AppendLine("Exception");
            dump.AppendLine(exception.ToStringPretty());
            dump.AppendLine();
            dump.AppendLine("--END DUMP--");
            try
            {
                // A failed write is logged and swallowed so the caller still receives the upload
                // task.
                File.WriteAllText(dumpPath, dump.ToString());
            }
            catch (Exception e)
            {
                Log.Write(Localizer.Do($"Caught exception when trying to dump a prior exception: {e.Message}"));
            }
            return upload;
        }
    }
}
