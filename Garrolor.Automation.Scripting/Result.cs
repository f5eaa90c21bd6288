/*
 * Carries an operation's outcome as a success flag, status text and value, with Deconstruct
 * overloads for unpacking leading subsets of them. The generic subclass stores its typed value in
 * the base object property and casts it back on each read, so both views share one stored value.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Garrolor.Automation.Scripting.Interfaces;

namespace Garrolor.Automation.Scripting;

[DebuggerDisplay("({" + nameof(Succeeded) + "}, {" + nameof(StatusText) + "}, {" + nameof(ResultValue) + "})")]
public class Result : IResult
{
    public Result(bool succeeded, string statusText, object resultValue)
    {
        Succeeded = succeeded;
        ResultValue = resultValue;
        StatusText = statusText;
    }

    public bool Succeeded { get; }
    public string StatusText { get; }
    public object ResultValue { get; }

    public IEnumerable<ResultMessage> StatusMessages { get; }

    public void Deconstruct(out bool succeeded, out object resultValue)
    {
        succeeded = Succeeded;
        resultValue = ResultValue;
    }

    public void Deconstruct(out bool succeeded, out string statusText, out object resultValue)
    {
        succeeded = Succeeded;
        statusText = StatusText;
        resultValue = ResultValue;
    }

    /// <summary>
    /// A one-element deconstruction cannot be a tuple assignment, so this overload serves
    /// positional patterns such as result is Result(true).
    /// </summary>
    public void Deconstruct(out bool succeeded) => succeeded = Succeeded;

    public void Deconstruct(out bool succeeded, out string statusText)
    {
        succeeded = Succeeded;
        statusText = StatusText;
    }
}

public class Result<TResultValue> : Result, IResult<TResultValue>
{
    public Result(bool succeeded, string statusText, TResultValue resultValue) : base(succeeded, statusText, resultValue)
    {
    }

    TResultValue IResult<TResultValue>.ResultValue => (TResultValue)ResultValue;
    /// <summary>
    /// On a Result&lt;T&gt; variable, var (ok, v) = r picks this overload over the base one, so v
    /// is typed TResultValue rather than object.
    /// </summary>
    public void Deconstruct(out bool succeeded, out TResultValue resultValue)
    {
        succeeded = Succeeded;
        resultValue = (TResultValue)ResultValue;
    }

    public void Deconstruct(out bool succeeded, out string statusText, out TResultValue resultValue)
    {
        succeeded = Succeeded;
        statusText = StatusText;
        resultValue = (TResultValue)ResultValue;
    }
}
