/*
 * Read-only set of prompt parameters: result path, title, body, wait time, button and input lists,
 * branding data and a flag for keeping the window in the foreground.
 */
using System.Collections.Generic;

namespace AutomationManager.Common.Branding.Abstractions
{
    public interface IPromptArgs
    {
        string ResultPath { get; }

        string Title { get; }

        string Body { get; }

        int WaitTime { get; }

        List<ButtonData> Buttons { get; }

        List<InputData> Inputs { get; }

        BrandingConfigurationData Branding { get; }

        bool AlwaysForeground { get; }
    }
}
