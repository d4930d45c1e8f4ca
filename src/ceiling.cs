/*
 * Rounds its single argument up to the nearest integer, so 2.1 gives 3 and -2.1 gives -2.
 */
using System;

namespace MyPocketCalc
{
    /// <summary>
    /// Partie entière supérieure
    /// </summary>
    public class ceiling : OperationClassique1Arg
    {
        public ceiling() : base() { }
        protected override double calculer()
        {
            return Math.Ceiling(getArg(0).getResultat());
        }
    }
}
