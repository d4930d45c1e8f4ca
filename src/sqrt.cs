using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyPocketCalc {
	/// <summary>
	///  square root operator.
	/// </summary>
	public class sqrt : Operation {
		public override int nombreArguments
		{
			get { return 1; }
		}
		public override int priorite {
			get{ return 13; }
		}

		public sqrt() : base()
		{}

		#region operations de la classe Operation	

		/// <summary>
		/// Performs the effective evaluation for this operation.
		/// </summary>
		protected override double calculer() {
			// Pow with 0.5 gives NaN for negative input, which formatNombre shows as "Undefined".
			return Math.Pow(this.getArg(0).getResultat(), 0.5);
		}
		
		/// <summary>
		/// Performs the effective drawing for this operation.
		/// </summary>
		protected override Bitmap dessiner(bool _redessiner) {
			Bitmap imgArg0 = arguments[0].getImage(_redessiner, false);

			height = imgArg0.Height + 2;
			// Five extra pixels of width and two of height make room for the radical and its top
			// bar.
			width = imgArg0.Width + 5; 
			hauteurLigneBase = getArg(0).hauteurLigneBase + 2;

			Bitmap imgBmpOrigin = new Bitmap(this.width, this.height);
			Graphics g = initBackImg(imgBmpOrigin);
			
			g.DrawImage(imgArg0, 4, 2);
			
			/* la racine carre est un V inverse et symetrique avec 2 traits rectilignes... */
			g.DrawLine(Operation.LinePen, 0, height - 5, 2, height);
			g.DrawLine(Operation.LinePen, 2, height - 1, 2, 0);			
			g.DrawLine(Operation.LinePen, 2, 0, width, 0);

			g.Dispose();
			return imgBmpOrigin;
		}
		#endregion
	}
}
