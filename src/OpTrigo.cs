using System;

namespace MyPocketCalc
{
    public abstract class OpTrigo : OperationClassique1Arg
    {
        public OpTrigo():base(){}

        /// <summary>
        /// Les opérations trigonométriques interviennent lors de conversion de DMS->Decimal.
        /// On met donc à jour l'arbre à chaque changement de mode angulaire.
        /// </summary>
        public override void endOfInit()
        {
            // The result depends on the angle mode. Unlike the arc functions, base.endOfInit is
            // not called here.
            toujoursRecalculer = true;
        }
        protected double convertirEnRadians(double nombre)
        {

            if (Parametres.degreeAngleMode)
            {
                // In degree mode, 180 becomes π.
                return (nombre * Math.PI / 180.0);
            }
            else
            {
                return nombre;
            }
        }        
    }
    /// <summary>
    /// Opérateur Sinus
    /// </summary>
    public class sin : OpTrigo
    {
        public sin():base() {}
        protected override double calculer()
        {

            // The angle is reduced to one turn before Math.Sin; the % operator keeps the sign, so
            // -370° gives -10°.
            return Math.Sin(convertirEnRadians(getArg(0).getResultat()) % (2 * Math.PI));
        }
    }
    /// <summary>
    /// Opérateur Cosinus
    /// </summary>
    public class cos : OpTrigo
    {
        public cos():base() {}
        protected override double calculer()
        {
            return Math.Cos(convertirEnRadians(getArg(0).getResultat())  % (2 * Math.PI));
        }
    }
    /// <summary>
    /// Opérateur Tangente
    /// </summary>
    public class tan : OpTrigo
    {
        public tan():base() {}
        protected override double calculer()
        {

            // Near odd multiples of π/2, rounding gives a very large finite value, not infinity.
            return Math.Tan(convertirEnRadians(getArg(0).getResultat()) % (2 * Math.PI));
        }
    }
}
