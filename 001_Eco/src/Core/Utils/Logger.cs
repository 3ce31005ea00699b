/*
 * Routes log messages both to a timestamped, coloured console line and to NLog. ConfigureLogging
 * must run first. When no nlog.config exists in the current directory, it builds the setup in
 * code: the "Eco" logger's Debug-and-above messages go to a per-run file, and other loggers'
 * Info-and-above messages go to per-logger daily files. An errorlog argument can also copy
 * Warn-and-above messages from every logger to one file. Flush pushes out queued messages.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Eco.Core.Utils.IO;
using Eco.Shared.Utils;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;
using ILogger = Eco.Shared.Utils.ILogWriter;

namespace Eco.Core.Utils {
	public struct NLogWrapper {
		readonly NLog.ILogger logger;

		public NLogWrapper(NLog.ILogger logger) {
			this.logger = logger;
		}

		public void Info(string message) => logger.Info(message);
	}


	public class NLogWriter : ILogger {
		readonly NLog.Logger logger = LogManager.GetLogger("Eco");

		public static NLogWrapper GetConcreteLogger(string name)
			=> new NLogWrapper(LogManager.GetLogger(name));

		public void Write(string message) {
			WriteToConsole(message);
			logger.Info(message);
		}

		public void WriteWarning(string message) {
			WriteToConsole(message, ConsoleColor.Yellow);
			logger.Warn(message);
		}

		public void WriteError(string message) {
			WriteToConsole(message, ConsoleColor.Red);
			logger.Error(message);
		}

		public void Debug(string message, params object[] args) {
			logger.Debug(message, args);
		}

		/// <summary>
		/// The earlier foreground colour is put back after each message, so later console output
		/// keeps its colour.
		/// </summary>
		void WriteToConsole(string message, ConsoleColor color = ConsoleColor.White) {
			ConsoleSynchronizationContext.Instance.Post((state) => {
				var prevColor = Console.ForegroundColor;
				Console.ForegroundColor = ConsoleColor.DarkGreen;
				Console.Write($"[{DateTime.Now:HH:mm:ss}] ");
				Console.ForegroundColor = color;
				Console.Write(message);
				Console.ForegroundColor = prevColor;
			}, message);
		}

		public static NLogWriter ConfigureLogging() {
			if (!File.Exists("nlog.config")) { 
				var loggingConfig = new LoggingConfiguration();

				var fileLogger = new FileTarget {
					FileName = $"${{currentdir}}/Logs/log_{DateTime.Now:yyMMddHHmmss}.log",
					Layout = "[${date:format=HH\\:mm\\:ss.fff}] [${threadid}] [${level:padding=5}] [${logger:shortName=true}] ${message} ${exception:format=toString}",
					Encoding = Encoding.UTF8
				};

    			// With Grow, a full 10000-entry queue expands instead of dropping messages.
    			var fileWrapper = new AsyncTargetWrapper(fileLogger, 10000, AsyncTargetWrapperOverflowAction.Grow);
    			loggingConfig.AddTarget("file", fileWrapper);

				var perfLogger = new FileTarget {
					FileName = "${currentdir}/Logs/${logger:shortName=false}/${shortdate}.log",
					Layout = "[${date:format=yyyy-MM-dd HH\\:mm\\:ss.fff}][${level:padding=5}] ${message} ${exception:format=toString}",
					Encoding = fileLogger.Encoding
				};

    			var perfWrapper = new AsyncTargetWrapper(perfLogger, 1000, AsyncTargetWrapperOverflowAction.Grow);

				// Final stops "Eco" messages from also matching the "*" rule below. They reach
				// only the per-run file, plus the error file when that rule is inserted ahead of
				// this one.
				loggingConfig.LoggingRules.Add(new LoggingRule("Eco", LogLevel.Debug, fileWrapper) { Final = true });
				loggingConfig.LoggingRules.Add(new LoggingRule("*", LogLevel.Info, perfWrapper));

				var errorPath = CommandLine.GetValueArg("errorlog");
				if (errorPath.IsSet()) {
					var errorLogger = new FileTarget {
						FileName = Path.GetFullPath(errorPath),
						Layout = "${message} ${exception:format=toString}",
						Encoding = fileLogger.Encoding
					};

    				var errorWrapper = new AsyncTargetWrapper(errorLogger, 1000, AsyncTargetWrapperOverflowAction.Grow);
					// First, so that the "Eco" rule's Final does not keep the server's own warnings out.
					loggingConfig.LoggingRules.Insert(0, new LoggingRule("*", LogLevel.Warn, errorWrapper));
				}

				LogManager.Configuration = loggingConfig;
				// Applies the new rules to loggers obtained before this call, such as those from
				// GetConcreteLogger.
				LogManager.ReconfigExistingLoggers();
			}
			// Runs whether or not nlog.config exists, so an existing file's settings stay as they
			// are.
			LogManager.EnableLogging();

			var logWriter = new NLogWriter();
			// Written only through NLog, not to the console.
			logWriter.logger.Info(">>> START " + (Assembly.GetEntryAssembly()?.FullName ?? "<unnamed assembly>"));
			return logWriter;
		}

		public static void Flush() => LogManager.Flush();
	}
}
