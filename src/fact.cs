using System;
using System.Drawing;
namespace MyPocketCalc
{
    /// <summary>
    /// Opérateur Factorielle :  a!
    /// </summary>
    public class fact : OperationClassique1Arg
    {
        /// <summary>
        /// Factorielle
        /// </summary>
        public fact() : base() { }
        /// <summary>
        /// Priorite Maximale pour la factorielle
        /// </summary>
        public override int priorite { get { return 255; } }
        /// <summary>
        /// On affiche a!
        /// </summary>
        protected override string nomFonction { get { return "!"; } }

        /// <summary>
        /// On autorise les opérateurs unaires à avoir des parenthèses
        /// </summary>
        public override bool autoriseParentheses
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// On ajoute des parenthèses si besoin
        /// </summary>
        public override void endOfInit()
        {
            // The operand goes before the "!", so it is wrapped in parentheses when needed before
            // the tree is finalised.
            arguments[0] = ajouterParentheses(arguments[0]);
            base.endOfInit();
        }
        /// <summary>
        /// On retourne la factorielle de l'argument.
        /// </summary>
        protected override double calculer()
        {
            double result = 1;
            double value = getArg(0).getResultat();
            // 171! is already larger than double.MaxValue, so larger inputs return infinity at
            // once.
            if (value > 171.0)
                return double.PositiveInfinity;
            else if (value < 0)
                return double.NaN;
            // The loop multiplies by each integer up to value, so a fractional input acts like its
            // floor; e.g. 4.5 gives 24, and 0 gives 1.
            for (int i = 1; i <= value; result *= i, i++) ;
            return result;
        }

        /// <summary>
        /// Postfix layout: the argument comes first and the "!" is drawn right after it, with no
        /// parentheses of its own.
        /// </summary>
        protected override Bitmap dessiner(bool _redessiner)
        {
            SizeF opSize = MeasureGraphics.MeasureString(nomFonction, Parametres.stackFont);
            Bitmap arg = arguments[0].getImage(_redessiner, false);
            height = (int)Math.Max(opSize.Height, arg.Height);
            width = (int)(opSize.Width + arg.Width);
            hauteurLigneBase = getArg(0).hauteurLigneBase;
            Bitmap img = new Bitmap(width, height);
            Graphics igraphics = initBackImg(img);
            igraphics.DrawImage(arg, 0, 0);
            igraphics.DrawString(nomFonction, Parametres.stackFont, Parametres.brushOp, arg.Width, hauteurLigneBase - (int)opSize.Height / 2);
            igraphics.Dispose();
            return img;
        }
    }
}
