using System;
using System.Windows.Forms;

namespace MyPocketCalc
{
	/// <summary>
	/// Class permettant d'afficher un message d'erreur
	/// </summary>
	public class Erreur
	{
		public enum ERR
		{
			No_error = 0,
			Too_few_arguments,
			Bad_argument_type,
			Divide_by_zero,
			Undefined_variable_name,
			Undefined_constant_name,
			A_constant_with_the_same_name_exists,
			Circular_variable_definition,
		}
		public Erreur()
		{
		}
		
		/// <summary>
		/// Divide_by_zero with suffix " here" gives "Divide by zero here!".
		/// </summary>
		public static void afficherErreur(ERR e, string _suffixe)
		{
			afficherErreur(e.ToString().Replace('_',' ') + _suffixe + "!");
		}
		
		public static void afficherErreur(ERR e) // affiche un message d'erreur prédéfini ERR en anglais
		{
			afficherErreur(e, "");
		}
		
		public static void afficherErreur(string messageErreur) // affiche un message d'erreur en anglais
		{
			afficherErreur(messageErreur, "Error");
		}
		
		/// <summary>
		/// Every message uses a single OK button and the hand icon.
		/// </summary>
		public static void afficherErreur(string message, string titre) // affiche un message d'erreur personnalisé
		{
			MessageBox.Show(message,titre, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
		}
	}
}
