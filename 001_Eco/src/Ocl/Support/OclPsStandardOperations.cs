namespace Eco.Ocl.Support
{
    using System;

    /// <summary>
    /// The arithmetic and comparison operators, also answerable by a persistence mapper. Each
    /// method is installed as an OCL operation; the .NET operator names give the OCL symbols.
    /// </summary>
    public static class OclPsStandardOperations
    {
        /// <summary>Integer +.</summary>
        public static int op_Addition(int a, int b) => a + b;

        /// <summary>Real +.</summary>
        public static double op_Addition(double a, double b) => a + b;

        /// <summary>Decimal +.</summary>
        public static decimal op_Addition(decimal a, decimal b) => a + b;

        /// <summary>String concatenation +.</summary>
        public static string op_Addition(string a, string b) => (a ?? "") + (b ?? "");

        /// <summary>Integer -.</summary>
        public static int op_Subtraction(int a, int b) => a - b;

        /// <summary>Real -.</summary>
        public static double op_Subtraction(double a, double b) => a - b;

        /// <summary>Decimal -.</summary>
        public static decimal op_Subtraction(decimal a, decimal b) => a - b;

        /// <summary>Integer *.</summary>
        public static int op_Multiply(int a, int b) => a * b;

        /// <summary>Real *.</summary>
        public static double op_Multiply(double a, double b) => a * b;

        /// <summary>Decimal *.</summary>
        public static decimal op_Multiply(decimal a, decimal b) => a * b;

        /// <summary>Real division.</summary>
        public static double op_Division(double a, double b) => a / b;

        /// <summary>Decimal division.</summary>
        public static decimal op_Division(decimal a, decimal b) => a / b;

        /// <summary>Integer division.</summary>
        public static int div(int a, int b) => a / b;

        /// <summary>Integer remainder.</summary>
        public static int mod(int a, int b) => a % b;

        /// <summary>Integer negation.</summary>
        public static int op_UnaryNegation(int a) => -a;

        /// <summary>Real negation.</summary>
        public static double op_UnaryNegation(double a) => -a;

        /// <summary>Decimal negation.</summary>
        public static decimal op_UnaryNegation(decimal a) => -a;

        /// <summary>Integer &lt;.</summary>
        public static bool op_LessThan(int a, int b) => a < b;

        /// <summary>Real &lt;.</summary>
        public static bool op_LessThan(double a, double b) => a < b;

        /// <summary>Decimal &lt;.</summary>
        public static bool op_LessThan(decimal a, decimal b) => a < b;

        /// <summary>String &lt;.</summary>
        public static bool op_LessThan(string a, string b) => string.CompareOrdinal(a, b) < 0;

        /// <summary>Date &lt;.</summary>
        public static bool op_LessThan(DateTime a, DateTime b) => a < b;

        /// <summary>Integer &gt;.</summary>
        public static bool op_GreaterThan(int a, int b) => a > b;

        /// <summary>Real &gt;.</summary>
        public static bool op_GreaterThan(double a, double b) => a > b;

        /// <summary>Decimal &gt;.</summary>
        public static bool op_GreaterThan(decimal a, decimal b) => a > b;

        /// <summary>String &gt;.</summary>
        public static bool op_GreaterThan(string a, string b) => string.CompareOrdinal(a, b) > 0;

        /// <summary>Date &gt;.</summary>
        public static bool op_GreaterThan(DateTime a, DateTime b) => a > b;

        /// <summary>Integer &lt;=.</summary>
        public static bool op_LessThanOrEqual(int a, int b) => a <= b;

        /// <summary>Real &lt;=.</summary>
        public static bool op_LessThanOrEqual(double a, double b) => a <= b;

        /// <summary>Decimal &lt;=.</summary>
        public static bool op_LessThanOrEqual(decimal a, decimal b) => a <= b;

        /// <summary>String &lt;=.</summary>
        public static bool op_LessThanOrEqual(string a, string b) => string.CompareOrdinal(a, b) <= 0;

        /// <summary>Date &lt;=.</summary>
        public static bool op_LessThanOrEqual(DateTime a, DateTime b) => a <= b;

        /// <summary>Integer &gt;=.</summary>
        public static bool op_GreaterThanOrEqual(int a, int b) => a >= b;

        /// <summary>Real &gt;=.</summary>
        public static bool op_GreaterThanOrEqual(double a, double b) => a >= b;

        /// <summary>Decimal &gt;=.</summary>
        public static bool op_GreaterThanOrEqual(decimal a, decimal b) => a >= b;

        /// <summary>String &gt;=.</summary>
        public static bool op_GreaterThanOrEqual(string a, string b) => string.CompareOrdinal(a, b) >= 0;

        /// <summary>Date &gt;=.</summary>
        public static bool op_GreaterThanOrEqual(DateTime a, DateTime b) => a >= b;
    }
}
