/*
 * Computes the natural logarithm of its single argument; zero yields negative infinity and
 * negatives yield NaN.
 */
using System;

namespace MyPocketCalc
{
    /// <summary>
    /// Logarithme Naturel Népérien
    /// </summary>
    public class ln : OperationClassique1Arg
    {
        public ln() : base() { }
        protected override double calculer()
        {
            return Math.Log(getArg(0).getResultat());
        }
    }
}
