/*
 * Builder contract with an argument-less AddDataContent step and GetInputData, which returns a
 * list of InputContent.
 */
using System.Collections.Generic;

namespace AutomationManager.Common.Branding.Abstractions
{
    public interface IInputDataBuilder
    {
        void AddDataContent();

        List<InputContent> GetInputData();
    }
}
