/*
 * Immutable value that pairs a message severity with its text and compares by value.
 */
using Microsoft.ClearScript;
using System;
using System.Runtime.InteropServices;

namespace Garrolor.Automation.Scripting.Interfaces
{
    /// <summary>
    /// Auto layout lets the runtime choose the field order and packing.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public readonly struct ResultMessage : IEquatable<ResultMessage>
    {
        public ResultMessage(MessageType type, string text)
        {
            Type = type;
            Text = text;
        }

        public MessageType Type { get; }

        public string Text { get; }

        /// <summary>
        /// Any object that is not a boxed ResultMessage, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is ResultMessage resultMessage ?
            Equals(resultMessage) : false;

        /// <summary>
        /// Text is compared with current-culture rules, so the outcome follows the thread culture;
        /// Text on this instance must be non-null because its own Equals is called.
        /// </summary>
        public bool Equals(ResultMessage other) =>
            Type.Equals(other.Type) &&
            Text.Equals(other.Text, StringComparison.CurrentCulture);

        /// <summary>
        /// The text is hashed with the current culture, as Equals compares it; a null Text hashes
        /// as 0, unlike Equals.
        /// </summary>
        public override int GetHashCode() => (Type, Text == null ? 0 : StringComparer.CurrentCulture.GetHashCode(Text)).GetHashCode();

        /// <summary>
        /// Both operators route through Equals, so they share its culture-sensitive rules.
        /// </summary>
        public static bool operator ==(ResultMessage left, ResultMessage right) => left.Equals(right);

        public static bool operator !=(ResultMessage left, ResultMessage right) => !(left == right);

        public void Deconstruct(out MessageType messageType, out string messageText)
        {
            messageType = Type;
            messageText = Text;
        }
    }
}
