/*
 * Drives each job of the calculator through its window: start-up restoring state, number entry,
 * arithmetic and scientific keys, the Func, Stack, Const and Vars menus, the variable and options
 * dialogs, help, exit with saving, and moving through the stack. Calculatrice runs one step per
 * idle turn of the program's message loop. Several tests let a run end and then read the stack or
 * settings files it wrote, or start again with Lancer to see what is read back.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyPocketCalc;
using Xunit;
using static MyPocketCalc.Tests.Calculatrice;

namespace MyPocketCalc.Tests
{
	/// <summary>One test a job of the calculator, started as Machine.Main starts it.</summary>
	public class TravauxTests
	{
		[Fact]
		public void Demarrage()
		{
			// Saves a Variable x = 5 under a 2, with Hex base in the settings; the two lines after
			// clear memory so the next run must read them back.
			Nouvelle(Touches("5"), Menu("Vars", "Store to", "x"), Touches("2", "OK"), Menu("Stack", "Base", "Hex"));
			Parametres.stackBase = 10;
			Machine.variables.Clear();
			Lancer(f =>
			{
				Assert.IsType<CalculatricePPC>(f);
				Assert.Equal(16, Parametres.stackBase);
				Assert.Equal(Math.PI, Machine.getConstante("π").getResultat());
				Assert.Equal(5.0, Machine.getVariable("x").getResultat());
				Assert.Equal(2, LaPile.Count);
				Assert.Equal(2.0, Sommet.getResultat());
			});
			// Numbers saved under their own class names are read back too.
			File.WriteAllText(FichierPile, "<Data><Stack><NombreSaisi v=\"5\" /><NbrResultat v=\"7\" /></Stack></Data>");
			// The number written last in the file comes first in the array, so 7 is on top.
			Lancer(f => Assert.Equal(new[] { 7.0, 5.0 }, LaPile.ToArray().Select(o => ((Operation)o).getResultat())));
		}

		[Fact]
		public void SaisieDesNombres()
		{
			// +/- before E negates the mantissa and after E the exponent. Two backspaces take off
			// 2 and the exponent's minus, so 3 gives -12.5E3 = -12500. The first OK commits the
			// number, the second duplicates it, and << drops the copy.
			Nouvelle(Touches("1", "2", Sep, "5", "+/-", "E", "2", "+/-"),
				f => Assert.Equal("-12" + Sep + "5E-2", LaPile.chaineNombreEnCoursDeSaisi),
				Touches("<<", "<<", "3"), Vaut(-12500),
				Touches("OK"), f => Assert.False(LaPile.isNbEnCoursDeSaisie), Vaut(-12500),
				Touches("OK"), f => Assert.Equal(2, LaPile.Count),
				Touches("<<"), f => Assert.Single(LaPile),
				// The dropped copy, once collected, leaves the image of the item it was copied from.
				f => { GC.Collect(); GC.WaitForPendingFinalizers(); }, f => LaPile.getImage(false),
				// The copy has arguments of its own.
				Touches("+/-", "OK"), f => Assert.NotSame(((Operation)LaPile.ToArray()[1]).getArg(1), Sommet.getArg(1)));
		}

		[Fact]
		public void Arithmetique()
		{
			// Computes ((7-4)*3)/2 = 4.5. In the saved stack the subtraction sits in Parentheses
			// under the multiplication.
			Nouvelle(Touches("7", "OK", "4", "-", "3", "*", "2", "/"), Vaut(4.5));
			Assert.Contains("<Division><mul><Parentheses><sub><Nbr v=\"7\" /><Nbr v=\"4\" /></sub></Parentheses><Nbr v=\"3\" /></mul><Nbr v=\"2\" /></Division>", Enregistre());
		}

		[Fact]
		public void ToucheScientifiques()
		{
			Tuple<string, Func<double, double>>[] touches = {
				Tuple.Create<string, Func<double, double>>("sin", Math.Sin),
				Tuple.Create<string, Func<double, double>>("cos", Math.Cos),
				Tuple.Create<string, Func<double, double>>("tan", Math.Tan),
				Tuple.Create<string, Func<double, double>>("1/x", v => 1 / v),
				Tuple.Create<string, Func<double, double>>("√", Math.Sqrt),
				Tuple.Create<string, Func<double, double>>("x²", v => v * v),
				Tuple.Create<string, Func<double, double>>("e^x", Math.Exp),
				Tuple.Create<string, Func<double, double>>("ln", Math.Log),
				Tuple.Create<string, Func<double, double>>("Log", Math.Log10) };
			// Starting from 0.5, each key works on the result of the one before, so a single
			// expression grows on the stack.
			Nouvelle(Touches("0", Sep, "5"), f =>
			{
				double v = 0.5;
				foreach (Tuple<string, Func<double, double>> t in touches)
				{
					Touche(f, t.Item1).PerformClick();
					v = t.Item2(v);
					// Compared to 12 decimal places.
					Assert.Equal(v, Sommet.getResultat(), 12);
				}
				Touches("3", "y^x")(f);
				Assert.Equal(Math.Pow(v, 3), Sommet.getResultat(), 12);
				// Each function replaced the top, so one item is left.
				Assert.Single(LaPile);
			});
		}

		[Fact]
		public void Echange()
		{
			// After swap, the 1 is on top and the 2 is below it.
			Nouvelle(Touches("1", "OK", "2", "swap"), Vaut(1),
				f => Assert.Equal(2.0, ((Operation)LaPile.ToArray()[1]).getResultat()));
		}

		[Fact]
		public void MenuFunc()
		{
			// A chain on one stack: 6 xor 3 = 5, 5! = 120, |-7| = 7, 120 mod 7 = 1, max(1, asin
			// 0.5) = 1, floor(tanh 1) = 0, min(0, rand) = 0, and at the end max(1/(2/3), 2^3) =
			// max(1.5, 8) = 8.
			Nouvelle(Touches("6", "OK", "3"), Menu("Func", "BitWise", "xor"), Vaut(5),
				Menu("Func", "Misc", "!"), Vaut(120),
				Touches("7", "+/-"), Menu("Func", "Misc", "|x|"), Vaut(7),
				Menu("Func", "Misc", "mod"), Vaut(1),
				Touches("0", Sep, "5"), Menu("Func", "Trigonometric", "asin"), Vaut(Math.Asin(0.5)),
				Menu("Func", "Misc", "max"), Vaut(1),
				Menu("Func", "Hyperbolic", "tanh"), Vaut(Math.Tanh(1)),
				Menu("Func", "Misc", "floor"), Vaut(0),
				Menu("Func", "Misc", "rand"),
				f =>
				{
					Assert.InRange(Sommet.getResultat(), 0, 0.999999999);
					// rand is drawn as its name and an empty pair of parentheses.
					SizeF nom = Operation.MeasureGraphics.MeasureString("rand", Parametres.stackFont);
					// Six pixels or more are left for the parentheses beside the name.
					Assert.True(Sommet.getImage(true, false).Width >= nom.Width + 6);
				},
				Menu("Func", "Misc", "min"), Vaut(0),
				Menu("Func", "Misc", "ceiling"), Vaut(0),
				Touches("1", "OK", "2", "OK", "3", "/", "/", "2", "OK", "3", "y^x"), Menu("Func", "Misc", "max"), Vaut(8),
				f =>
				{
					// The fraction, aligned on the power's lower baseline, is not cut at the bottom.
					int hauteur = Sommet.getImage(true, false).Height;
					Operation fraction = Sommet.getArg(0);
					// The fraction's top lies at the gap between the two baselines; its bottom
					// must fall within the power's image.
					Assert.InRange(Sommet.hauteurLigneBase - fraction.hauteurLigneBase + fraction.getImage(false, false).Height, 0, hauteur);
				});
		}

		[Fact]
		public void MenuStack()
		{
			// ->numeric turns the expression 1+2 into a plain Nbr 3. Then 255 prints as ffh in
			// Hex. sin 90 is taken in radians, gives 1 in degrees, and goes back on the switch.
			Nouvelle(Touches("1", "OK", "2", "+"), Menu("Stack", "->numeric"),
				f => Assert.IsType<Nbr>(Sommet), Vaut(3),
				Touches("2", "5", "5", "OK"), Menu("Stack", "Base", "Hex"),
				f => Assert.Equal("ffh", new NbrResultat(Sommet.getResultat()).toChaine()),
				Menu("Stack", "Base", "Dec"),
				Touches("9", "0", "sin"), Vaut(Math.Sin(90)),
				Menu("Stack", "Angle", "Degree"), Vaut(1),
				Menu("Stack", "Angle", "Radian"), Vaut(Math.Sin(90)),
				// Clear... asks first; the clear itself is the same call without the question.
				f => { Machine.effacerPile(false); Assert.Empty(LaPile); });
		}

		[Fact]
		public void MenuConst()
		{
			// Each constant is pushed as a Constante holding its fixed value.
			Nouvelle(Menu("Const", "π"), Vaut(Math.PI), f => Assert.IsType<Constante>(Sommet),
				Menu("Const", "e"), Vaut(Math.E),
				Menu("Const", "NA"), Vaut(6.0221367e23),
				Menu("Const", "c"), Vaut(299792458.0));
		}

		[Fact]
		public void MenuVars()
		{
			// Store to leaves y as a Variable on top. Vars then y pushes that reference again,
			// Recall swaps it for its content 1+2, and y becomes the first of the recent names.
			Nouvelle(Touches("1", "OK", "2", "+"), Menu("Vars", "Store to", "y"),
				f => Assert.IsType<Variable>(Sommet), Vaut(3),
				Touches("<<"), Menu("Vars", "y"),
				f => Assert.IsType<Variable>(Sommet),
				Menu("Vars", "Recall"),
				f => Assert.IsType<add>(Sommet), Vaut(3),
				f => Assert.Equal("y", Machine.nomLastVariables[0]));
		}

		[Fact]
		public void GestionDesVariables()
		{
			Nouvelle(Touches("4", "2"), f =>
			{
				// Store with name z keeps the typed 42 and disposes of the dialog.
				FormGestionVariables g = new FormGestionVariables();
				g.Show();
				TextBox nom = Champ<TextBox>(g, "nomVariable");
				nom.Text = "z";
				Touche(g, "Store").PerformClick();
				Assert.True(g.IsDisposed);
				Assert.Equal(42.0, Machine.getVariable("z").getResultat());

				Touches("7")(f);
				g = new FormGestionVariables();
				g.Show();
				nom = Champ<TextBox>(g, "nomVariable");
				// Picking the first entry fills in the name and draws a preview of the content.
				Champ<ListBox>(g, "listNomsVariables").SelectedIndex = 0;
				Assert.Equal("z", nom.Text);
				Assert.NotNull(Champ<PictureBox>(g, "picContent").Image);
				Touche(g, "Push").PerformClick();
				Assert.IsType<Variable>(Sommet);
				// The number being typed was committed, so the next key does not drop z.
				Assert.False(LaPile.isNbEnCoursDeSaisie);

				g = new FormGestionVariables();
				g.Show();
				Champ<TextBox>(g, "nomVariable").Text = "z";
				// Recall pushes the content of z, a Nbr, not a reference.
				Touche(g, "Recall").PerformClick();
				Assert.IsType<Nbr>(Sommet);

				g = new FormGestionVariables();
				g.Show();
				Champ<TextBox>(g, "nomVariable").Text = "z";
				// Delete empties the list but leaves the dialog open, so it is closed by hand.
				Touche(g, "Delete").PerformClick();
				Assert.False(Machine.variables.ContainsKey("z"));
				Assert.Empty(Champ<ListBox>(g, "listNomsVariables").Items);
				g.Close();
				// z, deleted, is still on the stack and can be stored under another name.
				Touches("<<")(f);
				// After dropping the Nbr, the Variable z is on top, and storing it as w succeeds.
				Assert.True(Machine.storeVariable("w"));
			});
		}

		[Fact]
		public void Options()
		{
			// A skin file in the test folder with two colours, which the asserts below expect as
			// blue and green.
			File.WriteAllText(Path.Combine(Dossier, "Bleu.skn"), "<Parametres stackBackColor=\"-16776961\" okKeyBackColor=\"-16744448\" />");
			Nouvelle(f =>
			{
				FormParametres o = new FormParametres();
				o.Show();
				Champ<RadioButton>(o, "rbFmtFix").Checked = true;
				// The label follows the track bar.
				Champ<TrackBar>(o, "trackBarDecimalPlaces").Value = 2;
				Assert.Equal("2", Champ<Label>(o, "labelNbDec").Text);
				Assert.NotNull(Champ<PictureBox>(o, "apercuNbFmt").Image);
				Champ<NumericUpDown>(o, "numFontSize").Value = 12;
				Champ<NumericUpDown>(o, "numWinHeight").Value = 40;
				ComboBox skins = Champ<ComboBox>(o, "comboSkinList");
				skins.SelectedItem = "Bleu.skn";
				// A drop-down list, as on the device: a typed letter leaves the choice the Closing applies.
				Envoyer(skins, 0x102, (Keys)'x');
				o.Close();
			});
			// These hold only after the run has ended, once the dialog's settings are applied: FIX
			// with two decimals prints 1234.5 with a group separator.
			Assert.Equal("FIX", Parametres.numberFormat);
			Assert.Equal("1" + Parametres.formatNombre.NumberGroupSeparator + "234" + Sep + "50", new NbrResultat(1234.5).toChaine());
			Assert.Equal(12, Parametres.stackFontSize);
			Assert.Equal(40, Parametres.stackPCHeight);
			Assert.Equal(Color.Blue.ToArgb(), Parametres.stackBackColor.ToArgb());
			Assert.Equal(Color.Green.ToArgb(), Parametres.okKeyBackColor.ToArgb());
			File.Delete(Path.Combine(Dossier, "Bleu.skn"));
		}

		[Fact]
		public void APropos()
		{
			// About only shows a message box, which a test may not open: its entry is checked.
			Nouvelle(f => Assert.Equal(new[] { "Help", "About...", "Options...", "Exit" },
				Ouvrir(f, "File").MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray()));
		}

		[Fact]
		public void Aide()
		{
			// A fake device root where Windows/peghelp.exe is a shell script that writes its first
			// argument to lu.txt. It writes through a .tmp file and mv, so the poll never reads
			// half a file.
			string racine = Path.Combine(Dossier, "racine");
			Directory.CreateDirectory(Path.Combine(racine, "Windows"));
			string visionneuse = Path.Combine(racine, "Windows", "peghelp.exe");
			string lu = Path.Combine(racine, "lu.txt");
			File.Delete(lu);
			File.WriteAllText(visionneuse, "#!/bin/sh\nprintf '%s' \"$1\" > " + lu + ".tmp && mv " + lu + ".tmp " + lu + "\n");
			Process.Start("chmod", "+x " + visionneuse).WaitForExit();
			// The program is expected to start the viewer under the folder this variable points
			// to.
			Environment.SetEnvironmentVariable("POCKETPC_ROOT", racine);
			Nouvelle(f => Utilitaire.AfficherAide(null, EventArgs.Empty));
			// Polls for up to 100 × 50 ms = 5 s, since the viewer runs as a separate process.
			for (int i = 0; i < 100 && !File.Exists(lu); i++) System.Threading.Thread.Sleep(50);
			// The viewer gets the help page under applicationPath with a backslash, and the page
			// itself is written into the test folder.
			Assert.Equal(Parametres.applicationPath + "\\MyPocketCalc.htm", File.ReadAllText(lu));
			Assert.True(File.Exists(Path.Combine(Dossier, "MyPocketCalc.htm")));
		}

		[Fact]
		public void SortieEtSauvegarde()
		{
			// Exit saves the stack and the settings.
			Nouvelle(Touches("4", "2"), Menu("File", "Exit"));
			Assert.Contains("<Stack><Nbr v=\"42\" /></Stack>", Enregistre());
			Assert.Contains("stackBase=\"10\"", File.ReadAllText(FichierConfig));
			// Closing the window commits the number being typed too.
			Nouvelle(Touches("7"));
			Assert.Contains("<Stack><Nbr v=\"7\" /></Stack>", Enregistre());
		}

		[Fact]
		public void ParcoursDeLaPile()
		{
			// 12345678 is committed, seven OKs make eight copies, seven + fold them to 98765424,
			// and eight more OKs leave nine items, so the view has room to move up.
			Nouvelle(Touches("1", "2", "3", "4", "5", "6", "7", "8", "OK", "OK", "OK", "OK", "OK", "OK", "OK", "OK",
				"+", "+", "+", "+", "+", "+", "+", "OK", "OK", "OK", "OK", "OK", "OK", "OK", "OK"), f =>
			{
				// A copy, so the picture compared later is the one drawn now, even if getImage
				// redraws the same bitmap.
				Bitmap bas = new Bitmap(LaPile.getImage(false));
				// The arrows go to the clicked key, which keeps the focus.
				Button ok = Touche(f, "OK");
				ok.Focus();
				Envoyer(ok, 0x100, Keys.Up);
				Assert.False(MemesPixels(bas, LaPile.getImage(false)));
				Envoyer(ok, 0x100, Keys.Down);
				Assert.True(MemesPixels(bas, LaPile.getImage(false)));

				// The mouse moves without a button pressed; a stylus does not.
				PictureBox ecran = f.Controls.OfType<PictureBox>().Single();
				Evenement(ecran, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 100, 10, 0));
				Assert.True(MemesPixels(bas, LaPile.getImage(false)));
				// Drags the bottom row 30 pixels left, from x 100 to 70; the top item's horizontal
				// offset becomes -30.
				int y = LaPile.hauteur - 5;
				Evenement(ecran, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, y, 0));
				Evenement(ecran, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 70, y, 0));
				Evenement(ecran, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 70, y, 0));
				Assert.Equal(-30, Sommet.offsetXAffichagePile);
			});
		}

		/// <summary>
		/// Compares every pixel over a's size, reading b at the same points.
		/// </summary>
		static bool MemesPixels(Bitmap a, Bitmap b)
		{
			for (int x = 0; x < a.Width; x++)
				for (int y = 0; y < a.Height; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
			return true;
		}
	}
}
