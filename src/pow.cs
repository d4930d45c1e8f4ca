/*
 * Power operator node: it computes argument 0 raised to argument 1 with Math.Pow, and draws the
 * exponent image raised above the right end of the base image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyPocketCalc {
	/// <summary>
	/// Power operator.
	/// </summary>
	public class pow : Operation {

		public override int nombreArguments
		{
			get { return 2; }
		}

		public override bool autoriseParentheses
		{
			get{return true;}
		}

		public override int priorite {
			get{ return 14; }
		}
			
		public pow() : base()
		{
		}

		#region operations de la classe Operation
		public override void endOfInit() {
			// The base argument is replaced by the result of ajouterParentheses before
			// base.endOfInit runs, so later steps see the replaced argument.
			arguments[0] = ajouterParentheses(arguments[0]);
			base.endOfInit();
		}

		/// <summary>
		/// Performs the effective evaluation for this operation.
		/// </summary>
		protected override double calculer() {
			return Math.Pow(this.getArg(0).getResultat(), this.getArg(1).getResultat());
		}
		
		/// <summary>
		/// Performs the effective drawing for this operation.
		/// </summary>
		protected override Bitmap dessiner(bool _redessiner) {
			Bitmap imgArg0 = arguments[0].getImage(_redessiner, false);
			Bitmap imgArg1 = arguments[1].getImage(_redessiner, false);

			height = imgArg0.Height + imgArg1.Height;
			width = imgArg0.Width + imgArg1.Width ; 
			// Baseline is counted from the top, so it is shifted down by the exponent's height;
			// for example, an exponent 10 px tall over a base whose baseline is 8 gives 18.
			hauteurLigneBase = imgArg1.Height + getArg(0).hauteurLigneBase;

			Bitmap imageOrigine = new Bitmap(this.width, this.height);
			Graphics g = initBackImg(imageOrigine);
			
			g.DrawImage(imgArg0, 0, imgArg1.Height);
			// The exponent starts one pixel left of the base's right edge, so the two images
			// overlap by one column.
			g.DrawImage(imgArg1, imgArg0.Width - 1, 0);

			g.Dispose();
			return imageOrigine;
		}
		#endregion
	}
}
