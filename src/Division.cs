/*
 * Divides the first argument's result by the second's and draws the quotient as a stacked
 * fraction, with the numerator centred above a rule and the denominator centred below it; the
 * value is cached through Operation's getResultat.
 */
using System;
using System.Drawing;

namespace MyPocketCalc
{
	public class Division : Operation
	{
		public override int nombreArguments
		{
			get { return 2; }
		}

		public override int priorite
		{
			get { return 14 ; }
		}
		/// <summary>
		/// Allowing parentheses lets ajouterParentheses wrap a division argument whose parent has
		/// priority 14 or more, such as another division.
		/// </summary>
		public override bool autoriseParentheses
		{
			get { return true; }
		}

		///////////////////////////////////////////////////////
		/////////////////////PUBLIC////////////////////////////
		/*****************************************************
		Constructeur
		*****************************************************/
		public Division()
		{
		}

		/*****************************************************
		la méthode la plus IMPORTANTE de la classe :
		fourni la valeur écrite dans le bitmap représentant l'opération
		*****************************************************/		
		protected override double calculer()
		{
			return getArg(0).getResultat() / getArg(1).getResultat();
		}

		/*****************************************************
		Dessine l'opération
		*****************************************************/
		protected override Bitmap dessiner(bool _redessiner)
		{
			Bitmap numerateur = arguments[0].getImage(_redessiner, false);
			Bitmap denominateur = arguments[1].getImage(_redessiner, false);

			// For a 20x10 numerator over a 30x12 denominator: height 25, width 36, rule at y 11,
			// numerator at x 8, denominator at x 3, y 13, leaving a one-pixel gap either side of
			// the rule.
			height = numerateur.Height + denominateur.Height + 3;
			width = Math.Max(numerateur.Width, denominateur.Width) + 6;

			hauteurLigneBase = 1 + numerateur.Height;

			Bitmap b = new Bitmap(width, height);

			Graphics bg = initBackImg(b);

			
			bg.DrawImage(numerateur, (width - numerateur.Width) / 2, 0);
			bg.DrawLine(LinePen, 0, hauteurLigneBase, width, hauteurLigneBase);
			bg.DrawImage(denominateur, (width - denominateur.Width) / 2, 3 + numerateur.Height);

			bg.Dispose();
			return b;
		}
	}
}
