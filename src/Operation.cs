/*
 * Base for expression nodes that compute a double from their arguments and push it on a Pile.
 * getResultat caches calculer's value after the first call unless toujoursRecalculer is set, which
 * endOfInit inherits from any argument; the result image in nbrResultat is cached the same way.
 */
using System;
using System.Collections;
using System.Drawing;

namespace MyPocketCalc
{
	public abstract class Operation : Objet
	{
		public static Font police = Parametres.stackFont;
		static Bitmap bTempMesure = new Bitmap(1, 1);
		public static Graphics MeasureGraphics = Graphics.FromImage(bTempMesure);
		public static Pen LinePen = Parametres.penOp;

		protected NbrResultat nbrResultat;

		public int hauteurLigneBase = 0;
		public short offsetXAffichagePile = 1;

		private bool nonCalcule = true;
		protected bool toujoursRecalculer = false;


		public abstract int priorite { get; } // priorité de l'opérateur
		protected abstract double calculer();
		public virtual bool autoriseParentheses { get { return false; } }

		private double valeur = 0;
		
		public Operation()
		{
		}
		public override void endOfInit()
		{
			determineToujoursRecalculer();
		}

		public override void Dispose(bool disposing)
		{
			if (nbrResultat != null) nbrResultat.Dispose();
			base.Dispose (disposing);
		}

		public Operation getArg(int i)
		{
			return (Operation)arguments[i];
		}
		public void determineToujoursRecalculer()
		{
			// ORs into the existing flag, so it can be set here but never cleared; it reads the
			// arguments, so it must run after they are assigned.
			for(int i = 0; i < nombreArguments; i++)
				toujoursRecalculer = (toujoursRecalculer || getArg(i).toujoursRecalculer);
		}
		protected Operation ajouterParentheses(Objet o)
		{
			if(o is Operation)
			{
				Operation arg = ((Operation)o);
				// Example: a Division argument (priority 14) under a parent of priority 14 or more
				// is wrapped in Parentheses; an argument that disallows them is returned as is.
				if (arg.autoriseParentheses && priorite >= arg.priorite)
					return new Parentheses(arg);
				return arg;
			}
			// Anything that is not an Operation becomes a NaN number.
			return new Nbr(Double.NaN);
		}

		public override void execute(Pile _pile)
		{
			_pile.Push(getResultat());
		}

		public virtual double getResultat()
		{
			if (nonCalcule || toujoursRecalculer)
			{
				valeur = calculer();
				nonCalcule = false;
			}
			return valeur;
		}

		public virtual void getNomVariablesSousJacentes(System.Collections.ArrayList _listeNoms)
		{
			for(int i = 0 ; i < nombreArguments ; i++)
				getArg(i).getNomVariablesSousJacentes(_listeNoms);
		}
		protected override void CloneSpecifique()
		{
			base.CloneSpecifique ();
			offsetXAffichagePile = 0;
			// The copy draws its own result image; the original's is released with the original.
			nbrResultat = null;
		}
		public virtual Bitmap getImageResultat(bool _redessiner)
		{
			// When recomputation is forced, the old image is disposed and rebuilt from a fresh
			// result on every call.
			if (nbrResultat != null && toujoursRecalculer) nbrResultat.Dispose();
			if (nbrResultat == null || toujoursRecalculer) nbrResultat = new NbrResultat(getResultat());
			return nbrResultat.getImage(_redessiner, true);
		}
	}
}
