/*
 * Computes the absolute value of its single argument and draws it as the argument's image framed
 * by a vertical line on each side.
 */
using System;
using System.Drawing;

namespace MyPocketCalc
{
	public class abs:Operation
	//*********************************************************
	//classe svaleur absolue
	//*********************************************************
	{
		#region interface
		public override int nombreArguments { get { return 1; } }
		public override int priorite { get { return (int)ordrePriorite.valeurAbsolue; } }
		#endregion

		protected override double calculer() {
			return Math.Abs(getArg(0).getResultat());
		}

		protected override Bitmap dessiner(bool _redessiner) {
			Bitmap imgArg = arguments[0].getImage(_redessiner, false);
			// Adds a 2-pixel margin on every side, e.g. a 30×12 argument gives a 34×16 image with
			// the argument at (2,2) and the baseline shifted down by 2.
			int hauteur = imgArg.Height + 4;
			int longueur = imgArg.Width + 4;
			hauteurLigneBase = getArg(0).hauteurLigneBase + 2;
			Bitmap imgResult = new Bitmap(longueur, hauteur);
			Graphics g = initBackImg(imgResult);
			g.DrawImage(imgArg, 2, 2);
			//traçage des "tirets" à gauche et droite de l'argument
			g.DrawLine(LinePen, 0, 0, 0, hauteur);
			// The last column index is longueur - 1, so the right bar stays inside the bitmap.
			g.DrawLine(LinePen, longueur - 1, 0, longueur - 1, hauteur);
			g.Dispose();
			return imgResult;
		}
	}
}
