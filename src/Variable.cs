/*
 * Represents a named reference to an operation stored in the shared Machine.variables table. The
 * value is looked up by name each time it is computed, so it follows later reassignments, and a
 * name missing from the table yields NaN. The node is drawn as its name, saved to XML as just that
 * name, and reports its own name plus those its content refers to.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;

namespace MyPocketCalc
{
	public class Variable:Operation
	{
		protected string nom;

		#region interface
		public override int nombreArguments { get { return 1; } }
		public override int priorite { get { return (int)ordrePriorite.variable; } }

		/// <summary>
		/// Stores the operation under the name, replacing any existing entry, so the last
		/// assignment wins.
		/// </summary>
		public Variable(Operation _operation, string _nom) {
			nom=_nom;
			if (Machine.variables.Contains(_nom)) Machine.variables.Remove(_nom);
			Machine.variables.Add(_nom, _operation);
			toujoursRecalculer=true;
		}

		/// <summary>
		/// Leaves the table untouched; the reference resolves to whatever is stored under the name
		/// when evaluated, or NaN if nothing is.
		/// </summary>
		public Variable(string _nom) {
			nom=_nom;
			toujoursRecalculer=true;
		}

		/// <summary>
		/// Constante's constructor chains here implicitly and sets nom itself.
		/// </summary>
		public Variable() {
		}
		#endregion

		public virtual Operation getContenu() {
			// A deleted name has no content left; like its value, it reads as NaN.
			if (!Machine.variables.ContainsKey(nom)) return new Nbr(Double.NaN);
			return (Operation)Machine.variables[nom];
		}

		protected override double calculer() {
			if (!Machine.variables.ContainsKey(nom))
				return Double.NaN;
			return ((Operation)Machine.variables[nom]).getResultat();
		}

		protected override Bitmap dessiner(bool _redessiner) {
			//calcul de la taille optimale de l'image
			SizeF sizeNom = MeasureGraphics.MeasureString(nom, Parametres.fontVarName);
			int longueur = (int)sizeNom.Width;
			int hauteur = (int)sizeNom.Height;
			Bitmap imgResult = new Bitmap(longueur, hauteur);
			Graphics g = initBackImg(imgResult);
			g.DrawString(nom, Parametres.fontVarName, Parametres.brushVarName, 0, 0);
			// The baseline sits at half the text height.
			hauteurLigneBase = (int)(sizeNom.Height / 2);
			g.Dispose();
			return imgResult;
		}

		#region interface Machine
		/// <summary>
		/// Only the name goes into the element; the referenced operation is not written here.
		/// </summary>
		public override void writeToXML(XmlTextWriter xWriter) {
			xWriter.WriteStartElement(GetType().Name);
			xWriter.WriteAttributeString("n", nom);
			xWriter.WriteEndElement();
		}
		#endregion

		public override void getNomVariablesSousJacentes(ArrayList _listeNoms) {
			// The name is added before recursing into its content, and nothing filters repeats, so
			// a name reached twice appears twice.
			_listeNoms.Add(nom);
			getContenu().getNomVariablesSousJacentes(_listeNoms);
		}
	}
}
