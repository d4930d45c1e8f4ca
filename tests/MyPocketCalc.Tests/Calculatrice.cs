using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MyPocketCalc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyPocketCalc.Tests
{
	/// <summary>
	/// Runs Machine.Main as the program does, in the test's folder, and clicks through the open
	/// window: each step runs when the program is idle, on the window then in front.
	/// </summary>
	public static class Calculatrice
	{
		public static string Dossier = AppDomain.CurrentDomain.BaseDirectory;
		public static string FichierPile = Path.Combine(Dossier, "MPCStack.xml");
		public static string FichierConfig = Path.Combine(Dossier, "MPCConfig.xml");
		public static string Sep = Parametres.separateurDecimal;

		/// <summary>A first start: no saved settings, stack nor variables.</summary>
		public static void Nouvelle(params Action<Form>[] etapes)
		{
			File.Delete(FichierPile);
			File.Delete(FichierConfig);
			Machine.variables.Clear();
			Parametres.stackBase = 10;
			Parametres.degreeAngleMode = false;
			Parametres.numberFormat = "STD";
			Parametres.decimalPlaces = 6;
			Parametres.stackFontSize = 10;
			Parametres.stackPCHeight = 54;
			Parametres.stackBackColor = Color.White;
			Lancer(etapes);
		}

		/// <summary>Starts Machine.Main again on what the last run saved.</summary>
		public static void Lancer(params Action<Form>[] etapes)
		{
			// Parametres.init makes the config file name absolute, once per process.
			typeof(Parametres).GetField("nomFichierParametres", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, "MPCConfig.xml");
			Queue<Action<Form>> reste = new Queue<Action<Form>>(etapes);
			Exception erreur = null;
			EventHandler auRepos = null;
			auRepos = delegate
			{
				Form devant = Form.ActiveForm ?? Application.OpenForms[Application.OpenForms.Count - 1];
				try
				{
					if (erreur == null && reste.Count > 0) { reste.Dequeue()(devant); return; }
				}
				catch (Exception e) { erreur = e; }
				Application.Idle -= auRepos;
				Application.OpenForms[0].Close();
			};
			Thread programme = new Thread(delegate()
			{
				Application.Idle += auRepos;
				try { Machine.Main(); }
				catch (Exception e) { erreur = erreur ?? e; }
				finally { Application.Idle -= auRepos; }
			});
			programme.SetApartmentState(ApartmentState.STA);
			programme.Start();
			Assert.True(programme.Join(60000), "the program did not end");
			if (erreur != null) throw new Exception("step failed", erreur);
		}

		public static Pile LaPile { get { return Machine.getPile(); } }

		public static Operation Sommet { get { return (Operation)LaPile.Peek(); } }

		/// <summary>Clicks the keys of the window, named by their labels.</summary>
		public static Action<Form> Touches(params string[] libelles)
		{
			return delegate(Form f)
			{
				foreach (string libelle in libelles) Touche(f, libelle).PerformClick();
			};
		}

		public static Button Touche(Form f, string libelle)
		{
			foreach (Control c in f.Controls)
				if (c is Button && c.Text == libelle) return (Button)c;
			throw new ArgumentException("no key " + libelle);
		}

		/// <summary>Opens the menus along the path, as the stylus does, and clicks the last.</summary>
		public static Action<Form> Menu(params string[] chemin)
		{
			return f => Ouvrir(f, chemin).PerformClick();
		}

		public static MenuItem Ouvrir(Form f, params string[] chemin)
		{
			Menu parent = f.Menu;
			MenuItem item = null;
			foreach (string texte in chemin)
			{
				item = null;
				foreach (MenuItem m in parent.MenuItems)
					if (m.Text == texte) item = m;
				Assert.True(item != null, "no menu " + texte);
				typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(item, new object[] { EventArgs.Empty });
				parent = item;
			}
			return item;
		}

		public static Action<Form> Vaut(double valeur)
		{
			return f => Assert.Equal(valeur, Sommet.getResultat(), 12);
		}

		public static T Champ<T>(object o, string nom)
		{
			return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>Calls a protected event raiser of a control, as the device's input does.</summary>
		public static void Evenement(Control c, string methode, EventArgs e)
		{
			typeof(Control).GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
		}

		/// <summary>Sends a key message as the message loop does: the control's own handling runs unless pre-processing used it.</summary>
		public static void Envoyer(Control c, int message, Keys touche)
		{
			Message m = Message.Create(c.Handle, message, (IntPtr)touche, IntPtr.Zero);
			if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
				typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
		}

		public static string Enregistre()
		{
			return File.ReadAllText(FichierPile);
		}
	}
}
