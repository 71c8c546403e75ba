/*
 * Contract for one input answer: a Guid identifier and a list of string values.
 */
using System;
using System.Collections.Generic;

namespace AutomationManager.Common.Branding.Abstractions
{
    public interface IInputResponse
    {
        Guid Id { get; }
        List<string> Values { get; }
    }
}
