using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace MyPocketCalc
{
	/// <summary>
	/// Fenêtre principale de MyPocketCalc
	/// </summary>
	public class CalculatricePPC : Form
	{
		/// <summary>
		/// Boite de saisie pour windows mobile (clavier virtuel)
		/// </summary>
		private InputPanel inputPanel;
		/// <summary>
		/// Touches de la calculatrice
		/// </summary>
		private Button[,] touche;
		/// <summary>
		/// Ecran LCD de la calculatrice
		/// </summary>
		private PictureBox ecranLCD;
		// Menu principal et menu 'File'
		private MainMenu menuPrincipal;
		private MenuItem menuFile;
		private MenuItem menuFileHelp;
		private MenuItem menuFileAbout;
		private MenuItem menuFileOptions;
		private MenuItem menuFileExit;
		// Menu 'Const'
		private MenuItem menuConst;
		private MenuItem menuConstPi;
		private MenuItem menuConstE;
		private MenuItem menuConstNA;
		private MenuItem menuConstC;
		// Menu 'Stack'
		private MenuItem menuStack;
		private MenuItem menuStackClear;
		private MenuItem menuStackToNumeric;
		private MenuItem menuStackSeparateur;
		private MenuItem menuStackBase;
		private MenuItem menuStackBaseBin;
		private MenuItem menuStackBaseOct;
		private MenuItem menuStackBaseDec;
		private MenuItem menuStackBaseHex;
		private MenuItem menuStackAngle;
		private MenuItem menuStackAngleDegree;
		private MenuItem menuStackAngleRadian;
		// Menu 'Func'
		private MenuItem menuFunc;
		private MenuItem menuFuncTrigonometric;
		private MenuItem menuFuncHyperbolic;
		private MenuItem menuFuncBitwise;
		private MenuItem menuFuncMisc;
		private MenuItem menuFuncSin;
		private MenuItem menuFuncCos;
		private MenuItem menuFuncTan;
		private MenuItem menuFuncAsin;
		private MenuItem menuFuncAcos;
		private MenuItem menuFuncAtan;
		private MenuItem menuFuncSinh;
		private MenuItem menuFuncCosh;
		private MenuItem menuFuncTanh;
		private MenuItem menuFuncAsinh;
		private MenuItem menuFuncAcosh;
		private MenuItem menuFuncAtanh;
		private MenuItem menuFuncAbs;
		private MenuItem menuFuncFact;
		private MenuItem menuFuncMod;
		private MenuItem menuFuncFloor;
		private MenuItem menuFuncCeiling;
		private MenuItem menuFuncMax;
		private MenuItem menuFuncMin;
		// Menu 'Vars'
		private MenuItem menuVars;
		private MenuItem menuVarsPush;
		private MenuItem menuVarsManagement;
		private MenuItem menuVarsStoreTo;
		private MenuItem menuVarsRecall;
		private MenuItem menuVarsSeparator;
		private MenuItem[] menuVarsPushLast;
		private MenuItem[] menuVarsStoreToLast;
		// paramètres liés à l'ecran LCD pour permettre l'effet browser
		private int xDownLCD = 0, yDownLCD = 0;
		/// <summary>
		/// Type des touches de la calculatrice
		/// </summary>
		private enum TOUCHE
		{
			CHIFFRE,
			BASIC_OP,
			OK
		}
		/// <summary>
		/// Variable obligatoire du concepteur
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Constructeur de la calculatrice
		/// </summary>
		public CalculatricePPC()
		{
			// Initialiser les composants
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées
		/// </summary>
		/// <param name="disposing">libérer les ressources managées</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Ajouter un bouton à la calculatrice
		/// </summary>
		/// <param name="_libelle">Libellé du bouton</param>
		/// <param name="_colonne">numéro de la colonne</param>
		/// <param name="_ligne">numéro de la ligne</param>
		/// <param name="_typeTouche">type de la touche</param>
		/// <param name="_e">gestionnaire d'évènement liée à la touche</param>
		/// <returns>Bouton cree</returns>
		private Button ajouterBouton(string _libelle, int _colonne, int _ligne, TOUCHE _typeTouche, EventHandler _e)
		{
			Button bouton = new Button();
			// configuration du libelle du bouton
			bouton.Text = _libelle;
			// configuration de la police d'écriture
			bouton.Font = Parametres.fontTexteTouche;
			// configuration de l'évènement associé
			bouton.Click += _e;
			// configuration de l'évènement associé au clavier (vers les touches)
			bouton.KeyDown += new KeyEventHandler(this.CalculatricePPC_KeyDown);
			bouton.PreviewKeyDown += new PreviewKeyDownEventHandler(this._bouton_PreviewKeyDown);
			// re-gain du focus par le formulaire à chaque click
			bouton.Click += new EventHandler(this._bouton_SetFocusToForm);
			// There is no default branch; every TOUCHE value sets both colors.
			switch (_typeTouche)
			{
				case TOUCHE.CHIFFRE :
					bouton.BackColor = Parametres.figureKeyBackColor;
					bouton.ForeColor = Parametres.figureKeyTextColor;
					break;
				case TOUCHE.BASIC_OP :
					bouton.BackColor = Parametres.basicOpKeyBackColor;
					bouton.ForeColor = Parametres.basicOpTextColor;
					break;
				case TOUCHE.OK :
					bouton.BackColor = Parametres.okKeyBackColor;
					bouton.ForeColor = Parametres.okKeyTextColor;
					break;
			}
			// enregistrement du bouton dans le tableau de touches
			touche[_colonne, _ligne] = bouton;
			// ajout du bouton dans les controles de base
			Controls.Add(bouton);
			return bouton;
		}

		/// <summary>
		/// Ajouter un menu à la barre de menu
		/// </summary>
		/// <param name="_libelle">libellé du menu</param>
		/// <param name="_menuPere">Menu auquel il est rattaché</param>
		/// <param name="_e">gestionnaire d'évènement du menu</param>
		/// <returns></returns>
		private MenuItem ajouterMenu(string _libelle, MenuItem _menuPere, EventHandler _e)
		{
			MenuItem menu = new MenuItem();
			// configuration du libelle
			menu.Text = _libelle;
			// configuration de l'évènement
			menu.Click += _e;
			// ajout d'un menu 'fils'
			_menuPere.MenuItems.Add(menu);
			return menu;
		}

		/// <summary>
		/// Initialiser tout les composants de la Form
		/// </summary>
		private void InitializeComponent()
		{
			// Initialisation du clavier
			inputPanel = new InputPanel();
			// Initialisation des boutons de la calculatrice
			this.InitializeBoutons();
			// Initialisation de la barre de menu
			this.InitializeMenus();
			// Configuration de la fenêtre
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Text = "MyPocketCalc";
			this.Load += new EventHandler(this.CalculatricePPC_Load);
			this.Closed += new EventHandler(this.menuFileExit_Click);
			this.Resize += new EventHandler(this.resizeForm);
			// Initialisation de l'écran LCD de la calculatrice
			this.InitializeEcranLCD();
			// Resize de la Form et donc de tous ses composants
			this.resizeForm(null, null);
			// Configuration de l'évènement associé au clavier (vers les touches)
			this.KeyDown += new KeyEventHandler(this.CalculatricePPC_KeyDown);
		}

		/// <summary>
		/// Initialiser les menus et leurs gestionnaires d'événements
		/// </summary>
		private void InitializeMenus()
		{
			// Menu principal de la calculatrice
			menuPrincipal = new MainMenu();
			// Construction du menu 'File...'
			menuFile = new MenuItem();
			menuFile.Text = "File";
			// Most submenus are built on the first Popup, not at startup. Each guard tests a field
			// assigned inside its own block, so the block runs only once.
			menuFile.Popup += new EventHandler(this.ajMenuFile);
			// Construction du sous-menu 'Help'
			menuFileHelp = ajouterMenu("Help", menuFile, new EventHandler(Utilitaire.AfficherAide));
			// Construction du menu 'Stack...'
			menuStack = new MenuItem();
			menuStack.Text = "Stack";
			menuStack.Popup += new EventHandler(this.ajMenuStack);
			// Construction des sous-menus 'Clear'
			menuStackClear = ajouterMenu("Clear...", menuStack, new EventHandler(this.effacerPile));
			// Construction du menu 'Const...'
			menuConst = new MenuItem();
			menuConst.Text = "Const";
			menuConst.Popup += new EventHandler(this.ajMenuConst);
			// Construction des clefs de Pi dans menuConst
			menuConstPi = ajouterMenu("π", menuConst, new EventHandler(this.insererConstante));
			// Construction du menu 'Func...'
			menuFunc = new MenuItem();
			menuFunc.Text = "Func";
			menuFunc.Popup += new EventHandler(this.ajMenuFunc);
			// Construction du sous-menu 'Trigonometric...'
			menuFuncTrigonometric = new MenuItem();
			menuFuncTrigonometric.Text = "Trigonometric";
			// Construction du menu 'Vars...'
			menuVars = new MenuItem();
			menuVars.Text = "Vars";
			menuVars.Popup += new EventHandler(this.ajMenuVars);
			// Construction du menu 'Push Var:'
			menuVarsPush = new MenuItem();
			menuVarsPush.Text = "    Push Var:    ";
			// Ajout des menus 'File...', 'Func...', 'Trigonometric...', 'Stack...', 'Vars...' et 'Const...' à la barre de menu principal
			menuPrincipal.MenuItems.Add(this.menuFile);
			menuPrincipal.MenuItems.Add(this.menuFunc);
			// Trigonometric is attached at startup. Hyperbolic, BitWise and Misc are appended on
			// first popup, so Trigonometric always comes first in Func.
			this.menuFunc.MenuItems.Add(this.menuFuncTrigonometric);
			this.menuPrincipal.MenuItems.Add(this.menuStack);
			this.menuPrincipal.MenuItems.Add(this.menuVars);
			this.menuVars.MenuItems.Add(this.menuVarsPush);
			this.menuPrincipal.MenuItems.Add(this.menuConst);
			// Initialisation de la calculatrice avec le menu principal (fixé en dur)
			this.Menu = menuPrincipal;
		}

		/// <summary>
		/// Initializer l'ecran LCD de la calculatrice
		/// </summary>
		private void InitializeEcranLCD()
		{
			ecranLCD = new PictureBox();
			ecranLCD.BackColor = Parametres.stackBackColor;
			ecranLCD.Location = new Point(0, 0);
			ecranLCD.MouseDown += new MouseEventHandler(this.mouseDownLCD);
			ecranLCD.MouseUp += new MouseEventHandler(this.mouseUpLCD);
			ecranLCD.MouseMove += new MouseEventHandler(this.mouseMoveLCD);
			ecranLCD.Paint += new PaintEventHandler(this.paintLCD);
			Controls.Add(ecranLCD);
		}

		/// <summary>
		/// Paint de l'écran LCD
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void paintLCD(object sender, PaintEventArgs e)
		{
			// Painting asks for the image with no redraw and zero offsets, so a repaint never
			// moves the stack.
			e.Graphics.DrawImage(Machine.getPile().getImage(false, 0, 0, 0), 0, 0);
		}

		/// <summary>
		/// Initializer les boutons de la calculatrice
		/// </summary>
		private void InitializeBoutons()
		{
			EventHandler eventOP = new EventHandler(this.presserOp);
			EventHandler eventChiffre = new EventHandler(this.presserChiffre);
			// Column 0 and row 0 are never filled. resizeForm walks columns 1..6 and rows 1..5 and
			// sets Bounds on each cell, so every one of those 30 cells must hold a button, or
			// resizing throws.
			touche = new Button[7, 6];
			// La première case [0][...] sert à rien
			// Event dans case [1][...]
			ajouterBouton("sin", 1, 1, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("cos", 1, 2, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("tan", 1, 3, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("1/x", 1, 4, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("Log", 1, 5, TOUCHE.BASIC_OP, eventOP);
			// Event dans case [2][...]
			ajouterBouton("√", 2, 1, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("x²", 2, 2, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("y^x", 2, 3, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("e^x", 2, 4, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("ln", 2, 5, TOUCHE.BASIC_OP, eventOP);
			// Event dans case [3][...]
			ajouterBouton("swap", 3, 1, TOUCHE.BASIC_OP, new EventHandler(this.presserSWAP));
			ajouterBouton("7", 3, 2, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("4", 3, 3, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("1", 3, 4, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("0", 3, 5, TOUCHE.CHIFFRE, eventChiffre);
			// Event dans case [4][...]
			ajouterBouton("<<", 4, 1, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("8", 4, 2, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("5", 4, 3, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("2", 4, 4, TOUCHE.CHIFFRE, eventChiffre);
			// The separator key's label comes from the settings, and that label is exactly what
			// gets typed.
			ajouterBouton(Parametres.separateurDecimal, 4, 5, TOUCHE.CHIFFRE, new EventHandler(this.presserChiffre));
			// Event dans case [5][...]
			ajouterBouton("E", 5, 1, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("9", 5, 2, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("6", 5, 3, TOUCHE.CHIFFRE, eventChiffre);
			ajouterBouton("3", 5, 4, TOUCHE.CHIFFRE, eventChiffre);
			// Colored like a digit key but handled as a sign change.
			ajouterBouton("+/-", 5, 5, TOUCHE.CHIFFRE, new EventHandler(this.presserOppose));
			// Event dans case [6][...]
			ajouterBouton("/", 6, 1, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("*", 6, 2, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("-", 6, 3, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("+", 6, 4, TOUCHE.BASIC_OP, eventOP);
			ajouterBouton("OK", 6, 5, TOUCHE.OK, new EventHandler(this.presserOK));
		}

		#endregion

		/// <summary>
		/// Gestion du remplissage du menu 'File'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ajMenuFile(object sender, EventArgs e)
		{
			if(menuFileAbout == null)
			{
				// Construction des sous-menus 'about' 'Options' et 'Exit'
				menuFileAbout = ajouterMenu("About...", menuFile, new EventHandler(this.menuFileAbout_Click));
				menuFileOptions = ajouterMenu("Options...", menuFile, new EventHandler(this.menuFileOptions_Click));
				menuFileExit = ajouterMenu("Exit", menuFile, new EventHandler(this.menuFileExit_Click));
			}
		}

		/// <summary>
		/// Gestion du remplissage des menus 'Func', 'Hyperbolic', 'BitWise' et 'Misc'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ajMenuFunc(object sender, EventArgs e)
		{
			// The Trigonometric entries are created here too, so that submenu stays empty until
			// Func has been opened once.
			if(menuFuncHyperbolic == null)
			{
				// Construction du sous-menu 'Hyperbolic'
				EventHandler eventOP = new EventHandler(this.presserOp);
				menuFuncHyperbolic = new MenuItem();
				menuFuncHyperbolic.Text = "Hyperbolic";
				menuFunc.MenuItems.Add(menuFuncHyperbolic);
				// Construction du sous-menu 'BitWise'
				menuFuncBitwise = new MenuItem();
				menuFuncBitwise.Text = "BitWise";
				menuFunc.MenuItems.Add(menuFuncBitwise);
				// Construction du sous-menu 'Misc'
				menuFuncMisc = new MenuItem();
				menuFuncMisc.Text = "Misc";
				menuFunc.MenuItems.Add(menuFuncMisc);
				// Construction des sous-menus de 'Trigonometric...'
				menuFuncSin = ajouterMenu("sin", menuFuncTrigonometric, eventOP);
				menuFuncCos = ajouterMenu("cos", menuFuncTrigonometric, eventOP);
				menuFuncTan = ajouterMenu("tan", menuFuncTrigonometric, eventOP);
				menuFuncAsin = ajouterMenu("asin", menuFuncTrigonometric, eventOP);
				menuFuncAcos = ajouterMenu("acos", menuFuncTrigonometric, eventOP);
				menuFuncAtan = ajouterMenu("atan", menuFuncTrigonometric, eventOP);
				// Construction des sous-menus de 'Hyperbolic...'
				menuFuncSinh = ajouterMenu("sinh", menuFuncHyperbolic, eventOP);
				menuFuncCosh = ajouterMenu("cosh", menuFuncHyperbolic, eventOP);
				menuFuncTanh = ajouterMenu("tanh", menuFuncHyperbolic, eventOP);
				menuFuncAsinh = ajouterMenu("asinh", menuFuncHyperbolic, eventOP);
				menuFuncAcosh = ajouterMenu("acosh", menuFuncHyperbolic, eventOP);
				menuFuncAtanh = ajouterMenu("atanh", menuFuncHyperbolic, eventOP);
				// Construction des sous-menus de 'BitWise...'
				ajouterMenu("not", menuFuncBitwise, eventOP);
				ajouterMenu("and", menuFuncBitwise, eventOP);
				ajouterMenu("or", menuFuncBitwise, eventOP);
				ajouterMenu("xor", menuFuncBitwise, eventOP);
				ajouterMenu("rleft", menuFuncBitwise, eventOP);
				ajouterMenu("rright", menuFuncBitwise, eventOP);
				// Construction des sous-menus de 'Misc...'
				menuFuncAbs = ajouterMenu("|x|", menuFuncMisc, eventOP);
				menuFuncFact = ajouterMenu("!", menuFuncMisc, eventOP);
				menuFuncMod = ajouterMenu("mod", menuFuncMisc, eventOP);
				menuFuncFloor = ajouterMenu("floor", menuFuncMisc, eventOP);
				menuFuncCeiling = ajouterMenu("ceiling", menuFuncMisc, eventOP);
				menuFuncMax = ajouterMenu("max", menuFuncMisc, eventOP);
				menuFuncMin = ajouterMenu("min", menuFuncMisc, eventOP);
				ajouterMenu("rand", menuFuncMisc, eventOP);
			}
		}

		/// <summary>
		/// Gestion du remplissage du menu 'Stack'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ajMenuStack(object sender, EventArgs e)
		{
			if(menuStackToNumeric == null)
			{
				// Construction des sous-menus '->numeric'
				menuStackToNumeric = ajouterMenu("->numeric", menuStack, new EventHandler(this.presserOp));
				// Construction de la sous-menu séparateur
				menuStackSeparateur = new MenuItem();
				// A "-" label shows as a separator line in Windows menus.
				menuStackSeparateur.Text = "-";
				menuStack.MenuItems.Add(menuStackSeparateur);
				// Construction des sous-menus 'Base...' et 'Angle...'
				menuStackBase = ajouterMenu("Base", menuStack, new EventHandler(this.EvenementVide));
				menuStackAngle = ajouterMenu("Angle", menuStack, new EventHandler(this.EvenementVide));
				// Construction des menus 'Bin' 'Oct' 'Dec' 'Hex'
				menuStackBaseBin = ajouterMenu("Bin", menuStackBase, new EventHandler(this.ChangerBase));
				menuStackBaseOct = ajouterMenu("Oct", menuStackBase, new EventHandler(this.ChangerBase));
				menuStackBaseDec = ajouterMenu("Dec", menuStackBase, new EventHandler(this.ChangerBase));
				menuStackBaseHex = ajouterMenu("Hex", menuStackBase, new EventHandler(this.ChangerBase));
				// The check mark starts from the saved base. ChangerBase keeps it up to date
				// afterwards.
				majMenuStackBaseChecked(Parametres.stackBase);
				// Construction des menus 'Degree' et 'Radian'
				menuStackAngleDegree = ajouterMenu("Degree", menuStackAngle, new EventHandler(this.ChangerAngle));
				menuStackAngleRadian = ajouterMenu("Radian", menuStackAngle, new EventHandler(this.ChangerAngle));
				majMenuStackAngleChecked();
			}
		}

		/// <summary>
		/// Gestion du remplissage du menu 'Vars'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ajMenuVars(object sender, EventArgs e)
		{
			if(menuVarsManagement == null)
			{
				// Construction des sous-menus 'Push Var @'
				menuVarsPushLast = new MenuItem[Parametres.nbLRUVars];
				// Items are added from the highest index down, so index 0 ends up last, just above
				// 'Store to'.
				for(int i = Parametres.nbLRUVars-1; i >= 0; i--)
				{
					// Created with empty text; the variable names are filled in by
					// majMenuVarsPushLast.
					menuVarsPushLast[i] = ajouterMenu("", menuVars, new EventHandler(this.insererVariable));
				}
				// Construction du menu 'Store to'
				menuVarsStoreTo = ajouterMenu("Store to", menuVars, new EventHandler(this.EvenementVide));
				// Construction des sous-menus 'Store @'
				menuVarsStoreToLast = new MenuItem[Parametres.nbLRUVars];
				for(int i = Parametres.nbLRUVars-1; i >= 0; i--)
				{
					menuVarsStoreToLast[i] = ajouterMenu("", menuVarsStoreTo, new EventHandler(this.storeVariable));
				}
				// Construction du menu séparateur
				menuVarsSeparator = ajouterMenu("-", menuVars, new EventHandler(this.EvenementVide));
				// Construction du menu 'Recall'
				menuVarsRecall = ajouterMenu("Recall", menuVars, new EventHandler(this.recallVariable));
				// Construction du menu 'Manage...'
				menuVarsManagement = ajouterMenu("Manage...", menuVars, new EventHandler(this.managementVariables));
			}
			// Runs on every popup, outside the guard, so the names always reflect the current
			// Machine.nomLastVariables.
			this.majMenuVarsPushLast(null, null);
		}

		/// <summary>
		/// Gestion du remplissage du menu 'Const'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ajMenuConst(object sender, EventArgs e)
		{
			if(menuConstE == null)
			{
				// Construction des clefs 'e', 'NA' et 'c' dans menuConst
				menuConstE = ajouterMenu("e", menuConst, new EventHandler(this.insererConstante));
				menuConstNA = ajouterMenu("NA", menuConst, new EventHandler(this.insererConstante));
				menuConstC = ajouterMenu("c", menuConst, new EventHandler(this.insererConstante));
			}
		}

		/// <summary>
		/// Gestion des touches du clavier pour le choix des élements de la pile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CalculatricePPC_KeyDown(object sender, KeyEventArgs e)
		{
			// ATTENTION : ces commandes sont spécifiques au périphérique utilisé
			switch(e.KeyCode) {
				// Up and Down pass y = 1 with a vertical delta of 24 pixels. Left and Right pass a
				// point 5 pixels above the stack's bottom edge with a horizontal delta of 32
				// pixels.
				case Keys.Down :
					this.redrawPile(false, 1, 0, -24);
					break;
				case Keys.Up :
					this.redrawPile(false, 1, 0, 24);
					break;
				case Keys.Left :
					this.redrawPile(false, Machine.getPile().hauteur-5, 32, 0);
					break;
				case Keys.Right :
					this.redrawPile(false, Machine.getPile().hauteur-5, -32, 0);
					break;
			}
		}

		/// <summary>
		/// Les flèches sont des touches d'entrée du bouton : elles vont à KeyDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _bouton_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			e.IsInputKey = e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right;
		}

		/// <summary>
		/// Gestionnaire d'évènement chargé de re-focaliser la fenêtre après un click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _bouton_SetFocusToForm(object sender, EventArgs e)
		{
			this.Focus();
		}

		/// <summary>
		/// Gestionnaire d'évènement del'item 'about' menu 'File'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuFileAbout_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("MyPocketCalc" +
				"\n" + "v" + Assembly.GetExecutingAssembly().GetName().Version +
				"\n" + "© Jane Doe 2003-2005" +
				"\n\n" + "This software is freely distribuable." + "\n\n",
				"About...");
		}

		/// <summary>
		/// Gestionnaire d'évènement de l'item 'Options' menu 'File'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuFileOptions_Click(object sender, EventArgs e)
		{
			FormParametres optionForm = new FormParametres();
			optionForm.ShowDialog();
			optionForm.Dispose();
			// The options dialog is modal, so the full redraw happens only after it closes,
			// picking up any changed display settings.
			this.redrawPile(true);
			this.BringToFront();
		}

		/// <summary>
		/// Gestionnaire d'évènement de l'item 'Exit' menu 'File'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuFileExit_Click(object sender, EventArgs e)
		{
			// Commits the number being typed before the form is disposed.
			if(Machine.getPile().isNbEnCoursDeSaisie) this.presserOK(null, null);
			this.Dispose();
		}

		/// <summary>
		/// Redessiner la pile
		/// </summary>
		/// <param name="_redessiner">redessinage necessaire oui ou non</param>
		/// <param name="_posYObjetADeplacer">position vertical de l'objet à déplacer</param>
		/// <param name="_deltaXObjetADeplacer">écart horizontal de deplacement de l'objet</param>
		/// <param name="_deltaYObjetADeplacer">écart vertical de deplacement de l'objet</param>
		private void redrawPile(bool _redessiner, int _posYObjetADeplacer, int _deltaXObjetADeplacer, int _deltaYObjetADeplacer) 
		{
			ecranLCD.Image = Machine.getPile().getImage(_redessiner, _posYObjetADeplacer, _deltaXObjetADeplacer, _deltaYObjetADeplacer);
		}

		/// <summary>
		/// Redessiner la pile
		/// </summary>
		/// <param name="_redessiner">redessinage necessaire oui ou non</param>
		private void redrawPile(bool _redessiner)
		{
			this.redrawPile(_redessiner, 0, 0, 0);
		}

		/// <summary>
		/// Gestionnaire d'évènement des touches chiffres de la calculatrice
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void presserChiffre(object sender, EventArgs e)
		{
			// The key's label is the text typed, including "E" and the decimal separator key.
			Machine.getPile().presserChiffre(((Control)sender).Text);
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement de la touche '+/-'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void presserOppose(object sender, EventArgs e)
		{
			// Each action that changes the stack first resets the vertical scroll, so the result
			// appears in view.
			Machine.getPile().resetOffsetY();
			Machine.effectuerOppose();
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement de la touche 'Entrée'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void presserOK(object sender, EventArgs e)
		{
			Pile pile = Machine.getPile();
			pile.resetOffsetY();
			// OK does nothing on an empty stack. Otherwise it commits the number being typed or,
			// if none is being typed, duplicates the top.
			if(pile.Count >= 1)
			{
				if(pile.isNbEnCoursDeSaisie == true)
					pile.validerNbSaisi();
				else
					pile.dup();
				this.redrawPile(false);
			}
		}

		/// <summary>
		/// Gestionnaire d'évènement de la touche 'SWAP'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void presserSWAP(object sender, EventArgs e)
		{
			Machine.getPile().swap();
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement des items de menu 'func', 'BitWise', 'Hyperbolic' et 'Misc'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void presserOp(object sender, EventArgs e)
		{
			// The key or menu label is the operation name passed to Machine. Renaming a label
			// changes which operation runs. The same applies to constants, bases ("Bin", "Oct",
			// "Dec", "Hex") and angle mode ("Degree").
			String opName = getLibelle(sender);
			Machine.getPile().resetOffsetY();
			Machine.effectuerOp(opName);
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement de l'item 'Clear' du menu 'Stack'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void effacerPile(object sender, EventArgs e)
		{
			Machine.effacerPile(true);
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement des items de menu 'PI', 'c', 'e', 'NA', ...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void insererConstante(object sender, EventArgs e)
		{
			String constantName = getLibelle(sender);
			Machine.getPile().resetOffsetY();
			Machine.insererConstante(constantName);
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement des items 'Push Var @'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void insererVariable(object sender, EventArgs e)
		{
			String varName = getLibelle(sender);
			// Any number being typed is reset before the variable is pushed.
			Machine.getPile().reinitialiserSaisieNombre();
			Machine.getPile().resetOffsetY();
			Machine.pushVariable(varName);
			this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement des items 'Store @'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void storeVariable(object sender, EventArgs e)
		{
			String varName = getLibelle(sender);
			Machine.getPile().resetOffsetY();
			// The display is redrawn only when the store reports success.
			if(Machine.storeVariable(varName))
				this.redrawPile(false);
		}

		/// <summary>
		/// Gestionnaire d'évènement des actions relatives à la pile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mouseDownLCD(object sender, MouseEventArgs e)
		{
			this.xDownLCD = e.X;
			this.yDownLCD = e.Y;
		}

		/// <summary>
		/// Gestionnaire d'évènement des actions relatives à la pile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mouseMoveLCD(object sender, MouseEventArgs e)
		{
			// Passes the movement since the previous event, then moves the anchor, so each event
			// applies only the new part of the drag. Example: down at y 50, move to 60 gives a
			// delta of 10; a next move to 65 gives 5.
			if(e.Button == MouseButtons.None) return; // a stylus only moves while it touches
			this.redrawPile(false, this.yDownLCD, e.X - this.xDownLCD, e.Y - this.yDownLCD);
			this.xDownLCD = e.X;
			this.yDownLCD = e.Y;
		}

		/// <summary>
		/// Gestionnaire d'évènement des actions relatives à la pile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mouseUpLCD(object sender, MouseEventArgs e)
		{
			// Applies whatever movement remains since the last move event; a release with no
			// motion passes a delta of 0.
			this.redrawPile(false, this.yDownLCD, e.X - this.xDownLCD, e.Y - this.yDownLCD);
		}

		/// <summary>
		/// Gestionnaire d'évènement des actions relatives à la pile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void managementVariables(object sender, EventArgs e)
		{
			FormGestionVariables formGestionVar = new FormGestionVariables();
			formGestionVar.ShowDialog();
			formGestionVar.Dispose();
			this.redrawPile(false);
			this.BringToFront();
		}

		/// <summary>
		/// Gestionnaire d'évènement de l'item 'Recall'
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void recallVariable(object sender, EventArgs e)
		{
			Machine.getPile().resetOffsetY();
			Machine.getContenuVariable();
			this.redrawPile(false);
		}

		/// <summary>
		/// Met à jour les variables utilisées récemment
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void majMenuVarsPushLast(Object sender, EventArgs e)
		{
			// The two arrays exist only after the Vars menu has been opened once. nomLastVariables
			// must hold at least nbLRUVars names.
			for(int i = 0; i < Parametres.nbLRUVars; i++)
			{
				menuVarsPushLast[i].Text = Machine.nomLastVariables[i];
				menuVarsStoreToLast[i].Text = Machine.nomLastVariables[i];
			}
		}

		/// <summary>
		/// Récupère le libellé e l'objet sender en tenant compte s'il as été cliqué à
		/// la souris ou au stylet (Control) ou à l'aide du clavier (MenuItem)
		/// </summary>
		/// <param name="sender">objet émetteur</param>
		/// <returns></returns>
		public static string getLibelle(object sender)
		{
			// Key presses send a Control; menu selections send a MenuItem. Any other sender throws
			// an InvalidCastException on the cast.
			if(sender is System.Windows.Forms.Control)
				return ((Control)sender).Text;
			else
				return ((MenuItem)sender).Text;
		}

		/// <summary>
		/// Evenement vide
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EvenementVide(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Changer la base actuelle de la façon dont les nombres sont affichés
		/// </summary>
		/// <param name="sender">Objet émetteur</param>
		/// <param name="e">Arguments en rapport avec l'évènement</param>
		private void ChangerBase(object sender, EventArgs e)
		{
			// An unmatched label falls back to base 10.
			int mode = 10;
			
			switch(CalculatricePPC.getLibelle(sender))
			{
				case "Bin" :
					mode = 2;
					break;
				case "Oct" :
					mode = 8;
					break;
				case "Dec" :
					mode = 10;
					break;
				case "Hex" :
					mode = 16;
					break;
			}
			majMenuStackBaseChecked(mode);
			Machine.changerbasePile(mode);
			// A full redraw is requested because every number changes its displayed form.
			this.redrawPile(true);
		}

		/// <summary>
		/// Changer l'angle actuelle de la façon dont les nombres sont affichés
		/// </summary>
		/// <param name="sender">Objet émetteur</param>
		/// <param name="e">Arguments en rapport avec l'évènement</param>
		private void ChangerAngle(object sender, EventArgs e)
		{
			// Any label other than "Degree" selects radians.
			Parametres.degreeAngleMode = CalculatricePPC.getLibelle(sender).Equals("Degree");
			majMenuStackAngleChecked();
			this.redrawPile(false);
		}

		/// <summary>
		/// Met à jour les infos sur les base au niveau des menus de stack
		/// </summary>
		/// <param name="_base">Base actuelle</param>
		private void majMenuStackBaseChecked(int _base)
		{
			menuStackBaseBin.Checked = false;
			menuStackBaseOct.Checked = false;
			menuStackBaseDec.Checked = false;
			menuStackBaseHex.Checked = false;
			// A base other than 2, 8, 10 or 16 leaves all four items unchecked.
			switch(_base)
			{
				case 2 :
					menuStackBaseBin.Checked = true;
					break;
				case 8 :
					menuStackBaseOct.Checked = true;
					break;
				case 10 :
					menuStackBaseDec.Checked = true;
					break;
				case 16 :
					menuStackBaseHex.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Met à jour les infos sur les angles au niveau des menus de stack
		/// </summary>
		private void majMenuStackAngleChecked()
		{
			menuStackAngleDegree.Checked = Parametres.degreeAngleMode;
			menuStackAngleRadian.Checked = !Parametres.degreeAngleMode;
		}

		#region Méthode principal

		/// <summary>
		/// Evénement à l'ouverture de l'application
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CalculatricePPC_Load(object sender, EventArgs e)
		{
		}

		#endregion

		#region Gestion de l'affichage (redimensionnement en général) de nos composants
		/// <summary>
		/// Evenement de resize
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void resizeForm(object sender, System.EventArgs e)
		{
			int[] x = new int[7];
			int[] y = new int[6];
			int largeurUneTouche = base.Width / 6, hauteurUneTouche;
			
			Parametres.InitializeParametresEcran();
			Machine.getPile().resetOffsetY();
			// Screen height left after the stack area and two menu bars, split into five key rows
			// by integer division. Example: height 320, stack 100, bar 26 gives (320 - 100 - 52) /
			// 5 = 33.
			hauteurUneTouche = (Screen.PrimaryScreen.Bounds.Height
				- Parametres.hauteurPile
				- 2 * Parametres.hauteurBarreMenu) / 5;
			// The stack height is recomputed so it takes the remainder of that division. In the
			// example above: 320 - 52 - 5*33 = 103, so the rows fill the screen exactly. It must
			// come after hauteurUneTouche, which reads the old value.
			Parametres.hauteurPile = Screen.PrimaryScreen.Bounds.Height
				- 2 * Parametres.hauteurBarreMenu
				- 5 * hauteurUneTouche;
			// boutons numériques
			x[1] = (Parametres.largeurPile - 6*largeurUneTouche) / 2;
			for(int c = 2; c <= 6; c++)
			{
				x[c] = x[c-1] + largeurUneTouche;
			}
			// The first key row starts directly below the stack area.
			y[1] = Parametres.hauteurPile;
			for(int l = 2; l <= 5; l++)
			{
				y[l] = y[l-1] + hauteurUneTouche;
			}
			for(int c = 1; c <= 6; c++)
			{
				for(int l = 1; l <= 5; l++)
				{
					touche[c, l].Bounds = new Rectangle(x[c], y[l], largeurUneTouche, hauteurUneTouche);
				}
			}
			// The stack is resized first, so the LCD takes the size of the image the stack now
			// produces.
			Machine.getPile().resize();
			ecranLCD.Size = new Size(Machine.getPile().largeur, Machine.getPile().hauteur);
			// Le reste est positionné en dur
		}
		#endregion
	}
}
