/*
 * Declares a parameterless callback delegate that returns a boolean.
 */
namespace Garrolor.Automation.Scripting
{
    public delegate bool ContinuationCallback();
}
