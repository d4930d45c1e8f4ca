/*
 * Rounds its single argument down to the nearest integer, so 2.9 gives 2 and -2.1 gives -3.
 */
using System;

namespace MyPocketCalc
{
    /// <summary>
    /// Partie entière inférieure
    /// </summary>
    public class floor : OperationClassique1Arg
    {
        public floor() : base() { }
        protected override double calculer()
        {
            return Math.Floor(getArg(0).getResultat());
        }
    }
}
