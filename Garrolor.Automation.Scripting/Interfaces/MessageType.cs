/*
 * Severity levels used by logged messages and result messages.
 */
namespace Garrolor.Automation.Scripting.Interfaces
{
    public enum MessageType
    {
        Information,
        Warning,
        Error
    }
}
