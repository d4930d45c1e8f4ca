using System;

namespace MyPocketCalc
{
    public abstract class OperationArcTrigonometrique : OperationClassique1Arg
    {
        public OperationArcTrigonometrique():base(){}

        /// <summary>
        /// Les opérations trigonométriques interviennent lors de conversion de DMSEtAngle-> Decimal.
        /// On met donc à jour l'arbre à chaque changement de mode angulaire.
        /// </summary>
        public override void endOfInit()
        {
            // The result depends on the angle mode as well as the argument, so a cached value
            // would go stale when the mode changes.
            toujoursRecalculer = true;
            base.endOfInit();
        }

        protected double convertirModeAngle(double nombre) {
            // The Math functions return radians; in degree mode the result is scaled, e.g. atan(1)
            // = π/4 gives 45.
            if (Parametres.degreeAngleMode)
                return (nombre * 180.0 / Math.PI);
            else {
                return nombre;
            }
        }
    }

    /// <summary>
    /// Arc tangente
    /// </summary>
    public class atan : OperationArcTrigonometrique
    {
        public atan():base(){}
        protected override double calculer()
        {
            return convertirModeAngle(Math.Atan(getArg(0).getResultat()));
        }
    }
	
	/// <summary>
    /// Arc sinus
    /// </summary>
    public class asin : OperationArcTrigonometrique
    {
        public asin():base(){}
        protected override double calculer()
        {
            return convertirModeAngle(Math.Asin(getArg(0).getResultat()));
        }
    }
	
	/// <summary>
    /// Arc cosinus
    /// </summary>
    public class acos : OperationArcTrigonometrique
    {
        public acos():base(){}
        protected override double calculer()
        {
			return convertirModeAngle(Math.Acos(getArg(0).getResultat()));
        }
    }
}
