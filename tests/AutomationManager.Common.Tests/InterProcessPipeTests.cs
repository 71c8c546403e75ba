/*
 * Checks that InterProcessPipe.Connect and Create reject a null name, a blank name, a zero timeout
 * and a null second argument.
 */
using System;
using AutomationManager.Common.IPC;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class InterProcessPipeTests
    {
        [Fact]
        public void ConnectAndCreate_RejectBadArguments()
        {
            Assert.Throws<ArgumentNullException>(() => InterProcessPipe.Connect(null));
            Assert.Throws<ArgumentOutOfRangeException>(() => InterProcessPipe.Connect("  "));
            // A zero timeout counts as out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => InterProcessPipe.Connect("agent", TimeSpan.Zero));
            Assert.Throws<ArgumentNullException>(() => InterProcessPipe.Create("agent", null));
        }
    }
}
