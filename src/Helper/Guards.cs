/*
 * Extension method that validates a double and returns it unchanged, so the check can sit inline
 * in an expression.
 */
using System;

namespace EyeCareApp.Helper
{
    static class Guards
    {
        public static double GuardNotNegative(

                    this double i, string argName = null)
        {
            // The negated test also rejects NaN.
            if (!(i >= 0))
                throw new ArgumentOutOfRangeException(
                  argName, i, "Cannot be negative.");

            return i;
        }
    }
}
