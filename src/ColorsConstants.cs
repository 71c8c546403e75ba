/*
 * Upper-case color names as const strings, which the compiler embeds into each calling assembly.
 */
namespace AutomationManager.Common
{
    public class ColorsConstants
    {
        public const string Black = "BLACK";
        public const string White = "WHITE";
        public const string Red = "RED";
        public const string Yellow = "YELLOW";
        public const string Green = "GREEN";
    }
}
