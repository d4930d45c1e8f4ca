using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace MyPocketCalc{
	/// <summary>
	/// Classe machine conçue comme une classe statique.
	/// </summary>
	public class Machine
	{
		#region public properties

		//variables créées par l'utilisateur,
		public static Hashtable variables = new Hashtable();
		// constantes avec leur valeur
		public static Hashtable constantes = new Hashtable();
		// Friendly names of the operations mapped to the corresponding class names.
		public static Hashtable opFriendlyToClassName;
		// Noms des dernieres variables utilisées.
		public static string[] nomLastVariables;

		#endregion
		
		#region Private fields

		// la pile d'operandes/résultats
		private static Pile pile;

		#endregion
		
		#region Constructors

		private Machine()
		{
		}

		#endregion

		#region Initalisation and main

		///<summary>Inities the machine.</summary>
		public static void init()
		{
			opFriendlyToClassName = new Hashtable();
			opFriendlyToClassName.Add("+","add");
			opFriendlyToClassName.Add("-","sub");
			opFriendlyToClassName.Add("*","mul");
			opFriendlyToClassName.Add("/","Division");
			opFriendlyToClassName.Add("√","sqrt");
			opFriendlyToClassName.Add("y^x","pow");
			opFriendlyToClassName.Add("|x|","abs");
			opFriendlyToClassName.Add("!","fact");
		}

		///<summary>.</summary>
		[STAThread]
		public static void Main()
		{
			Parametres.init();	// initialisation des paramètres
			init();

			Parametres.readFromXML();
			Constante.initialiserConstantes(); // crée les constantes à partir de parametres.constNames et parametres.constVals

			pile = new Pile();

			nomLastVariables = new string[Parametres.nbLRUVars];
			for(int i=0;i<Parametres.nbLRUVars;i++)
			{
				if(i<Parametres.NOM_VARIABLES_PREDEFINIES.Length)
					nomLastVariables[i] = Parametres.NOM_VARIABLES_PREDEFINIES[i];
				else
					nomLastVariables[i] = "Last used #" + i;
			}

			pile.readFromXML(Parametres.applicationPath+ "\\" + Parametres.nomFichierStack);

			Application.Run(new CalculatricePPC()); //démarre l'application

			Parametres.writeToXML();
			pile.writeToXML(Parametres.applicationPath+ "\\" + Parametres.nomFichierStack);
			pile.clear();
		}

		#endregion
		#region Public operations

		/// <summary>
		/// Called when an operation is selected.
		/// This method tries to create such an operation.
		/// </summary>
		/// <param name="nomFonction">The friendly name of the operator.</param>
		public static void effectuerOp(string nomFonction)
		{
			Objet opCourant=null;
			if(effectuerOpSpeciale1Arg(nomFonction))
			{
				// all specal 1-argument operations have been done here.
			}
			else
			{
				// handles friendly-names whose classname is different from the friendly name.
				// It must NOT be done in effectuerOpSpeciale1Arg().
				string nomClasse = (string)opFriendlyToClassName[nomFonction];
				if(nomClasse==null) nomClasse = nomFonction;

				try
				{
					// construction de la classe à partir de son nom
					Type typeOperation = Type.GetType("MyPocketCalc." + nomClasse,true);
					Type[] signature = new Type[0];
					ConstructorInfo c = typeOperation.GetConstructor(signature);
					opCourant =(Objet) c.Invoke(null);
				}
				catch
				{
					return; //nom incorrect
				}

				//effectue l'operation s'il y a suffisamment d'arguments sur la pile
				if(pile.Count >= opCourant.nombreArguments)
				{
					for(int i=opCourant.nombreArguments-1; i>=0; i--)
					{
						opCourant.setArg(i,(Objet)pile.Pop());
					}
					opCourant.endOfInit();
					pile.Push(opCourant);
				}
			}
		}

		#endregion
		#region Private operations

		/// <summary>Performs special operations, involving only one arguement on the stack.</summary>
		/// <returns>Whether an operation was performed or not.</returns>
		static private bool effectuerOpSpeciale1Arg(string nomFonction)
		{
			if(pile.Count >= 1) // cf cas à 0 arg
			{
				// particularité ici : il faut éventuellement effacer les digits
				if(nomFonction.Equals("<<") && pile.isNbEnCoursDeSaisie) 
				{
					pile.Pop();
					pile.chaineNombreEnCoursDeSaisi = pile.chaineNombreEnCoursDeSaisi.Substring(0,Math.Max(pile.chaineNombreEnCoursDeSaisi.Length-1,0));
					if(pile.chaineNombreEnCoursDeSaisi.Length>0)
					{
						pile.majNbEnCoursDeSaisie();
					}
					else
					{
						pile.isNbEnCoursDeSaisie = false;
					}
					return true;
				}

				pile.reinitialiserSaisieNombre();
				Operation op = (Operation)pile.Pop();
				
				// Is the operation is one of the special ones with one argument?
				Operation opCourant = null;
				switch(nomFonction)
				{
					case "1/x" :
						opCourant = new Division();
						opCourant.setArg(0,new Nbr(1));
						opCourant.setArg(1,op);
						opCourant.endOfInit();
						pile.Push(opCourant);
						return true;

					case "x²" : 
						opCourant = new pow();
						opCourant.setArg(0,op);
						opCourant.setArg(1,new Nbr(2));
						opCourant.endOfInit();
						pile.Push(opCourant);
						return true;

					case "e^x" : 
						opCourant = new pow();
						opCourant.setArg(0,Machine.getConstante("e"));
						opCourant.setArg(1,op);
						opCourant.endOfInit();
						pile.Push(opCourant);
						return true;

					case "->numeric" : 
						pile.Push(new Nbr(op.getResultat()));
						return true;

					case "<<": //with pile.isNbEnCoursDeSaisie==false
						return true; // drops the top of the stack.
				}

				// if it is not a special operation case - we can apply the operation:
				if(opCourant!=null)
				{
					opCourant.setArg(0,op);
					opCourant.endOfInit();
					pile.Push(opCourant);
					return true;
				}
				else
				{
					pile.Push(op);
				}
			}
			return false;
		}

		#endregion

		#region Operations qui peuvent fausser la pile

		// permet d'entrer une constante
		public static void insererConstante(string _nomConstante)
		{
			pile.reinitialiserSaisieNombre();
			
			if(!recallConstante(_nomConstante))
				Erreur.afficherErreur(Erreur.ERR.Undefined_constant_name);
		}

		/// <summary>
		/// effectue l'opposé sans modifier la simplification
		/// * permet les disjonctions de cas
		/// * permet d'ajouter n'importe quoi à la pile
		/// Il faut faire -1*arg plutot que de simplifier le mul !!!
		/// </summary>
		public static void effectuerOppose()
		{
			if(pile.Count >= 1)
			{
				Operation op = (Operation)pile.Pop();
				if(pile.isNbEnCoursDeSaisie)
				{
					// on inverse simplement le signe
					int posE = pile.chaineNombreEnCoursDeSaisi.IndexOf("E");
					if(posE>=0)
					{
						if(pile.chaineNombreEnCoursDeSaisi.Substring(posE).IndexOf("-")==-1)
						{
							pile.chaineNombreEnCoursDeSaisi=
								pile.chaineNombreEnCoursDeSaisi.Substring(0,posE+1) + "-" + pile.chaineNombreEnCoursDeSaisi.Substring(posE+1);
						}
						else
						{
							pile.chaineNombreEnCoursDeSaisi=
								pile.chaineNombreEnCoursDeSaisi.Substring(0,posE+1) + pile.chaineNombreEnCoursDeSaisi.Substring(posE+2);
						}
					}
					else
					{
						if ( "-" == pile.chaineNombreEnCoursDeSaisi.Substring(0,1) )
							pile.chaineNombreEnCoursDeSaisi = pile.chaineNombreEnCoursDeSaisi.Substring(1);
						else
							pile.chaineNombreEnCoursDeSaisi = "-" + pile.chaineNombreEnCoursDeSaisi;
					}

					pile.majNbEnCoursDeSaisie();
				}
				else
				{
					mul f = new mul();
					f.setArg(0,new Nbr(-1));
					f.setArg(1,op);
					f.endOfInit();
					pile.Push(f);
				}
			}
		}

		//***********************************************************
		//***** VARIABLES ***** VARIABLES * VARIABLES * VARIABLES ***
		//***********************************************************
		/// <returns>Whether the variable was stored.</returns>
		public static bool storeVariable(string _nomVariable)
		{
			if(pile.Count >= 1)
			{
				pile.reinitialiserSaisieNombre();
				
				// vérifier qu'elle ne porte pas déjà le nom d'une constante
				if(_nomVariable.Equals(""))
				{
					Erreur.afficherErreur(Erreur.ERR.Undefined_variable_name);
					return false;
				}
				if(Machine.constantes.ContainsKey(_nomVariable))
				{
					Erreur.afficherErreur(Erreur.ERR.A_constant_with_the_same_name_exists);
					return false;
				}
				
				Operation op = (Operation)pile.Pop();
				
				// /!\ Impossible d'enregistrer une variable qui contient sa propre référence
				ArrayList nomsVariables = new ArrayList();
				op.getNomVariablesSousJacentes(nomsVariables);
				if(nomsVariables.Contains(_nomVariable))
				{
					pile.Push(op);
					Erreur.afficherErreur(Erreur.ERR.Circular_variable_definition);
					return false;
				}
				
				pile.Push(new Variable(op,_nomVariable));
				majLastUsedVariables(_nomVariable);
				
				return true;
			}
			else
			{
				Erreur.afficherErreur(Erreur.ERR.Too_few_arguments);
				return false;
			}
		}
		// renvoie une variable exprimée d'une maniere lineaire (sans modifier la pile)
		public static Operation getVariable(string _nomVariable)
		{
			if(variables.ContainsKey(_nomVariable))
				return new Variable((Operation)variables[_nomVariable],_nomVariable);
			else
				return new Nbr(double.NaN);
		}
		// rappelle la variable = ouvrir = l'ajouter à la pile
		public static bool pushVariable(string _nomVariable)
		{
			if(variables.ContainsKey(_nomVariable))
			{
				pile.reinitialiserSaisieNombre();
				pile.Push(getVariable(_nomVariable));
				majLastUsedVariables(_nomVariable);
				return true;
			}
			else
				return false;
		}
		//renvoit le contenu d'une variable = la collage sur la pile
		public static bool getContenuVariable(string _nomVariable)
		{
			return pushVariable(_nomVariable) && getContenuVariable();
		}
		// renvoit le contenu de la variable du debut de la pile
		public static bool getContenuVariable()
		{
			if(pile.Count > 0)
			{
				Operation op = (Operation) pile.Pop();
				if(op is Variable)
				{
					pile.Push(((Variable)op).getContenu());
					return true;
				}
				else
				{
					pile.Push(op);
					Erreur.afficherErreur(Erreur.ERR.Bad_argument_type);
					return false;
				}
			}
			Erreur.afficherErreur(Erreur.ERR.Too_few_arguments);
			return false;
		}
		// supprimer une variable
		public static bool deleteVariable(string _nomVariable)
		{
			if(variables.ContainsKey(_nomVariable))
			{
				variables.Remove(_nomVariable);
				majLastUsedVariables(_nomVariable);
				return true;
			}
			else
				return false;
		}

		//***********************************************************
		//**** CONSTANTES ***** CONSTANTES * CONSTANTES * CONSTANTE *
		//***********************************************************

		//nottice d'une constante la simplification repose sur tous les différents rappels de la même constante
		public static Operation getConstante(string _nomConstante)
		{
			if(constantes.ContainsKey(_nomConstante))
				return new Constante((Operation)constantes[_nomConstante],_nomConstante);
			else
				return new Nbr(double.NaN) ;
		}
		//rappelle une constante et l'ouvre
		public static bool recallConstante(string _nomConstante)
		{
			if (constantes.ContainsKey(_nomConstante))
			{
				pile.Push(getConstante(_nomConstante));
				return true;
			}
			else
				return false;
		}

		//***********************************************************
		//***** FONCTIONS SUR LES DONNEES  **** FONCTIONS SUR LES
		//***********************************************************
		// retire tout de la pile
		public static void effacerPile(bool _afficherWarning)
		{
			bool ok = true;
			if(_afficherWarning)
			{
				ok = (DialogResult.OK == MessageBox.Show("Stack clear will delete all operations and results!", 
					"Are you sure?", MessageBoxButtons.OKCancel, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1));
			}
			if(ok)
			{
				pile.resetOffsetY();
				pile.clear();
				pile.reinitialiserSaisieNombre();
			}
		}

		public static void majLastUsedVariables(string _nomVariable)
		{
			// maj des derniers noms de variables
			// on récupère l'indice de la variable dans le tableau
			for(int i=Parametres.nbLRUVars-1; i>=0; i--)
			{
				if(nomLastVariables[i].Equals(_nomVariable)) // stocke dans la liste des dernieres var utilisées
				{
					for(int j=i; j>0; j--)// on décale
					{
						nomLastVariables[j]=nomLastVariables[j-1];
					}
					nomLastVariables[0]=_nomVariable; // on met en tete
					return;
				}
			}
			
			// sinon on ne l'a pas trouvée donc on décale d'un rang vers l'avant (on detruis le dernier)
			for(int j=Parametres.nbLRUVars-2; j>=0; j--)
			{
				nomLastVariables[j+1]=nomLastVariables[j];
			}
			nomLastVariables[0]=_nomVariable; // remplace la 1ere
		}

		//***********************************************************
		//***** PARAMETRAGE    **** PARAMETRAGE   **** PARAMETRAGE
		//***********************************************************
		public static void changerbasePile(int _base)
		{
			Parametres.stackBase = _base;
		}

		/// <summary>Allows the access to the stack.</summary>
		public static Pile getPile()
		{
			return pile;
		}

		#endregion
	}

	/// <summary>
	/// Une sorte de Activator.CreateInstance
	/// </summary>
	internal class MyActivator
	{
		public static object CreateInstance(Type t, object[] args)
		{
			Type[] signature = new Type[args.Length];	//signature du constructeur
			ConstructorInfo cList = null;

			for(int i=0;i<args.Length;i++)
			{
				signature[i] = Type.GetType("MyPocketCalc.Operation",true);
			}
			cList = t.GetConstructor(signature);

			if(cList!=null)
				return cList.Invoke(args);
			else
				throw new ArgumentException("Matching constructor not found! ("+t.ToString()+", "+args[0].ToString()+")");
		}
	}
}
