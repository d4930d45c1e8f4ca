/*
 * Defines named, fixed values kept in the shared Machine.constantes table rather than in
 * Machine.variables. Each constructor call stores its operation under the name, replacing any
 * earlier entry, and every read looks the name up again, so the value returned is whatever was
 * registered last under that name. initialiserConstantes registers the four built-in entries.
 */
using System;
using System.Collections;

namespace MyPocketCalc
{
	public class Constante:Variable
	//*********************************************************
	//classe pour la bibliothèque de l'utilisateur
	//*********************************************************
	{
		public static void initialiserConstantes() {
			new Constante(new Nbr(Math.PI),		"π");
			new Constante(new Nbr(Math.E),		"e");
			new Constante(new Nbr(6.0221367e23), "NA");
			new Constante(new Nbr(299792458.0), "c");
		}

		public Constante(Operation _operation, string _nom) {
			nom=_nom;
			// Removing first means registering an existing name again replaces its entry instead
			// of adding a second one.
			if (Machine.constantes.Contains(_nom)) Machine.constantes.Remove(_nom);
			Machine.constantes.Add(_nom, _operation);
			// Unlike Variable, which sets this flag true.
			toujoursRecalculer=false;
		}

		public override Operation getContenu() {
			return (Operation)Machine.constantes[nom];
		}

		public override double getResultat() {
				return ((Operation)Machine.constantes[nom]).getResultat();
		}

		protected override double calculer() {
			return ((Operation)Machine.constantes[nom]).getResultat();
		}

		/// <summary>
		/// Unlike Variable's override, neither this name nor its content's names are added.
		/// </summary>
		public override void getNomVariablesSousJacentes(ArrayList _listeNoms) {
			//Ne fait rien, car les constantes ne seront jamais sauvegardées sur le disque.
		}
	}
}
