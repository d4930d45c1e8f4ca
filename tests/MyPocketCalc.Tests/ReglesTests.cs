/*
 * Checks single rules of the calculator one at a time: editing a typed number, where parentheses
 * appear around arguments, printing results in other bases, degree mode, and reading variables and
 * settings back from the saved files. Most cases run Machine.Main through Calculatrice, from
 * nothing with Nouvelle or, with Lancer, on what the run before saved, after wiping the in-memory
 * copies so the files alone must supply them.
 */
using System;
using System.Collections;
using System.IO;
using MyPocketCalc;
using Xunit;
using static MyPocketCalc.Tests.Calculatrice;

namespace MyPocketCalc.Tests
{
	/// <summary>The rules that the jobs rest on.</summary>
	public class ReglesTests
	{
		[Fact]
		public void SaisieSeparateurExposantEffacement()
		{
			// A leading separator gets a 0 before it and a second separator is ignored. After OK,
			// E alone starts 1E, and +/- twice on the exponent gives 1E5 back. Three backspaces
			// erase 5, E and 1, leaving the committed 0.5 as the only item.
			Nouvelle(Touches(Sep, "5", Sep), f => Assert.Equal("0" + Sep + "5", LaPile.chaineNombreEnCoursDeSaisi),
				Touches("OK", "E"), f => Assert.Equal("1E", LaPile.chaineNombreEnCoursDeSaisi),
				Touches("5", "+/-", "+/-"), f => Assert.Equal("1E5", LaPile.chaineNombreEnCoursDeSaisi),
				Touches("<<", "<<", "<<"), f => { Assert.False(LaPile.isNbEnCoursDeSaisie); Assert.Single(LaPile); }, Vaut(0.5));
		}

		[Fact]
		public void Parentheses()
		{
			// Each row drops the last result, then checks which argument gets wrapped: 1-(2-3)=2
			// on the right, (1-2)-3=-4 left bare, (1+2)^3=27, (1+2)!=6 and -(12+3)=-15.
			Nouvelle(Touches("1", "OK", "2", "OK", "3", "-", "-"), f => Assert.IsType<Parentheses>(Sommet.getArg(1)), Vaut(2),
				Touches("<<", "1", "OK", "2", "-", "3", "-"), f => Assert.IsType<sub>(Sommet.getArg(0)), Vaut(-4),
				Touches("<<", "1", "OK", "2", "+", "3", "y^x"), f => Assert.IsType<Parentheses>(Sommet.getArg(0)), Vaut(27),
				Touches("<<", "1", "OK", "2", "+"), Menu("Func", "Misc", "!"), f => Assert.IsType<Parentheses>(Sommet.getArg(0)), Vaut(6),
				Touches("<<", "1", "2", "OK", "3", "+", "+/-"), f => Assert.IsType<Parentheses>(Sommet.getArg(1)), Vaut(-15));
		}

		[Fact]
		public void BaseDesResultats()
		{
			// stackBase is static and shared with every test, so the finally sets 10 back even
			// when an assert fails.
			try
			{
				Parametres.stackBase = 2;
				Assert.Equal("101b", new NbrResultat(5).toChaine());
				Parametres.stackBase = 8;
				Assert.Equal("17o", new NbrResultat(15).toChaine());
				Parametres.stackBase = 16;
				// 10.7 prints as ah, so the fraction is dropped; -1 prints as sixteen f digits,
				// its 64-bit two's complement.
				Assert.Equal("ah", new NbrResultat(10.7).toChaine());
				Assert.Equal("ffffffffffffffffh", new NbrResultat(-1).toChaine());
			}
			finally { Parametres.stackBase = 10; }
		}

		[Fact]
		public void ModeDegres()
		{
			// asin 1 gives 90 in degrees, and cos reads that as 90° = π/2. Switching to radians
			// recomputes the whole tree, cos(asin 1).
			Nouvelle(Menu("Stack", "Angle", "Degree"), Touches("1"), Menu("Func", "Trigonometric", "asin"), Vaut(90),
				Touches("cos"), Vaut(Math.Cos(Math.PI / 2)),
				Menu("Stack", "Angle", "Radian"), Vaut(Math.Cos(Math.Asin(1))));
		}

		[Fact]
		public void VariablesEtRandReluesDuFichier()
		{
			// x holds 1+2; y holds x+1 = 4; rand is pushed last.
			Nouvelle(Touches("1", "OK", "2", "+"), Menu("Vars", "Store to", "x"), Touches("<<"),
				Menu("Vars", "x"), Touches("1", "+"), Menu("Vars", "Store to", "y"), Menu("Func", "Misc", "rand"));
			Machine.variables.Clear();
			Lancer(f =>
			{
				// x keeps the add expression, not the number 3.
				Assert.IsType<add>(((Variable)Machine.getVariable("x")).getContenu());
				Assert.Equal(4.0, Machine.getVariable("y").getResultat());
				Assert.IsType<rand>(Sommet);
				Assert.InRange(Sommet.getResultat(), 0, 0.999999999);
				Assert.IsType<Variable>(LaPile.ToArray()[1]);
			});
		}

		[Fact]
		public void ParametresRelusDuFichier()
		{
			// The settings are changed during the run, so they are written on exit; the lines
			// after set the memory back so only the file can restore them.
			Nouvelle(f => { Parametres.stackFontSize = 14; Parametres.degreeAngleMode = true; Parametres.numberFormat = "SCI"; });
			Parametres.stackFontSize = 10;
			Parametres.degreeAngleMode = false;
			Parametres.numberFormat = "STD";
			Lancer(f =>
			{
				Assert.Equal(14, Parametres.stackFontSize);
				Assert.Equal(14, Parametres.stackFont.Size);
				Assert.True(Parametres.degreeAngleMode);
				// SCI with the six decimals set by Nouvelle.
				Assert.Equal("0.000000E+000", Parametres.formatNombreStdSciEngFix);
			});
		}

		[Fact]
		public void DefinitionCirculaireEtRappelInconnu()
		{
			Nouvelle(Touches("1"), Menu("Vars", "Store to", "x"), Touches("1", "+"), Menu("Vars", "Store to", "y"), f =>
			{
				// storeVariable refuses a name found among these.
				ArrayList noms = new ArrayList();
				// The names reachable from y come out as y, then x.
				Sommet.getNomVariablesSousJacentes(noms);
				Assert.Equal(new object[] { "y", "x" }, noms.ToArray());
				ArrayList constantes = new ArrayList();
				Machine.getConstante("π").getNomVariablesSousJacentes(constantes);
				Assert.Empty(constantes);
				// Recalling an unknown name leaves the variable on top alone.
				Assert.False(Machine.getContenuVariable("inconnue"));
				Assert.IsType<Variable>(Sommet);
			});
		}
	}
}
