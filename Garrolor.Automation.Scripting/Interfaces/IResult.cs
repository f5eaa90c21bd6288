/*
 * Describes the outcome of an operation as a success flag, a status text and a value. Deconstruct
 * overloads allow tuple syntax such as var (ok, text, value) = result.
 */
namespace Garrolor.Automation.Scripting.Interfaces
{
    public interface IResult
    {
        bool Succeeded { get; }
        string StatusText { get; }
        object ResultValue { get; }

        void Deconstruct(out bool succeeded, out object resultValue);
        void Deconstruct(out bool succeeded, out string statusText, out object resultValue);
        void Deconstruct(out bool succeeded);
        void Deconstruct(out bool succeeded, out string statusText);
    }

    public interface IResult<TResultValue> : IResult
    {
        /// <summary>
        /// Hides the object-typed base property with one typed as TResultValue.
        /// </summary>
        new TResultValue ResultValue { get; }
        void Deconstruct(out bool succeeded, out TResultValue resultValue);
        void Deconstruct(out bool succeeded, out string statusText, out TResultValue resultValue);
    }
}
