using System;
using System.Drawing;

namespace MyPocketCalc
{
    /// <summary>
    /// Classe de base pour les opérations BIT
    /// </summary>
    public abstract class OpBit : Operation
    {
        /// <summary>
        /// Constructeur sans argument
        /// </summary>
        public OpBit() : base() { }
        /// <summary>
        /// Priorité max pour les opérations bit à bit
        /// </summary>
        public override int priorite { get { return 15; } }
        /// <summary>
        /// 2 arguments
        /// </summary>
        public override int nombreArguments{get { return 2; }}

        /// <summary>
        /// Bitwise operations may be wrapped in parentheses when they are nested in another
        /// operator.
        /// </summary>
        public override bool autoriseParentheses
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dessiner une opération bit à bit
        /// </summary>
        protected override Bitmap dessiner(bool _redessiner)
        {
            SizeF opSize = MeasureGraphics.MeasureString(nomFonction, Parametres.stackFont);
            Bitmap arg1 = arguments[0].getImage(_redessiner, false);
            Bitmap arg2 = arguments[1].getImage(_redessiner, false);
            // Both operands are aligned on the lower of their two baselines, so the combined image
            // takes the larger baseline.
            hauteurLigneBase = Math.Max(getArg(0).hauteurLigneBase, getArg(1).hauteurLigneBase);
            // The height is the part above the baseline plus the deepest part below it among the
            // operands.
            height = hauteurLigneBase + Math.Max(arg1.Height - getArg(0).hauteurLigneBase, arg2.Height - getArg(1).hauteurLigneBase);
            // The 4 extra pixels leave a gap on each side of the operator name.
            width = arg1.Width + (int)opSize.Width + arg2.Width + 4;

            Bitmap img = new Bitmap(width, height);
            Graphics idrw = initBackImg(img);
            idrw.DrawImage(arg1, 0, hauteurLigneBase - getArg(0).hauteurLigneBase);
            idrw.DrawString(nomFonction, Parametres.stackFont, Parametres.brushOp, arg1.Width + 2, hauteurLigneBase - (int)opSize.Height / 2);
            idrw.DrawImage(arg2, arg1.Width + (int)opSize.Width + 3, hauteurLigneBase - getArg(1).hauteurLigneBase);
            idrw.Dispose();
            return img;
        }
    }
    
    /// <summary>
    /// Opétateur Binaire AND : a&b
    /// </summary>
    public class and : OpBit
    {
        public and() : base() { }

        protected override double calculer()
        {
            // Both operands are truncated to long, so any fractional part is dropped before the
            // AND.
            return (long)getArg(0).getResultat() & (long)getArg(1).getResultat();
        }
    }
    
    /// <summary>
    /// Opérateur Binaire OR : a|b
    /// </summary>
    public class or : OpBit
    {
        public or() : base() { }
        /// <summary>
        /// OU binaire de a et b
        /// </summary>
        protected override double calculer()
        {
            return (long)getArg(0).getResultat() | (long)getArg(1).getResultat();
        }
    }
    /// <summary>
    /// Opérateur OU EXCLUSIF (XOR)
    /// </summary>
    public class xor : OpBit
    {
        public xor() : base() { }
        /// <summary>
        /// On fait un XOR
        /// </summary>
        protected override double calculer()
        {
            return (long)getArg(0).getResultat() ^ (long)getArg(1).getResultat();
        }
    }

    /// <summary>
    /// Opérateur Binaire  :  a&lt;&lt;n
    /// </summary>
    public class rleft : OpBit
    {
        /// <summary>
        /// Décalage à gauche
        /// </summary>
        public rleft() : base() { }
        /// <summary>
        /// Décalage de a de n bits vers la gauche
        /// </summary>
        protected override double calculer()
        {
            // The shift count is truncated to int; C# masks a long shift count to its low six
            // bits, so a count of 64 shifts by 0.
            return (long)getArg(0).getResultat() << (int)getArg(1).getResultat();
        }
    }	

    /// <summary>
    /// Opérateur Binaire  :  a>>n
    /// </summary>
    public class rright : OpBit
    {
        /// <summary>
        /// Décalage à droite
        /// </summary>
        public rright() : base() { }
        /// <summary>
        /// Décalage de a de n bits vers la droite
        /// </summary>
        protected override double calculer()
        {
            // This is an arithmetic shift, so negative values keep their sign bit.
            return (long)getArg(0).getResultat() >> (int)getArg(1).getResultat();
        }
    }
}
