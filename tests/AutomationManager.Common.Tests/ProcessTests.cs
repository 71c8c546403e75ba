/*
 * Tests ProcessHelper.KillProcess with and without child processes, GetExistingProcessById, and
 * the AddArgument extension. The kill tests start real child processes through sleep and sh, so
 * they need a Unix-like system with those commands on the path. Each kill test waits at most five
 * seconds for the process to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AutomationManager.Common.Extensions;
using AutomationManager.Common.Helpers;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class ProcessTests
    {
        private static Process Start(string fileName, string arguments)
        {
            // Output is redirected so the child-tree test can read the child's pid from the shell.
            return Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        [Fact]
        public void KillProcess_EndsProcessWithoutChildren()
        {
            using (var process = Start("sleep", "60"))
            {
                ProcessHelper.KillProcess(process.Id, false);

                Assert.True(process.WaitForExit(5000));
            }
        }

        [Fact]
        public void KillProcess_WithChildren_EndsProcessAndItsChild()
        {
            // The shell starts sleep in the background, prints its pid with $! and then waits, so
            // the shell stays the parent of a live child.
            using (var process = Start("sh", "-c \"sleep 60 & echo $!; wait\""))
            {
                int childId = int.Parse(process.StandardOutput.ReadLine());

                // true asks KillProcess to end the shell's child as well.
                ProcessHelper.KillProcess(process.Id, true);

                Assert.True(process.WaitForExit(5000));
                // Mono keeps answering GetProcessById for a pid it has once opened, so /proc tells.
                for (int i = 0; i < 100 && Directory.Exists("/proc/" + childId); i++)
                {
                    // Polls up to 100 times at 50 ms intervals, about five seconds, for the
                    // child's /proc entry to disappear.
                    Thread.Sleep(50);
                }
                Assert.False(Directory.Exists("/proc/" + childId));
            }
        }

        [Fact]
        public void GetExistingProcessById_GivesRunningProcessOrNull()
        {
            int currentId = Process.GetCurrentProcess().Id;

            Assert.Equal(currentId, ProcessHelper.GetExistingProcessById(currentId).Id);
            // int.MaxValue is used as a pid that no running process has, and the expected result
            // is null rather than an exception.
            Assert.Null(ProcessHelper.GetExistingProcessById(int.MaxValue));
        }

        [Fact]
        public void AddArgument_SetsFirstAndAppendsNext()
        {
            var startInfo = new ProcessStartInfo();

            // The first call sets Arguments, and each later call appends its text after one space.
            startInfo.AddArgument("/PID 1");
            startInfo.AddArgument("/F");

            Assert.Equal("/PID 1 /F", startInfo.Arguments);
            Assert.Throws<ArgumentNullException>(() => startInfo.AddArgument(null));
        }
    }
}
