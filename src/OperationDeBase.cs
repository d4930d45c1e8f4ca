/*
 * Draws and evaluates two-argument infix operators. The base class lays out the left operand, a
 * hand-drawn operator symbol and the right operand on a shared baseline. The add, sub and mul
 * classes each supply the symbol name, a priority and the arithmetic in calculer. Sub and mul
 * replace operands through ajouterParentheses in endOfInit before the base initialisation runs.
 */
using System;
using System.Drawing;

namespace MyPocketCalc
{
    /// <summary>
    /// Classe de base pour les opérations : Addition, Mul,...
    /// </summary>
    public abstract class OperationDeBase : Operation
    {
        public override int nombreArguments
        {
            get
            {
                return 2;
            }
        }
        
        public override bool autoriseParentheses { 
            get {
                return true;
            }
        }

        /// <summary>
        /// Constructeur de Base Sans argument
        /// </summary>
        public OperationDeBase() : base() { }

        /// <summary>
        /// Construire une image de la forme arg1 + arg2 pour une addition par ex.
        /// </summary>
        protected override Bitmap dessiner(bool _redessiner)
        {
            Bitmap arg1 = arguments[0].getImage(_redessiner,false);
            Bitmap arg2 = arguments[1].getImage(_redessiner, false);
            // The shared baseline is the lower of the two operand baselines, and the height adds
            // the deeper part below it; an operand 20 high with baseline 10 and one 30 high with
            // baseline 18 give baseline 18 and height 18 + max(10, 12) = 30.
            hauteurLigneBase = Math.Max(getArg(0).hauteurLigneBase, getArg(1).hauteurLigneBase);
            height = hauteurLigneBase + Math.Max(arg1.Height - getArg(0).hauteurLigneBase, arg2.Height - getArg(1).hauteurLigneBase);
            // Seven pixels separate the operands: the symbol occupies columns arg1.Width + 1 to +
            // 5 and the right operand starts at + 7.
            width = arg1.Width + arg2.Width + 7;

            Bitmap img = new Bitmap(width, height);
            Graphics igraphics = initBackImg(img);
            igraphics.DrawImage(arg1, 0, hauteurLigneBase - getArg(0).hauteurLigneBase);
            // Any name other than +, - or * leaves the seven-pixel gap blank.
            if (nomFonction.Equals("+"))
            {
                // The plus sign is a four-pixel horizontal stroke on the baseline crossed by a
                // vertical one at its middle.
                igraphics.DrawLine(LinePen, arg1.Width + 1, hauteurLigneBase, arg1.Width + 5, hauteurLigneBase);
                igraphics.DrawLine(LinePen, arg1.Width + 3, hauteurLigneBase + 2, arg1.Width + 3, hauteurLigneBase - 2);
            }
            else if (nomFonction.Equals("-"))
            {
                igraphics.DrawLine(LinePen, arg1.Width + 1, hauteurLigneBase, arg1.Width + 5, hauteurLigneBase);
            }
            else if (nomFonction.Equals("*"))
            {
                // Two crossing diagonals four pixels wide form the multiplication sign.
                igraphics.DrawLine(LinePen, arg1.Width + 1, hauteurLigneBase - 2, arg1.Width + 5, hauteurLigneBase + 2);
                igraphics.DrawLine(LinePen, arg1.Width + 1, hauteurLigneBase + 2, arg1.Width + 5, hauteurLigneBase - 2);
            }
            igraphics.DrawImage(arg2, arg1.Width + 7, hauteurLigneBase - getArg(1).hauteurLigneBase);
            igraphics.Dispose();
            return img;
        }
    }

    /// <summary>
    /// Opérateur Binaire +
    /// </summary>
    public class add : OperationDeBase
    {
        public bool autoriseParentheses = true;
        public add()
        { }
        /// <summary>
        /// Priorities 10, 11 and 13 rank addition below subtraction and both below multiplication.
        /// </summary>
        public override int priorite {get { return 10; }}
        protected override string nomFonction { get { return "+"; } }
        protected override double calculer()
        {
            return getArg(0).getResultat() + getArg(1).getResultat();
        }
    }

    /// <summary>
    /// Opérateur Binaire -
    /// </summary>
    public class sub : OperationDeBase
    {
        public sub() : base() { }
        public override int priorite { get { return 11; } }
        protected override string nomFonction { get { return "-"; } }
        /// <summary>
        ///j'ajoute mes parenthèses si besoin est :)
        /// </summary>
        public override void endOfInit()
        {
            // Only the right operand of a subtraction goes through ajouterParentheses; the left is
            // kept as is.
            arguments[1] = ajouterParentheses(arguments[1]);
            base.endOfInit();
        }
        protected override double calculer()
        {
            return getArg(0).getResultat() - getArg(1).getResultat();
        }
    }

    /// <summary>
    /// Opérateur Binaire *
    /// </summary>
    public class mul : OperationDeBase
    {
        public mul() : base() { }
        public override int priorite { get { return 13; } }
        protected override string nomFonction { get { return "*"; } }
        /// <summary>
        ///j'ajoute mes parenthèses si besoin est :)
        /// </summary>
        public override void endOfInit()
        {
            // Both operands of a product go through ajouterParentheses before base.endOfInit runs.
            arguments[0] = ajouterParentheses(arguments[0]);
            arguments[1] = ajouterParentheses(arguments[1]);
            base.endOfInit();
        }
        protected override double calculer()
        {
            return getArg(0).getResultat() * getArg(1).getResultat();
        }
    }	
}
