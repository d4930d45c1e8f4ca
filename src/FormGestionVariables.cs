using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace MyPocketCalc
{
	/// <summary>
	/// Description résumée de FormGestionVariables.
	/// </summary>
	public class FormGestionVariables : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listNomsVariables;
		private System.Windows.Forms.Button buttonStore;
		private System.Windows.Forms.Button buttonPush;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonGetContent;
		private System.Windows.Forms.Label labelNomVariable;
		private TextBox nomVariable;
		private InputPanel inputPanel;
		private System.Windows.Forms.PictureBox picContent;
		private System.Windows.Forms.MainMenu menuPrincipal;
		/// <summary>
		/// Variable requise par le concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormGestionVariables()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisÃ©es.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
				if( disposing && components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		// fonction appelÃ©e Ã  chaque changement de taille de la fenÃªtre : ajuster la taille et la position des contrÃ´les
		private void ResizeForm(object sender, EventArgs e) {
			// 70% de la largeur de l'Ã©cran
			int xLeft = (int) (Screen.PrimaryScreen.Bounds.Width * 0.70);
			// 25% de la largeur de l'Ã©cran
			int width = (int) (Screen.PrimaryScreen.Bounds.Width * 0.25);
			// 7,5% de la hauteur de l'Ã©cran
			int height = (int) (Screen.PrimaryScreen.Bounds.Height * 0.075);

			// 1 height pour le ComboBox + Button Push
			int yStore = height;
			// 1.2 height pour toutes les autres
			int heightButton = (int) (1.2 * height);
			// bouton Store : yTop
			// bouton Push : yTop + hButton
			int yPush = yStore + heightButton;
			// bouton GetContent : yTop + 2*hButton;
			int yGetContent = yPush + heightButton;
			// bouton Delete : yTop + 3*hButton;
			int yDelete = yGetContent + heightButton;

			// largeur allouÃ©e Ã  la liste des variables
			int widthContent = (int) (Screen.PrimaryScreen.Bounds.Width * 0.63);
			// hauteur allouÃ©e Ã  la liste des variables
			int heightContent = (int) (Screen.PrimaryScreen.Bounds.Height * 0.35);

			int xLeftContent = 8;
			int yTopLabel = 0;
			int heightLabel = height;
			
			int yTopNomVariable = height;
			int heightNomVariable = height - 1;

			// The list starts at 2*height-1, one pixel above the bottom of the name box, which is
			// drawn height tall.
			int yTopContent = yTopNomVariable + heightNomVariable;

			// largeur allouÃ©e Ã  l'image de la variable choisie
			int widthPic = (int) (Screen.PrimaryScreen.Bounds.Width * 0.90);
			// hauteur allouÃ©e Ã  l'image de la variable choisie
			int heightPic = (int) (Screen.PrimaryScreen.Bounds.Height * 0.28);
			
			// dÃ©fini la position des Ã©lÃ©ments dans la fenÃªtre
			this.labelNomVariable.Bounds = new Rectangle(xLeftContent, yTopLabel, widthContent, heightLabel);
			this.nomVariable.Bounds = new Rectangle(xLeftContent, yTopNomVariable, widthContent, height);
			this.listNomsVariables.Bounds = new Rectangle(xLeftContent, yTopContent, widthContent, heightContent);
			// On a 240x320 screen, xLeft is 168, width 60, height 24 and the button step 28.
			// Store, Push, Recall and Delete then sit at y 24, 52, 80 and 108, each 24 tall with a
			// 4-pixel gap.
			this.buttonStore.Bounds = new Rectangle(xLeft, yStore, width, height);
			this.buttonPush.Bounds = new Rectangle(xLeft, yPush, width, height);
			this.buttonGetContent.Bounds = new Rectangle(xLeft, yGetContent, width, height);
			this.buttonDelete.Bounds = new Rectangle(xLeft, yDelete, width, height);
			// The picture sits one pixel below the list. On 240x320 that is y 160, 216 wide and 89
			// tall, the casts truncating.
			this.picContent.Bounds = new Rectangle(xLeftContent, yTopContent + heightContent +1, widthPic, heightPic);
		}

		#region Code gÃ©nÃ©rÃ© par le concepteur Windows Forms
		/// <summary>
		/// MÃ©thode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette mÃ©thode avec l'Ã©diteur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.listNomsVariables = new System.Windows.Forms.ListBox();
			this.buttonStore = new System.Windows.Forms.Button();
			this.buttonPush = new System.Windows.Forms.Button();
			this.buttonGetContent = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.nomVariable = new System.Windows.Forms.TextBox();
			this.labelNomVariable = new System.Windows.Forms.Label();
			this.menuPrincipal = new System.Windows.Forms.MainMenu();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.picContent = new System.Windows.Forms.PictureBox();
			// 
			// listNomsVariables
			// 
			this.listNomsVariables.Size = new System.Drawing.Size(100, 93);
			this.listNomsVariables.SelectedValueChanged += new System.EventHandler(this.listNomsVariables_SelectedValueChanged);
			// 
			// buttonStore
			// 
			this.buttonStore.Text = "Store";
			this.buttonStore.Click += new System.EventHandler(this.buttonStore_Click);
			// 
			// buttonPush
			// 
			this.buttonPush.Text = "Push";
			this.buttonPush.Click += new System.EventHandler(this.buttonPush_Click);
			// 
			// buttonGetContent
			// 
			this.buttonGetContent.Text = "Recall";
			this.buttonGetContent.Click += new System.EventHandler(this.buttonGetContent_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// nomVariable
			// 
			this.nomVariable.Text = "";
			this.nomVariable.LostFocus += new System.EventHandler(this.nomVariable_LostFocus);
			this.nomVariable.GotFocus += new System.EventHandler(this.nomVariable_GotFocus);
			// 
			// labelNomVariable
			// 
			this.labelNomVariable.Text = "Variable name:";
			// 
			// FormGestionVariables
			// 
			this.Controls.Add(this.picContent);
			this.Controls.Add(this.labelNomVariable);
			this.Controls.Add(this.nomVariable);
			this.Controls.Add(this.listNomsVariables);
			this.Controls.Add(this.buttonStore);
			this.Controls.Add(this.buttonPush);
			this.Controls.Add(this.buttonGetContent);
			this.Controls.Add(this.buttonDelete);
			this.Menu = this.menuPrincipal;
			this.Text = "Variables management";
			this.Resize += new System.EventHandler(this.ResizeForm);
			this.Load += new System.EventHandler(this.FormGestionVariables_Load);
		}
		#endregion

		/// <summary>
		/// Evenement se produisant Ã  l'affichage de la fenÃªtre
		/// </summary>
		private void FormGestionVariables_Load(object sender, EventArgs e)
		{
			majListeNomsDeVariables();
			this.nomVariable.Focus();
			this.nomVariable.Text = "";
			// After rebinding, the name box is cleared and the selection removed, so the dialog
			// opens with no name chosen. The handler ignores index -1.
			this.listNomsVariables.SelectedIndex = -1;
		}

		// mÃ j la listBox contenant les noms des variables
		private void majListeNomsDeVariables() {
			System.Array arr = System.Array.CreateInstance(typeof(string), Machine.variables.Count);
				
			Machine.variables.Keys.CopyTo(arr, 0);
			this.listNomsVariables.DataSource = arr;
		}

		// sauvegarder un Ã©lÃ©ment de la pile dans la hashtable
		private void buttonStore_Click(object sender, System.EventArgs e)
		{
			// The dialog closes only on success, leaving the name open for correction.
			if (Machine.storeVariable(this.nomVariable.Text)){
				this.Close();
			}
		}

		// Empiler l'Ã©lÃ©ment contenu dans la hashtable
		private void buttonPush_Click(object sender, EventArgs e)
		{
			if (Machine.pushVariable(this.nomVariable.Text)){
				this.Close();
			}
			else {
				Erreur.afficherErreur(Erreur.ERR.Undefined_variable_name);
			}
		}

		// supprimer une variable de la pile
		private void buttonDelete_Click(object sender, EventArgs e)
		{
			if (Machine.deleteVariable(this.nomVariable.Text)){
				// The list is a snapshot of the keys, so it is rebuilt after a deletion. The
				// actions that succeed otherwise close the dialog instead.
				majListeNomsDeVariables();
			}
			else {
				Erreur.afficherErreur(Erreur.ERR.Undefined_variable_name);
			}
		}

		// rÃ©cupÃ©rer une variable mais en sâ€™arrangeant pour ne pas sauvegarder l'actuel contenu du presse-papier
		private void buttonGetContent_Click(object sender, EventArgs e)
		{
			if (Machine.getContenuVariable(this.nomVariable.Text)){
				this.Close();
			}
			else {
				Erreur.afficherErreur(Erreur.ERR.Undefined_variable_name);
			}
		}

		// affiche le dessin de la variable sÃ©lectionnÃ©e
		private void listNomsVariables_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (this.listNomsVariables.SelectedIndex != -1) {
				// The buttons act on the text box, not on the list, so selecting an entry only
				// copies its name there.
				this.nomVariable.Text = this.listNomsVariables.SelectedValue.ToString();
				Variable v = (Variable) Machine.getVariable(this.nomVariable.Text);
				// This reuses a cached image if the content has one, but does not keep a newly
				// drawn one.
				this.picContent.Image = v.getContenu().getImage(false, false);
			}
		}

		private void nomVariable_GotFocus(object sender, EventArgs e)
		{
			// The soft keyboard shows only while the name box has focus.
			this.inputPanel.Enabled = true;
		}

		private void nomVariable_LostFocus(object sender, EventArgs e)
		{
			this.inputPanel.Enabled = false;		
		}

	}
}
