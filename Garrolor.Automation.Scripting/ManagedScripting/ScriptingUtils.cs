/*
 * Turns dynamic objects into string-keyed dictionaries of their members. An ExpandoObject is
 * returned as it is, and a new one serves as an empty writable dictionary. A DynamicObject is
 * instead copied into a new Dictionary, member by member, through IReflect.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;

namespace Garrolor.Automation.Scripting.ManagedScripting
{
    public static class ScriptingUtils
    {
        public static IDictionary<string, object> GetDynamicObject() => new ExpandoObject();

        public static IDictionary<string, object> GetDynamicObject(ExpandoObject input) => input;

        public static IDictionary<string, object> GetDynamicObject(DynamicObject input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            var result = new Dictionary<string, object>();
            // Only the members listed here are copied, and the dictionary is a snapshot of them.
            IEnumerable<string> memberNames = input.GetDynamicMemberNames();

            foreach (string memberName in memberNames)
            {
                var item = GetV8ScriptItemProperty(input, memberName);

                // Members whose value is null are left out.
                if (item is not null)
                {
                    result[memberName] = item;
                }
            }

            return result;
        }

        private static object GetV8ScriptItemProperty(object obj, string name)
        {
            // The input must also implement IReflect, or this cast throws InvalidCastException.
            var reflect = (IReflect)obj;
            return reflect.InvokeMember(name, BindingFlags.GetField, binder: null, target: reflect, args: null, modifiers: null, culture: null, namedParameters: null);
        }
    }
}
