/*
 * Lets the user edit the global Parametres settings while the form is open. Each control's change
 * handler writes its value straight into Parametres, rebuilds any value derived from it (the
 * number format string or the stack fonts) and redraws a sample number. The constructor builds
 * both tab pages, then copies the current settings into the controls, and setting those values
 * fires the same handlers. Layout is recomputed from the client size on every Resize. The chosen
 * skin is applied only when the form closes, by reading the selected .skn file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace MyPocketCalc
{
	/// <summary>
	/// Settings form.
	/// </summary>
	public class FormParametres : Form
	{
		#region Private fields

		/// <summary>
		/// Sentinel kept as the first entry of the skin list. Closing loads a skin only when the
		/// selection differs from it.
		/// </summary>
		private static string DO_NOT_CHANGE = "[Do not change]";
		private Font fontLabels = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);

		// general settings
		private TabControl tabControl;

		// general settings
		private TabPage tabPageStack;

		// number settings
		private TabPage tabPageNumbers;

		// general settings
		private Label labelFontSize;

		// general settings
		private NumericUpDown numFontSize;

		// number settings
		private RadioButton rbFmtStd;

		// number settings
		private RadioButton rbFmtSci;

		// number settings
		private RadioButton rbFmtFix;

		// number settings
		private RadioButton rbFmtEng;

		// number settings
		private TrackBar trackBarDecimalPlaces;

		// number settings
		private Label labelPreview;

		// number settings
		private Label labelNbFmt;

		// number settings
		private Label labelDecimalPlaces;

		// number settings
		private Label labelNbDec;

		// number settings
		private PictureBox apercuNbFmt;

		// general settings
		private NumericUpDown numWinHeight;

		// general settings
		private Label labelPcWinHeight;

		// skin
		private ComboBox comboSkinList;

		// skin
		private Label labelSkinFile;

		/// <summary>
		/// Sample value 1234.123456789, drawn in the preview with the current format and decimal
		/// places.
		/// </summary>
		private NbrResultat nbRes;

		#endregion


		#region Constructor & destructor

		public FormParametres()
		{
			this.InitializeComponent();
			// Must run after InitializeComponent, because it adds controls to tabPageNumbers,
			// which InitializeComponent creates. It also fills the skin list.
			this.createTabPageNumbers();

			this.nbRes = new NbrResultat(1234.123456789);
		
			// Setting Checked fires rbFmtChanged, which writes the format back into Parametres and
			// recomputes the format string. A format other than fixed, engineer or scientific
			// selects Standard, so Parametres.numberFormat becomes FORMAT_STANDARD.
			switch(Parametres.numberFormat)
			{
				case Nbr.FORMAT_FIXE:
					this.rbFmtFix.Checked = true;
					break;

				case Nbr.FORMAT_INGENIEUR:
					this.rbFmtEng.Checked = true;
					break;

				case Nbr.FORMAT_SCIENTIFIQUE:
					this.rbFmtSci.Checked = true;
					break;

				default:
					this.rbFmtStd.Checked = true;
					break;
			}

			// The track bar starts at 6 with range 0..14. Its handler fires only if the stored
			// value differs from 6, and a value outside the range makes this assignment throw.
			this.trackBarDecimalPlaces.Value = Parametres.decimalPlaces;

			// numFontSize accepts 4..30, so a stored size outside that range throws here. A value
			// other than 8 fires numFontSize_ValueChanged, which recreates the stack fonts.
			this.numFontSize.Value = Parametres.stackFontSize;
			this.numWinHeight.Value = Parametres.stackPCHeight;

			// Needed because the handlers do not fire when the stored values equal the control
			// defaults.
			this.majPreview();

			//Resizing
			this.Resize += new System.EventHandler(this.ResizeForm);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion
		#region Initialisation

		/// <summary>
		/// Builds the Stack tab. The bounds set here are replaced by ResizeForm whenever the form
		/// is resized.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.tabPageNumbers = new TabPage();
			this.tabPageStack = new TabPage();
			this.labelSkinFile = new Label();
			this.comboSkinList = new ComboBox();
			this.labelPcWinHeight = new Label();
			this.numWinHeight = new NumericUpDown();
			this.numFontSize = new NumericUpDown();
			this.labelFontSize = new Label();
			// ajouter les pages au tabControl
			this.tabControl.Controls.Add(this.tabPageNumbers);
			this.tabControl.Controls.Add(this.tabPageStack);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(240, 294);
			// tabNumbers
			this.tabPageNumbers.Location = new Point(4, 4);
			this.tabPageNumbers.Size = new Size(232, 268);
			// tabStack
			this.tabPageStack.Controls.Add(this.labelSkinFile);
			this.tabPageStack.Controls.Add(this.comboSkinList);
			this.tabPageStack.Controls.Add(this.labelPcWinHeight);
			this.tabPageStack.Controls.Add(this.numWinHeight);
			this.tabPageStack.Controls.Add(this.numFontSize);
			this.tabPageStack.Controls.Add(this.labelFontSize);
			this.tabPageStack.Location = new Point(4, 4);
			this.tabPageStack.Size = new Size(232, 268);
			this.tabPageStack.Text = "Stack";
			//
			// labelSkinFile
			//
			this.labelSkinFile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
			this.labelSkinFile.ForeColor = Color.Navy;
			this.labelSkinFile.Location = new Point(0, 104);
			this.labelSkinFile.Size = new Size(112, 16);
			this.labelSkinFile.Text = "Skin file";
			//
			// comboSkinList
			//
			this.comboSkinList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboSkinList.Location = new Point(8, 136);
			this.comboSkinList.Size = new Size(216, 21);
			//
			// labelPcWinHeight
			//
			this.labelPcWinHeight.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
			this.labelPcWinHeight.ForeColor = Color.Navy;
			this.labelPcWinHeight.Location = new Point(0, 48);
			this.labelPcWinHeight.Size = new Size(112, 16);
			this.labelPcWinHeight.Text = "% of window height";
			//
			// numWinHeight
			//
			this.numWinHeight.Location = new Point(8, 64);
			this.numWinHeight.Size = new Size(72, 20);
			this.numWinHeight.Value = new decimal(new int[] {
			52,
			0,
			0,
			0});
			this.numWinHeight.ValueChanged += new System.EventHandler(this.numWinHeight_ValueChanged);
			//
			// numFontSize
			//
			this.numFontSize.Location = new Point(8, 16);
			this.numFontSize.Maximum = new decimal(new int[] {
			30,
			0,
			0,
			0});
			this.numFontSize.Minimum = new decimal(new int[] {
			4,
			0,
			0,
			0});
			this.numFontSize.Size = new Size(72, 20);
			this.numFontSize.Value = new decimal(new int[] {
			8,
			0,
			0,
			0});
			this.numFontSize.ValueChanged += new System.EventHandler(this.numFontSize_ValueChanged);
			//
			// labelFontSize
			//
			this.labelFontSize.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
			this.labelFontSize.ForeColor = Color.Navy;
			this.labelFontSize.Size = new Size(56, 16);
			this.labelFontSize.Text = "Font size";
			// paramètres du formulaire
			this.BackColor = SystemColors.AppWorkspace;
			this.ClientSize = new Size(240, 296);
			this.Controls.Add(this.tabControl);
			this.Text = "MyPocketCalc";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormParametres_Closing);
		}

		private void createTabPageNumbers()
		{
			this.labelPreview = new Label();
			this.apercuNbFmt = new PictureBox();
			this.rbFmtStd = new RadioButton();
			this.rbFmtSci = new RadioButton();
			this.labelNbFmt = new Label();
			this.rbFmtEng = new RadioButton();
			this.rbFmtFix = new RadioButton();
			this.labelNbDec = new Label();
			this.labelDecimalPlaces = new Label();
			this.trackBarDecimalPlaces = new TrackBar();
			//
			// tabPageNumbers
			//
			this.tabPageNumbers.Controls.Add(this.apercuNbFmt);
			this.tabPageNumbers.Controls.Add(this.labelPreview);
			this.tabPageNumbers.Controls.Add(this.trackBarDecimalPlaces);
			this.tabPageNumbers.Controls.Add(this.labelNbDec);
			this.tabPageNumbers.Controls.Add(this.labelDecimalPlaces);
			this.tabPageNumbers.Controls.Add(this.rbFmtStd);
			this.tabPageNumbers.Controls.Add(this.rbFmtFix);
			this.tabPageNumbers.Controls.Add(this.rbFmtSci);
			this.tabPageNumbers.Controls.Add(this.rbFmtEng);
			this.tabPageNumbers.Controls.Add(this.labelNbFmt);
			this.tabPageNumbers.Location = new Point(4, 4);
			this.tabPageNumbers.Size = new Size(232, 268);
			this.tabPageNumbers.Text = "Numbers";

			//
			// labelPreview
			//
			this.labelPreview.Font = fontLabels;
			this.labelPreview.ForeColor = Color.Navy;
			this.labelPreview.Location = new Point(0, 192);
			this.labelPreview.Size = new Size(120, 24);
			this.labelPreview.Text = "Preview";

			//
			// rbFmtStd
			//
			this.rbFmtStd.Text = "Standard";
			// All four radio buttons share rbFmtChanged, which reads every button rather than the
			// sender.
			this.rbFmtStd.CheckedChanged += new System.EventHandler(this.rbFmtChanged);
			//
			// rbFmtSci
			//
			this.rbFmtSci.Text = "Scientific";
			this.rbFmtSci.CheckedChanged += new System.EventHandler(this.rbFmtChanged);
			//
			// labelNbFmt
			//
			this.labelNbFmt.Font = fontLabels;
			this.labelNbFmt.ForeColor = Color.Navy;
			this.labelNbFmt.Text = "Numbers format";
			//
			// rbFmtEng
			//
			this.rbFmtEng.Text = "Engineer";
			this.rbFmtEng.CheckedChanged += new System.EventHandler(this.rbFmtChanged);
			//
			// rbFmtFix
			//
			this.rbFmtFix.Text = "Fixed";
			this.rbFmtFix.CheckedChanged += new System.EventHandler(this.rbFmtChanged);
			//
			// labelNbDec
			//
			this.labelNbDec.TextAlign = ContentAlignment.TopRight;
			//
			// labelDecimalPlaces
			//
			this.labelDecimalPlaces.Font = fontLabels;
			this.labelDecimalPlaces.ForeColor = Color.Navy;
			this.labelDecimalPlaces.Text = "Decimal places";
			//
			// trackBarDecimalPlaces
			//
			this.trackBarDecimalPlaces.LargeChange = 1;
			// With the default Minimum of 0 this gives 0..14 decimal places. LargeChange 1 makes
			// page steps move one place.
			this.trackBarDecimalPlaces.Maximum = 14;
			this.trackBarDecimalPlaces.Value = 6;
			this.trackBarDecimalPlaces.ValueChanged += new System.EventHandler(this.trackBarDecimalPlaces_ValueChanged);

			this.majSkinList();
		}

		/// <summary>
		/// Every bound derives from a few units of the client size. For 240x296: marginleft 12, dix
		/// 24, quarante 96, cinquante 120, marginTop 14, h 23 (23.68 truncated), minh 28.
		/// </summary>
		private void ResizeForm(Object sender, EventArgs e)
		{
			int marginleft = (int) (this.ClientSize.Width*0.05);
			int dix = marginleft*2;
			int quarante = marginleft*8;
			int cinquante = marginleft*10;
			int marginTop = (int) (this.ClientSize.Height*0.05);
			int h = (int) (this.ClientSize.Height*0.08);
			int minh = marginTop*2;

			// Sized from the primary screen minus the menu bar height, not from the client size.
			this.tabControl.Size = new Size(Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height-Parametres.hauteurBarreMenu);
			
			// page number settings
			this.labelNbFmt.Bounds = new Rectangle(0,0,cinquante,h);
			// The four format choices are stacked one h-high row apart and indented by quarante.
			this.rbFmtEng.Bounds = new Rectangle(quarante,h,cinquante,h);
			this.rbFmtFix.Bounds = new Rectangle(quarante,h*2,cinquante,h);
			this.rbFmtStd.Bounds = new Rectangle(quarante,h*3,cinquante,h);
			this.rbFmtSci.Bounds = new Rectangle(quarante,h*4,cinquante,h);
			
			// The 5.5 factor leaves half a row of space. With h=23 the top is 126 after
			// truncation.
			this.labelDecimalPlaces.Bounds = new Rectangle(0,(int)(h*5.5),dix*4,h);
			this.labelNbDec.Bounds = new Rectangle(dix*4,(int)(h*5.5),dix+dix,h);
			this.trackBarDecimalPlaces.Bounds = new Rectangle(dix,(int)(h*6.5),dix*8,minh+marginTop);

			// Placed by minh rather than h. With minh=28 the label sits at 196 and the 42-high
			// preview image at 224.
			this.labelPreview.Bounds = new Rectangle(0,minh*7,cinquante,h);
			this.apercuNbFmt.Bounds = new Rectangle(marginleft,minh*8,cinquante+quarante,minh+marginTop);	

			// page stack settings	
			this.labelFontSize.Bounds = new Rectangle(0,0,cinquante,h);
			this.numFontSize.Bounds = new Rectangle(marginleft,h,dix*3,h);

			this.labelPcWinHeight.Bounds = new Rectangle(0,h*3,cinquante,h);
			this.numWinHeight.Bounds = new Rectangle(marginleft,h*4,dix*3,h);

			this.labelSkinFile.Bounds = new Rectangle(0,h*5,cinquante,h);
			this.comboSkinList.Bounds = new Rectangle(marginleft,h*6,dix*9,h);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Rebuilds the list from scratch with the sentinel selected. Any exception while listing
		/// the directory adds an "Error: " entry instead of escaping.
		/// </summary>
		private void majSkinList()
		{
			this.comboSkinList.Items.Clear();
			this.comboSkinList.Items.Add(DO_NOT_CHANGE);
			this.comboSkinList.SelectedItem = DO_NOT_CHANGE;

			try
			{
				//récupération des informations du répertoire
				DirectoryInfo infosRepertoire = new DirectoryInfo(Parametres.applicationPath);

				//récupération de la liste des fichiers skin
				FileInfo [] listFichiers = infosRepertoire.GetFiles("*.skn");
				
				// Only file names are stored. The Closing handler prefixes the application path.
				foreach(FileInfo infosFichier in listFichiers)
				{
					this.comboSkinList.Items.Add(infosFichier.Name);
				}
			}
			catch(Exception e)
			{
				this.comboSkinList.Items.Add("Error: " + e.Message);
			}
		}

		private void majPreview()
		{
			// Shows Parametres.decimalPlaces, which the track bar handler keeps equal to the track
			// bar value.
			this.labelNbDec.Text = Parametres.decimalPlaces.ToString();
			this.apercuNbFmt.Image = this.nbRes.getImage(true,false);
		}

		#endregion

		#region Event handlers

		private void rbFmtChanged(object sender, EventArgs e)
		{
			// If no button is checked, the format stays unchanged, but the format string is still
			// recomputed below.
			if(this.rbFmtEng.Checked)			Parametres.numberFormat = Nbr.FORMAT_INGENIEUR;
			else if(this.rbFmtFix.Checked)		Parametres.numberFormat = Nbr.FORMAT_FIXE;
			else if(this.rbFmtSci.Checked)		Parametres.numberFormat = Nbr.FORMAT_SCIENTIFIQUE;
			else if(this.rbFmtStd.Checked)		Parametres.numberFormat = Nbr.FORMAT_STANDARD;

			// The format string depends on both format and decimal places, so both handlers
			// recompute it.
			Parametres.formatNombreStdSciEngFix = Nbr.getFormat(Parametres.numberFormat,Parametres.decimalPlaces);

			this.majPreview();
		}

		private void trackBarDecimalPlaces_ValueChanged(object sender, System.EventArgs e)
		{
			// The cast cannot lose digits because the track bar maximum is 14.
			Parametres.decimalPlaces = (byte)this.trackBarDecimalPlaces.Value;
			Parametres.formatNombreStdSciEngFix = Nbr.getFormat(Parametres.numberFormat,Parametres.decimalPlaces);

			this.majPreview();
		}

		private void numFontSize_ValueChanged(object sender, System.EventArgs e)
		{
			Parametres.stackFontSize = (int)numFontSize.Value;
			// The old fonts are disposed before replacement. Both new fonts use the same family
			// and size but keep their own styles.
			Parametres.fontVarName.Dispose();
			Parametres.stackFont.Dispose();
			Parametres.fontVarName = new Font(Parametres.stackFontName,Parametres.stackFontSize,Parametres.varNameFontStyle);
			Parametres.stackFont = new Font(Parametres.stackFontName,Parametres.stackFontSize,Parametres.stackFontStyle);

			this.majPreview();
		}

		private void numWinHeight_ValueChanged(object sender, EventArgs e)
		{
			// Only stored. Nothing in this form redraws when the height changes.
			Parametres.stackPCHeight = (int)this.numWinHeight.Value;
		}

		private void FormParametres_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.comboSkinList.SelectedItem.Equals(DO_NOT_CHANGE) == false)
			{
				// The skin file is read last, after all the live edits made through the other
				// controls.
				Parametres.readFromXML(Parametres.applicationPath + "\\" + comboSkinList.SelectedItem);
			}
		}

		#endregion
	}
}
