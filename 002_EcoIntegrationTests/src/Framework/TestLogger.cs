/*
 * Collects a test's exceptions and appends per-test results to three report files in a Dump
 * folder. StartLogging must run before each test: it clears the lists, and once per instance it
 * deletes old reports. StopLogging prints the elapsed time, and LogExceptionInfiles then appends
 * that test's section. totalExceptionCount grows across all tests for the summary that
 * PrintTestReport prints at the end. ExceptionMessage and Exceptions are read as parallel lists,
 * where message i describes exception i.
 */
using Eco.Gameplay.Players;
using Eco.Shared.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Eco.IntegrationTests.Framework
{
    public class TestLogger
    {
        /// <summary>
        /// Read by index alongside Exceptions, so it needs at least as many entries as Exceptions
        /// when LogExceptionInfiles runs.
        /// </summary>
        public readonly List<string> ExceptionMessage = new();
        public readonly List<Exception> Exceptions = new();
        /// <summary>
        /// Only LogExceptionInfiles increases it, so the summary counts exceptions from tests that
        /// have already been written to file.
        /// </summary>
        private int totalExceptionCount = 0;
        private bool logging;
        private bool reportsCleared;

        public void PrintTestReport()
        {
            // Both strings are built before posting, so the callback prints the state as of this
            // call and not as of when it runs.
            var summary = $"Finished testing with {totalExceptionCount} exceptions.";
            var details = ExceptionMessage.NewlineList();

            Eco.Core.Utils.IO.ConsoleSynchronizationContext.Instance.Post(_=>
            {
                System.Console.WriteLine(summary);
                if (String.IsNullOrEmpty(details))
                    return;
                Helpers.WriteColoredLine(ConsoleColor.Red, details);
            }, null);
        }

        public void LogExceptionInfiles(string testname)
        {
            // exceptionString stays null for a passing test. That keeps passing tests out of the
            // short report.
            string exceptionString = null;
            string fullFileMsg = null;
            string fileMsg = null;

            int i = 0;
            var msgs = this.ExceptionMessage.ToArray();

            if (this.Exceptions.Count == 0)
            {
                // Even a pass adds a line to the full and results-only reports, so those two list
                // every test that ran.
                fullFileMsg += $"{testname}: Test Passed\r\n\r\n";
                fileMsg += $"{testname}: Test Passed\r\n\r\n";

            }
            else
            {
                var msg = $"{testname}: Test Failed with {this.Exceptions.Count} exceptions.\r\n\r\n";
                fullFileMsg += msg;
                fileMsg += msg;
                exceptionString += msg;
            }

            foreach (var e in Exceptions)
            {
                totalExceptionCount++;
                fullFileMsg += $"=====EXCEPTION {i}=====\r\n";
                if(!msgs[i].Contains("MissingMethodException")) //Don't bring missing tests into the mainscreen report, just the long one.
                {
                    exceptionString += $"=====EXCEPTION {i}=====\r\n";
                    exceptionString += msgs[i] + "\r\n" + e.ToStringPretty() + "\r\n\r\n";
                }
               
                // The full report keeps every exception, including the ones filtered out of the
                // short report above.
                fullFileMsg += msgs[i] + "\r\n" + e.ToStringPretty() + "\r\n\r\n";
                i++;
            }

            // The divider goes only to the full report, and marks where one test's section ends.
            fullFileMsg += "----------------------------------------------\r\n\r\n";

            if (!Directory.Exists("Dump"))
                Directory.CreateDirectory("Dump");

            if (exceptionString != null)
                File.AppendAllText("./Dump/AutomatedTestReport.log", exceptionString);
            if (fullFileMsg != null)
                File.AppendAllText("./Dump/AutomatedFULLTestReport.log", fullFileMsg);
            if (fileMsg != null)
                File.AppendAllText("./Dump/AutomatedRESULTSONLYTestReport.log", fileMsg);
        }

        /// <summary>
        /// Clears the lists on the first call while not logging; repeated calls are no-ops. The
        /// previous run's reports are deleted only before the run's first test.
        /// </summary>
        public void StartLogging(Eco.Gameplay.Players.User user)
        {
            // reportsCleared is never reset. A fresh TestLogger is therefore needed to delete the
            // old report files again.
            if (!this.logging && !this.reportsCleared)
            {
                this.reportsCleared = true;
                if (File.Exists("./Dump/AutomatedTestReport.log"))
                    File.Delete("./Dump/AutomatedTestReport.log");

                if (File.Exists("./Dump/AutomatedFULLTestReport.log"))
                    File.Delete("./Dump/AutomatedFULLTestReport.log");

                if (File.Exists("./Dump/AutomatedRESULTSONLYTestReport.log"))
                    File.Delete("./Dump/AutomatedRESULTSONLYTestReport.log");
            }
            if (!this.logging)
            {
                this.ExceptionMessage.Clear();
                this.Exceptions.Clear();

                this.logging = true;
            }
        }

        public void StopLogging(TimeSpan duration)
        {
            // Only acts while logging is on, so a second StopLogging prints nothing.
            if (this.logging)
            {
                Helpers.WriteColoredLine(ConsoleColor.Green, $"Taking {duration.TotalMilliseconds:n1}ms");

                this.logging = false;
            }
        }

       
    }
}
