using System.Drawing;

namespace MyPocketCalc {
	/// <summary>
	/// Denote a parenthesed operation.
	/// </summary>
	public class Parentheses : Operation {
		public override int nombreArguments
		{
			get { return 1; }
		}
		public override int priorite {
			get{ return 15; }
		}

		public Parentheses() : base()
		{}

		public Parentheses(Operation o) : base()
		{
			setArg(0, o);
		}

		#region op√©rations de la classe Operation
		/// <summary>
		/// Performs the effective evaluation.
		/// </summary>
		protected override double calculer() {
			return getArg(0).getResultat();
		}

		/// <summary>
		/// Performs the effective drawing.
		/// </summary>
		protected override Bitmap dessiner(bool _redessiner) {
			Bitmap img = arguments[0].getImage(_redessiner, false);
			height = img.Height;
			// Eight extra pixels give room for the two parenthesis glyphs, which sit in the first
			// and last columns of that margin.
			width = img.Width + 8;
			// The baseline is the inner expression's, so the brackets don't shift alignment with
			// neighbours.
			hauteurLigneBase = getArg(0).hauteurLigneBase;

			Bitmap imgBmpOrigin = new Bitmap(width, height);
			Graphics g = initBackImg(imgBmpOrigin);
			
			// Drawing of the two parentheses
			Symbols.DrawLeftParenthesis(LinePen, g, 0, 0, 1, height);
			// The inner image starts at x=4, leaving the parenthesis drawn at x=0 clear.
			g.DrawImage(img, 4, 0);
			Symbols.DrawRightParenthesis(LinePen, g, width - 3, 0, 1, height);

			g.Dispose();
			return imgBmpOrigin;
		}
		#endregion
	}
}
