using System;
using System.Drawing;

namespace MyPocketCalc
{
    /// <summary>
    /// Classe Commune à toutes les fonctions sous la forme nomFonction(arg).
    /// Les parenthèses sont donc automatiquement rajoutées.
    /// </summary>
    public abstract class OperationClassique1Arg : Operation
    {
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

        public override int nombreArguments { get { return 1; } }
        /// <summary>
        /// Priorité 1 comme pour le cas général
        /// </summary>
        public override int priorite { get { return 1; } }
        /// <summary>
        /// Comme c'est le cas général le constructeur sans argument est hérité de base
        /// </summary>
        public OperationClassique1Arg() : base() { }

        /// <summary>
        /// On ajoute les parenthèses
        /// </summary>
        protected override Bitmap dessiner(bool _redessiner)
        {
            SizeF opSize = MeasureGraphics.MeasureString(nomFonction, Parametres.stackFont);
            Bitmap arg = arguments[0].getImage(_redessiner, false);
            // The height is the taller of the name and the argument.
            height = (int)Math.Max(opSize.Height, arg.Height);
            // The 8 pixels cover two parenthesis strokes, each drawn 2 pixels wide with a 1-pixel
            // gap.
            width = (int)(opSize.Width + arg.Width + 8);
            // Only the argument's baseline counts, since the name is centred on it.
            hauteurLigneBase = getArg(0).hauteurLigneBase;

            Bitmap img = new Bitmap(width, height);
            Graphics igraphics = initBackImg(img);
            igraphics.DrawString(nomFonction, Parametres.stackFont, Parametres.brushOp, 0, hauteurLigneBase - (int)opSize.Height / 2);
            // The left parenthesis is a vertical stroke with two short slanted ends.
            igraphics.DrawLine(LinePen, (int)opSize.Width, 2, (int)opSize.Width, height - 3);
            igraphics.DrawLine(LinePen, (int)opSize.Width, 2, (int)opSize.Width + 2, 0);
            igraphics.DrawLine(LinePen, (int)opSize.Width, height - 3, (int)opSize.Width + 2, height - 1);
            // The argument is drawn at the top, not shifted to a baseline; this matches the
            // baseline taken from the argument itself.
            igraphics.DrawImage(arg, (int)opSize.Width + 4, 0);
            igraphics.DrawLine(LinePen, width - 1, 2, width - 1, height - 3);
            igraphics.DrawLine(LinePen, width - 1, 2, width - 3, 0);
            igraphics.DrawLine(LinePen, width - 1, height - 3, width - 3, height - 1);
            igraphics.Dispose();
            return img;
        }
    }

    /// <summary>
    /// Opérateur Logique NOT (~)
    /// </summary>
    public class not : OperationClassique1Arg
    {
        public not() : base() { }
        protected override double calculer()
        {
            // The argument is truncated to long, and every bit is flipped; e.g. 5 gives -6.
            return ~(long)getArg(0).getResultat();
        }
    }
}
