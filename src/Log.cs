/*
 * Computes the base-10 logarithm of its single argument; zero gives negative infinity, negatives
 * NaN.
 */
using System;

namespace MyPocketCalc
{
    /// <summary>
    /// Logarithme base 10
    /// </summary>
    public class Log : OperationClassique1Arg
    {
        public Log() : base() { }
        protected override double calculer()
        {
            return Math.Log10(getArg(0).getResultat());
        }
    }
}
