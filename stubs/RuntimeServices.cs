// Stand-in for the Boo runtime's RuntimeServices (Boo.Lang is not served here): the late-bound
// operators, slices and conversions that compiled UnityScript calls.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        public static string op_Addition(object lhs, string rhs) => lhs + rhs;

        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            dynamic a = lhs, b = rhs;
            switch (operatorName)
            {
                case "op_Addition": return a + b;
                case "op_Subtraction": return a - b;
            }
            throw new MissingMethodException("RuntimeServices", operatorName);
        }

        // target[index]; an index past the end throws.
        public static object GetSlice(object target, string name, object[] args) => ((IList) target)[(int) args[0]];

        public static object Coerce(object value, Type toType) => value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

        // Truncates toward zero.
        public static int UnboxInt32(object value) => (int) Convert.ToDouble(value);

        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}
