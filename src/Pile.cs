using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Xml;

// Sur terminal de poche
// *****
using System.Windows.Forms;

namespace MyPocketCalc
{
	/// <summary>
	/// stack class
	/// </summary>
	public class Pile : System.Collections.Stack {
		private Graphics g;
        public NombreSaisi nbEnCoursDeSaisie;
		public int largeur = Parametres.largeurPile;
		public int hauteur = Parametres.hauteurPile;
		
		//Number of stack objects displayed by the bitmap returned by getImage method 
		private int nbObjetsAffiches = 0;
		private Bitmap image = null;
		
		//Indicates if an entry number is being written on keboard	
		public bool isNbEnCoursDeSaisie = false;
		//Number being written on keyboard	
		public string chaineNombreEnCoursDeSaisi = "";
		//Offset applied on the stack to get to objects
		private int offsetYPile=0;

		/// <summary>
		/// Creation of the stack.
		/// </summary>
		public Pile() {
			image = new System.Drawing.Bitmap(largeur,hauteur);
		}

		public void resize() {
			image.Dispose();
			largeur = Parametres.largeurPile;
			hauteur = Parametres.hauteurPile;
			image = new System.Drawing.Bitmap(largeur,hauteur);
		}

		/// <summary>
		/// Destruction
		/// </summary>
		~Pile() {
			// Only the current bitmap is freed here; resize disposes earlier ones.
			if(image!=null) image.Dispose();
		}

		public void resetOffsetY()
		{
			offsetYPile = 0;
		}

		/// <summary>
		/// Method called when user pressess a number key
		/// </summary>
		public void presserChiffre(string _chiffre) {
			// Any keystroke scrolls the stack back to the bottom, where the entry is shown.
			offsetYPile = 0;
			//If a number is currently being typed, remove it (it is pushed again once updated)
			if(isNbEnCoursDeSaisie)
				drop(); 
			
			isNbEnCoursDeSaisie = true;
			if(Parametres.separateurDecimal.Equals(_chiffre)) {
				// A separator typed first gets a leading zero, e.g. "," becomes "0,"; a second
				// separator in the same number is ignored.
				if("".Equals(this.chaineNombreEnCoursDeSaisi))
					chaineNombreEnCoursDeSaisi = chaineNombreEnCoursDeSaisi + "0" + Parametres.separateurDecimal;
				else { 
					//Ajout d'un testSur le fait qu'il ne faut pas redefinir un separateurDecimal sur √ßa existe √ßa d√©j√É
					if(this.chaineNombreEnCoursDeSaisi.IndexOf(Parametres.separateurDecimal)==-1)
						chaineNombreEnCoursDeSaisi = chaineNombreEnCoursDeSaisi + _chiffre;
				}
			}
			else {
				// An exponent typed first is given mantissa 1, so "E" becomes "1E".
				if(_chiffre.Equals("E") && chaineNombreEnCoursDeSaisi.Equals(""))
					chaineNombreEnCoursDeSaisi = chaineNombreEnCoursDeSaisi+ "1"; 
				chaineNombreEnCoursDeSaisi = chaineNombreEnCoursDeSaisi + _chiffre; 
			}
			majNbEnCoursDeSaisie();
		}

		/// <summary>
		/// Call to interrupt the entry mode.
		/// </summary>
		public void reinitialiserSaisieNombre() {
      
			if(isNbEnCoursDeSaisie && this.Count > 0) {
                // A number being typed is swapped for a plain Nbr of its value, so later
                // operations see a computed result.
                Operation o = (Operation)this.Pop();

				//Ajout pour transformer le nbEnCoursDeSaisie en Nbr => il sera recalcul√É si on le remet en saisie (pbEntree virgule notamment)
				this.Push(new Nbr(o.getResultat()));
			}

			this.isNbEnCoursDeSaisie = false;
			this.chaineNombreEnCoursDeSaisi = "";
		}

        /// <summary>
        /// Update of the number being written.
        /// </summary>
        public void majNbEnCoursDeSaisie()
        {
            nbEnCoursDeSaisie = new NombreSaisi(chaineNombreEnCoursDeSaisi);
            Push(nbEnCoursDeSaisie);
        }


		/// <summary>
		/// Validation of the number being written => putted in the stack
		/// </summary>
		public void validerNbSaisi() {
			// Assumes a number is on the stack; nbEnCoursDeSaisie is read after the pop and must
			// already be set by a prior keystroke.
			reinitialiserSaisieNombre();

			//On enl√®ve le NbSaisi pour ajouter le Nbr plus simple √É g√®rer
			this.Pop();

			//On ajoute un Nbr, n√É¬©cessaire maintenant qu'on utilise la notation scientifique!!!!!
			this.Push(new Nbr(nbEnCoursDeSaisie.getResultat()));
		}

		/// <summary>
		/// Deletion of the head of the stack.
		/// </summary>
		/// <returns>"true" if an element is deleted</returns>
		public Boolean drop() {
			if(this.Count>0) {
				this.Pop();
				return true;
			}	
			else
				return false;
		}

		/// <summary>
		/// Swap contents of level 0 and level 1 of the stack.
		/// </summary>
		/// <returns>"true" if swap is processed</returns>
		public Boolean swap() {
			if(this.Count >= 2) {
				offsetYPile=0;
				// An entry in progress is committed first so the swap moves a finished number.
				this.reinitialiserSaisieNombre();
				Objet o = (Objet) this.Pop();
				Objet o1 = (Objet) this.Pop();
				this.Push(o);
				this.Push(o1);
				return true;
			}	
			else
				return false;
		}
		
		/// <summary>
		/// clear stack => remove bitmaps
		/// </summary>
		public void clear() {
			Objet o = null;
			while(this.Count>0) {
				o = (Objet) this.Pop();
				o.effacerImage();
			}
		}

		/// <summary>
		/// duplicate the head of the stack
		/// </summary>
		public void dup() {
			// Pop throws on an empty stack; callers must make sure the stack is not empty.
			Objet o = (Objet) this.Pop();
			this.Push(o);
			this.Push(o.Clone());
		}

		#region op√©rations relatives √É l'√É¬©dition sur la pile 


		/// <summary>
		/// Method used to call the main one with parameters '_posYObjetADeplacer' not defined. 
		/// </summary>
		public Bitmap getImage(bool _redessiner) {
				return getImage(_redessiner, 0, 0, 0);
		}

		/// <summary>
		/// Display stack image with objects in stack. 
		/// </summary>
		/// <param name="_redessiner"> indiquant si l'op√©ration courante a subi des changements majeurs. </param>
		/// <param name="_posYObjetADeplacer"> indiquant √É partir de quelle ligne l'objet sait se deplacer. </param>
		/// <param name="_deltaXObjetADeplacer"> pour indiquer le d¬¥placement √É droite ou √É gauche. </param>
		/// <param name="_deltaYObjetADeplacer"> pour indiquer le d¬¥placement vers le haut ou le bas. </param>
		public Bitmap getImage(bool _redessiner, int _posYObjetADeplacer, int _deltaXObjetADeplacer, int _deltaYObjetADeplacer) {
			g=Graphics.FromImage(this.image);

			// On d√©cale les affichages vers le bas => l√Ä ou l'√©dition se passe
			// Add _deltaYObjetADeplacer for the mouvement of the element selectionned
			offsetYPile = Math.Max(offsetYPile + _deltaYObjetADeplacer,0);
			// Drawing starts from the bottom edge plus the scroll offset and moves upward; Stack
			// enumeration yields the top item first, so the newest sits at the bottom.
			int ordonneeObjet = this.hauteur + offsetYPile;

			Bitmap bitmapOp = null;
			Bitmap bitmapResult = null;

			IEnumerator enumerator = this.GetEnumerator();
			
			int n=0;
			bool aucunObjetSousStylet=true;				
			bool surDeuxLignes = false;

			g.Clear(Parametres.stackBackColor);
			// When a full redraw is asked, every item is visited even off screen so all images are
			// rebuilt.
			while(((ordonneeObjet >= 0) || _redessiner)  && enumerator.MoveNext()) {
				Operation o = (Operation) enumerator.Current;
				n++;

				bitmapOp = o.getImage(_redessiner, true);
				bitmapResult = o.getImageResultat(_redessiner);

				ordonneeObjet = ordonneeObjet - bitmapResult.Height - 1;
				//Affichage du r√©sultat (principalement un typeNbr ou typeNbSaisi)
				g.DrawImage(bitmapResult, this.largeur - bitmapResult.Width, ordonneeObjet);
				
				//Position de l'image de l'op√©ration... 
				//si le r√©sultat et l'op√©ration sont trop grands on les fait s√Éparer en deux lignes
				if((this.largeur - (bitmapResult.Width + bitmapOp.Width)) > 20) {
					ordonneeObjet = ordonneeObjet - (bitmapOp.Height - bitmapResult.Height) - 2;
					surDeuxLignes=false;
				}
				else {
					ordonneeObjet = ordonneeObjet - bitmapOp.Height - 2;
					surDeuxLignes=true;
				}

				// Dans le cas ou l'on selectionne un element 

				// if ordonneObjet discend dans le negatif (l'element selection commence √É remonter sur les elements au dessus)
				// and if it's the first element met by the cursor
				// and if an bitmap element is longer than the defined limit 

				
				if(aucunObjetSousStylet && (_posYObjetADeplacer >= ordonneeObjet)) {
					aucunObjetSousStylet=false;
					// Only the first item under the pen, and only when it is too wide, scrolls
					// sideways; the offset stays between 1 and width minus image minus 10.
					if(surDeuxLignes && bitmapOp.Width > this.largeur-15) {
						o.offsetXAffichagePile=(short)Math.Min(o.offsetXAffichagePile+_deltaXObjetADeplacer, 1);
						o.offsetXAffichagePile=(short)Math.Max(o.offsetXAffichagePile,this.largeur - bitmapOp.Width - 10);
					}
				}
				//Affichage de l'objet de la pile

				g.DrawImage(bitmapOp, o.offsetXAffichagePile, ordonneeObjet+2);
				//Ligne saparatrice
				g.DrawLine(Parametres.penLigneSepPile, 0, ordonneeObjet, this.largeur, ordonneeObjet);
			}

			//Gestion de l'offset pour parvenir √Å l'√âCRAN au derniere objet
			//quand l'offset est insufisant
			if(ordonneeObjet > 0)
				offsetYPile -= ordonneeObjet; 

			//suppression des images des objets non affich√©s (d√©passant du haut, noouveaux non affich√©s, etc.)  
			enumerator.Reset();
			for(int k=0; k<n && enumerator.MoveNext(); k++) {}
			
			// Items drawn last time but not this time lose their cached images to save memory.
			int j = n+1;
			while(j <= this.nbObjetsAffiches && enumerator.MoveNext()) {
				j++;

				Objet o = (Objet) enumerator.Current;
				o.effacerImage();
			}			
					
			nbObjetsAffiches = n;

			g.Dispose();

			return image;
		}

        #endregion

# region ecriture/lecture dans un fichier XML (pile)

		// ***
		// Ecriture dans un fichier XML (pile + variables en format XML)
		// ***
		public void writeToXML(string _nomFichier) {
			XmlTextWriter xtw = null;
			object[] op = null;
			object[] var = null;
			try {
				xtw = new XmlTextWriter(_nomFichier, new UnicodeEncoding());
				xtw.WriteComment("MyPocketCalc variables and stack");

				xtw.WriteStartElement("Data");
				//variables
				xtw.WriteStartElement("VariablesList");
				// Keys are copied to an array first so the table is not enumerated while its
				// values are written.
				var = new Object[Machine.variables.Count];
				Machine.variables.Keys.CopyTo(var, 0);
				foreach(String s in var) {
					xtw.WriteStartElement("Variable");
					xtw.WriteAttributeString("n", s);
					((Variable) Machine.getVariable(s)).getContenu().writeToXML(xtw);
					xtw.WriteEndElement();
				}
				xtw.WriteEndElement();	
				//pile
				xtw.WriteStartElement("Stack");
				op = this.ToArray();
				// Written from bottom to top so that reading and pushing in document order
				// rebuilds the same order.
				for(int i = op.Length -1; i >= 0; i--)
					((Objet) op[i]).writeToXML(xtw);
				xtw.WriteEndElement();
				xtw.WriteEndElement();
			}
			//fermeture du writer
			catch (Exception e) { 
                Erreur.afficherErreur("Saving stack to "+_nomFichier+": "+e.Message); 
				}
			finally { if(xtw != null) xtw.Close();}
		}

	 	// ***
		// Lecture dans un fichier XML : attention prends en charge les variables stock√çes √Å la suite du XML de la pile
		// ***
		public void readFromXML(string _nomFichier) {
			XmlTextReader xtr = null;
			bool continuerBoucle=true;
			//Si on lit la pile un √¢‚Ç¨¬†module d'une variable on passe de =false √É true
			//Sera utile au moment ou l'on cr√©√É¬© le inputImg (on ne le stocke pas, on l'affiche uniquement)
			bool moduleStackLue=false;
			try {
				xtr = new XmlTextReader(_nomFichier);
				xtr.XmlResolver = null;

				xtr.MoveToContent();	//c'est ce qui place le curseur sur l'√©l√É¬©ment de d√É¬©but

				if(xtr.Name.Equals("Data")) {
					while(xtr.Read())
					{
						if (xtr.NodeType.Equals(XmlNodeType.Element))
						{
							// Interned names let the switch compare against string literals; names
							// not interned return null and match no case.
							switch(String.IsInterned(xtr.Name))
							{
								case "Stack":
									continuerBoucle=true;
									if (!xtr.IsEmptyElement)
									{
										while(xtr.Read())
										{
											switch(xtr.NodeType)  
											{
												case XmlNodeType.Element:
												{
													Objet o = Objet.readFromXML(xtr);
													this.Push(o);
													break;
												}							
												case XmlNodeType.EndElement:
													continuerBoucle=false;
													break;
											}
											if(!continuerBoucle)
												break;
										}
									}
								break;
								case "VariablesList":
									string varName= "";
									continuerBoucle = true;
									moduleStackLue = false;
									if (!xtr.IsEmptyElement)
									{
										while(continuerBoucle && xtr.Read())
										{
											switch(xtr.NodeType)  
											{
												case XmlNodeType.Element:
													// Each Variable element is read in two steps: its
													// name attribute first, then its content element,
													// pushed, stored under that name and dropped.
													if (xtr.Name.Equals("Variable")  && !moduleStackLue)
													{
														xtr.MoveToFirstAttribute();varName = xtr.Value;moduleStackLue=true;
														xtr.MoveToElement();xtr.MoveToContent();
													}
													else
													{
														Objet o = Objet.readFromXML(xtr);
														this.Push(o);
														Machine.storeVariable(varName);
														this.drop();
														moduleStackLue=false;
													}
													break;
												case XmlNodeType.EndElement:
													if (xtr.Name.Equals("VariablesList")) 
														continuerBoucle=false;
													break;
											}
										}
									}								
									break;
							}
						}
					}
				}
			}
			catch 
			{
                //Invalid document structure
			}
			finally { 
				if(xtr != null) xtr.Close();
			}
		}
					
		#endregion
	}
}
