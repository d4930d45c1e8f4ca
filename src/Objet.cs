using System;
using System.Xml;
using System.Drawing;
using System.Collections;

namespace MyPocketCalc
{
	// classe abstraite de base dont sont dérivées toutes les classes gérées par le système de piles
	public abstract class Objet : ICloneable, IDisposable
	{
		// tableau contenant les arguments
		protected Objet[] arguments;

		// tout objet a une image
		private bool nonDessine = true;
		private Bitmap image = null;

		// true si l'objet est sélectionné
		protected bool selected = false;

		// fonction retournant le nombre d'arguments pour chaque classe héritée
		public abstract int nombreArguments {
			get;
		}
		// méthode abstraite dont l'implémentation retourne un objet de dimensions (width, height) représentant l'opérateur
		// accompagné de ses arguments
		protected abstract Bitmap dessiner(bool _redessiner);

		// méthode abstraite dont l'implémentation effectue l'action de l'opérateur
		public abstract void execute(Pile _pile);

		// méthode abstraite finalisant l'initialisation d'un opérateur
		public abstract void endOfInit();


		public int width = 0;
		public int height = 0;

		// Constructeur - Initialisation du tableau des arguments
		public Objet()
		{
			// The base constructor reads nombreArguments before any derived constructor body has
			// run, so an override must not depend on fields set there.
			arguments = new Objet[this.nombreArguments];
		}


		//Destructeur
		~Objet()
		{
			Dispose(false); 
		}

			protected bool disposed = false;

			public void Dispose()
			{
				Dispose(true);
				// The finalizer is skipped once the image has been released explicitly.
				GC.SuppressFinalize(this);
			}

			public virtual void Dispose(bool disposing)
			{
				if (image != null)
					image.Dispose();
			}
		
		// les 2 méthodes suivantes sont nécessaires pour implémenter une pile
		// affectation d'un argument
		public void setArg(int i, Objet _objet) {
			arguments[i] = _objet;
		}
		// récupération de l'argument de rang i
		public Objet getArg(int i) {
			return arguments[i];
		}



		// les méthodes suivantes correspondent à la sauvegarde et à la lecture de la pile en XML
		// sauvegarde de l'objet sur XML
		public virtual void writeToXML(XmlTextWriter xWriter) {
			xWriter.WriteStartElement(this.GetType().Name);
			for (int i=0 ; i<this.nombreArguments ; i++) {
				// Every argument must be non-null here, and each writes its own element.
				arguments[i].writeToXML(xWriter);
			}
			xWriter.WriteEndElement();
		}
		// reconstruction d'un objet à partir d'un élément XML
		public static Operation readFromXML(XmlTextReader xReader) {
			string typeOp = xReader.Name;			// obtenir le type de la balise
			Hashtable attributs = null;
			
			if (xReader.HasAttributes) {			// récupérer les attributs de la balise
				attributs = new Hashtable();
				while (xReader.MoveToNextAttribute()) {
					attributs.Add(xReader.Name, xReader.Value);// stocker les attributs dans un tableau associatif
				}
			}
			// Going back from the last attribute to the element is needed so that IsEmptyElement
			// and Read apply to the element itself.
			xReader.MoveToElement();				// revenir pour lire les sous-éléments

			if (xReader.IsEmptyElement) {
				switch (typeOp) {
					// cas des Nbr, y compris ceux écrits sous le nom de leur sous-classe
					case "Nbr" :
					case "NombreSaisi" :
					case "NbrResultat" :
						// Empty elements must carry their attributes, since the table stays null
						// when there are none.
						return new Nbr(System.Xml.XmlConvert.ToDouble((String)attributs["v"]));

					// cas des Constantes
					case "Constante" :
						return Machine.getConstante((string)attributs["n"]);

					// cas des Variables
					case "Variable" :
						// An unknown name yields a new Variable holding NaN rather than failing.
						if (Machine.variables.ContainsKey(attributs["n"])) return Machine.getVariable((string)attributs["n"]);
						return new Variable(new Nbr(Double.NaN), (string)attributs["n"]);

					// cas des Operations sans argument (rand)
					default :
						Operation opSansArgument = (Operation) MyActivator.CreateInstance(System.Type.GetType("MyPocketCalc." + typeOp, true), new object[0]);
						opSansArgument.endOfInit();
						return opSansArgument;
				}
			}
			// cas des Operations
			else {
				ArrayList tempArgs = new ArrayList();
				while (xReader.Read()) {
					switch (xReader.NodeType) {
						// si le type du noeud est un sous-élément, on le lit ...
						case XmlNodeType.Element :
							tempArgs.Add(readFromXML(xReader));
							break;
						// si le type du noeud est la fin d'une balise, alors ...
						case XmlNodeType.EndElement :						// recréer l'objet à partir du tableau précédemment rempli et le retourner à l'envoyeur
							// The tag name is looked up as a class of the MyPocketCalc namespace,
							// and a missing class throws. Tag names must therefore match what
							// writeToXML writes, the bare type name.
							Type opType = System.Type.GetType("MyPocketCalc." + typeOp, true);
							Operation newOperation = (Operation) MyActivator.CreateInstance(opType, new object[0]);
							Object[] arrayObjArgs = tempArgs.ToArray();
							// Child elements become arguments in document order. Fewer children
							// than nombreArguments throws, and extra ones are ignored.
							for (int i=0 ; i<newOperation.nombreArguments ; i++) {
								newOperation.setArg(i, (Objet) arrayObjArgs[i]);
							}
							newOperation.endOfInit();
							return newOperation;
					}
				}
			}
			// Reached when the reader ends before the closing tag.
			return new Nbr(System.Double.NaN);
		}
		// récupère l'image soit en redessinant soit en puisant dans les membres de la classe
		public Bitmap getImage(bool _redessiner, bool _conserverImage) {
			Bitmap bmp;
			if (this.nonDessine || _redessiner) {	// si _redessiner est vrai OU s'il est faux mais qu'aucun dessin n'a encore été fait
				bmp = this.dessiner(_redessiner);	// créer l'image
			}
			else {									// sinon récupérer l'image stockée dans l'objet
				bmp = this.image;
			}
			if (_conserverImage) {					// si une conservation de l'image est demandée, stocker l'image
				this.image = bmp;		// et retirer le booléen indiquant la non existence de l'image
				this.nonDessine = false;
			}
			else {									// sinon effacer l'image stockée
				// Without conservation the cache is cleared even when bmp came from it, so the
				// next call redraws.
				effacerImage();
			}
			return bmp;
		}

		// permet d'effacer l'image afin de préparer un redessin
		public void effacerImage() {
			this.nonDessine = true;
			this.image = null;
		}

		// permet de cloner un objet de la pile. Il y a duplication de l'objet lorsque des Variables, Matrices et Vecteur sont évalués.
		// La duplication est nécessaire pour ne pas avoir d'interférences entre le contenu des objets et ceux contenus dans la
		// base de variables, matrices ou vecteurs
		public Object Clone() {
			// A memberwise copy is made first, with an arguments array of its own and no cached
			// image, then CloneSpecifique replaces the clone's arguments with their clones.
			Objet opToClone = (Objet) this.MemberwiseClone();
			opToClone.arguments = (Objet[]) this.arguments.Clone();
			opToClone.effacerImage();
			opToClone.CloneSpecifique();
			return opToClone;
		}
		// clone spécifique à chaque Objet typé Operation (clone récursif)
		protected virtual void CloneSpecifique() {
			Objet objArg = null;
			for (int i=0 ; i<this.nombreArguments ; i++) {
				objArg = this.getArg(i);
				if (objArg != null) this.setArg(i, (Objet) objArg.Clone());
			}
		}

		// nomFonction retourne, par défaut, le nom du type de la classe (même si celle-ci est dérivée)
		protected virtual string nomFonction {
			get {
				return this.GetType().Name;
			}
		}

		// initialise le backImg d'un objet en renvoyant le graphics créé
		protected virtual System.Drawing.Graphics initBackImg(Bitmap b) {
			System.Drawing.Graphics g = Graphics.FromImage(b); 	// mettre l'image dessinée sur ce Graphics
			if (this.selected) {								// effacer le backImg si l'objet est sélectionné
				g.Clear(Parametres.selObjBackColor);
			}
			else {												// sinon, l'effacer avec la couleur de fond
				g.Clear(Parametres.stackBackColor);
			}
			return g;
		}

		// sélectionne ou désélectionne l'objet et ses arguments
		public void setSelected(bool _selected) {
			this.selected = _selected;
			for (int i=0 ; i<this.nombreArguments ; i++) {
				// Every argument must be set before this is called.
				this.getArg(i).setSelected(_selected);
			}
		}

		public bool isSelected() {
			return this.selected;
		}
	}
}
