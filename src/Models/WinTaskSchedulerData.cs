/*
 * Plain data holder for a Windows Task Scheduler task: its name, description, active window,
 * action and how long after expiry to delete it.
 */
using System;

namespace AutomationManager.Common.Models
{
    public class WinTaskSchedulerData
    {
        public string TaskName { get; set; }

        public string TastDescription { get; set; }

        public DateTime StartBoundry { get; set; }

        public DateTime EndBoundry { get; set; }

        public Microsoft.Win32.TaskScheduler.Action Action { get; set; }

        public TimeSpan DeleteExpiredTaskAfter { get; set; }
    }
}
