/*
 * Registry lookup contract in which each query is scoped to a Version.
 */
using System;

namespace AutomationManager.Common.Helpers
{
    public interface IRegistryHelper
    {
        string GetStringValue(Version version, string name);

        bool IsVersionInstalled(Version version);
    }
}
