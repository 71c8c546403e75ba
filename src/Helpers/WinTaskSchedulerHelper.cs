/*
 * Registers a one-time Windows scheduled task from WinTaskSchedulerData: a time trigger from
 * StartBoundry with EndBoundry as its end, the given action, and a delay for deleting the expired
 * task, saved in the root folder under TaskName.
 */
using AutomationManager.Common.Models;

namespace AutomationManager.Common.Helpers
{
    public class WinTaskSchedulerHelper
    {
        public static void CreateTask(WinTaskSchedulerData data)
        {
            using (Microsoft.Win32.TaskScheduler.TaskService taskService = new Microsoft.Win32.TaskScheduler.TaskService())
            {
                var task = taskService.NewTask();
                task.RegistrationInfo.Description = data.TastDescription;
                var trigger = new Microsoft.Win32.TaskScheduler.TimeTrigger(data.StartBoundry) { Enabled = true, EndBoundary = data.EndBoundry };
                task.Triggers.Add(trigger);

                task.Actions.Add(data.Action);
                task.Settings.DeleteExpiredTaskAfter = data.DeleteExpiredTaskAfter;

                // Admin callers get the task run as the System service account; otherwise the
                // principal keeps the library defaults.
                if (ProcessHelper.IsCurrentUserAdmin())
                {
                    task.Principal.LogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.ServiceAccount;
                    task.Principal.UserId = @"System";
                }
                taskService.RootFolder.RegisterTaskDefinition(data.TaskName, task);
            }
        }
    }
}
