using System;

namespace MyPocketCalc
{
    /// <summary>
    /// Tangente hyperbolique
    /// </summary>
    public class tanh : OperationClassique1Arg
    {
        public tanh() :base(){}
        protected override double calculer()
        {
            return Math.Tanh(getArg(0).getResultat());
        }
    }
    /// <summary>
    /// Sinus Hyperbolique
    /// </summary>
    public class sinh : OperationClassique1Arg
    {
        public sinh() : base() { }
        protected override double calculer()
        {
            double value = getArg(0).getResultat();
            // Overflows to ±infinity when |x| is above about 710.
            return ((Math.Exp(value) - Math.Exp(-value)) / 2); 
        }
    }
    /// <summary>
    /// Cosinus Hyperbolique
    /// </summary>
    public class cosh : OperationClassique1Arg
    {
        public cosh() :base(){}
        protected override double calculer()
        {
            double value = getArg(0).getResultat();
            return ((Math.Exp(value) + Math.Exp(-value)) / 2);
        }
    }

    /// <summary>
    /// Arc Tangante Hyperbolique
    /// </summary>
    public class atanh : OperationClassique1Arg
    {
        public atanh() : base() { }
        protected override double calculer()
        {
            double value = getArg(0).getResultat();
            // Defined for -1 < x < 1; x = 1 divides by zero and gives +infinity, and |x| > 1 gives
            // NaN from the log of a negative number.
            return (Math.Log((value + 1) / (1 - value)) / 2);
        }
    }

    /// <summary>
    /// Arc Sinus Hyperbolique
    /// </summary>
    public class asinh : OperationClassique1Arg
    {
        public asinh() : base() { }
        protected override double calculer()
        {
            double value = getArg(0).getResultat();
            // asinh is odd: it is computed on |x|, where x + sqrt(x²+1) does not cancel.
            return (value < 0 ? -1 : 1) * (Math.Log(Math.Abs(value) + Math.Sqrt(value * value + 1.0) ));
        }
    }
    /// <summary>
    /// Arc Cosinus Hyperbolique
    /// </summary>
    public class acosh : OperationClassique1Arg
    {
        public acosh() : base() { }
        protected override double calculer()
        {
            double value = getArg(0).getResultat();
            // Defined for x ≥ 1; below that the square root or the log returns NaN.
            return (Math.Log(value + Math.Sqrt(value * value - 1.0)));
        }
    }    
}
