using System;

using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace MyPocketCalc
{

    /// <summary>
    /// Paramètres de l'application.
    /// </summary>
    public class Parametres
    {
        //Chemin de l'application
        public static string applicationPath = "";
        // Nom du fichier contenant les parametres
        static string nomFichierParametres = "MPCConfig.xml";
        // Nom du fichier contenant la pile et les variables
        public static string nomFichierStack = "MPCStack.xml";
        // Format des nombres
        public static NumberFormatInfo formatNombre =
            CultureInfo.CurrentCulture.NumberFormat;
        // SÈparateur dÈcimal
        public static string separateurDecimal =
            formatNombre.NumberDecimalSeparator;
        // Nb de variables proposÈes
        public static int nbLRUVars = 10;
        // SÈparateur des arguments des fonctions
        public static string separateurArguments = ";";
        // Taille des ÈlÈments de la pile et des objets de l'ÈdÈition
        public static int stackFontSize = 10;
        // Base pour l'affichage de la pile

        public static int stackBase = 10;
        // Angle en degr√©s ou en radians (pour les fonctions trigo)
        public static bool degreeAngleMode = false;
        // Code du format d'affichage
        public static string numberFormat = Nbr.FORMAT_STANDARD;
        //Pr√©cision sur les nb d√©cimaux affich√©s en Fix, Eng, Sci
        public static byte decimalPlaces = 6;
        //Format de nb utilis√© pour l'affichage en fix, Eng, Sci
        public static string formatNombreStdSciEngFix =
            Nbr.getFormat(numberFormat, decimalPlaces);
        // Hauteur de la pile (en %)
        public static int stackPCHeight = 54;
        /// <summary>
        /// Height of one menu bar in pixels, set by InitializeParametresEcran; the stack height
        /// subtracts it twice.
        /// </summary>
        public static int hauteurBarreMenu;
        // Largeur de la pile
        public static int largeurPile;
        // Hauteur de la pile
        public static int hauteurPile;
        // Couleurs
        // ********
        // Listes des noms de variables prédéfinis
        public static string[] NOM_VARIABLES_PREDEFINIES =
            new string[] {"x", "y", "z", "α", "β", "θ", "f", "g", "h"};
        //Couleur de fond de la Stack
        public static Color stackBackColor = Color.White;
        //Couleur le fond des boutons "Basic Operators" 
        //(op√©rateurs arithm√©tiques, trigo, divers, ref)
        public static Color basicOpKeyBackColor = Color.LightBlue;
        //Couleur le texte des boutons "Basic Operators" 
        //(op√©rateurs arithm√©tiques, trigo, divers, ref)
        public static Color basicOpTextColor = Color.Black;
        //Couleur le fond des boutons "Figure Operators" 
        //(√©dition important, variables, number)
        public static Color figureKeyBackColor = Color.LightGreen;
        //Couleur le texte des boutons "Figure Operators" 
        //(√©dition important, variables, number)
        public static Color figureKeyTextColor = Color.Black;
        //Couleur le fond des boutons "OK" 
        //(Validation importante (EE, => tout ‡ supprimer?, OK, =)
        public static Color okKeyBackColor = Color.Salmon;
        //Couleur le texte des boutons "OK" 
        //(Validation importante (EE, => tout ‡ supprimer?, OK, =)
        public static Color okKeyTextColor = Color.Black;
        //Couleur du fond des nombres au moment de l'input
        public static Color inputFigureBackColor = Color.LightBlue;
        //Couleur des lignes de s√©paration dans la Stack
        public static Color stackSepLineColor = Color.Green;
        //Couleur des nombres dans le texte des touches
        public static Color resultNbTextColor = Color.Green;
        //Couleur des nombres en input
        public static Color inputNbTextColor = Color.Red;
        //Couleur des nombres dans la Stack
        public static Color stackNbTextColor = Color.Red;
        //Couleur du texte des variables
        public static Color varNameTextColor = Color.Black;
        //Couleur des op√©rateurs
        public static Color opTextColor = Color.Blue;
        //Couleur de fond de l'op√©ration qui serait sous le stylet
        public static Color selObjBackColor = Color.Yellow;
        //Taille de la police utilis√©e dans le texte des touches de contr√¥le
        public static float keyTextFontSize = 8.25F;
        //Styles de Police
        public static FontStyle varNameFontStyle = FontStyle.Bold;
        public static FontStyle keyFontStyle = FontStyle.Bold;
        public static FontStyle stackFontStyle = FontStyle.Regular;
        //Nom de la police du texte de la Stack
        public static string stackFontName = "Courier New";
        //Nom de la police du textes des touches de contr√¥le
        public static string keyFontName = "Microsoft Sans Serif";

        //Graphisme (lignes s√©paratrices, nb, op√©rateurs texte des boutons, etc.)
        public static Pen penLigneSepPile;
        public static Font fontTexteTouche;
        public static Brush brushNb;
        public static Brush brushNbSaisi;
        public static Brush brushNbResultat;
        public static Brush brushVarName;
        public static Brush brushOp;
        public static Pen penOp;
        public static Font fontVarName;
        public static Font stackFont;

        public Parametres()
        {
        }

        // **********
        // L'¸cran est de taille...
        // ***************
        // (peu importe l'orientation de la pile)
        public static void InitializeParametresEcran()
        {
            hauteurBarreMenu = SystemInformation.MenuHeight;
            largeurPile = Screen.PrimaryScreen.Bounds.Width;
            // Stack height is a percentage of the screen left after two menu bars, e.g. 320 high,
            // 26 per bar, 54%: (320-52)*54/100 = 144 pixels. Integer division truncates.
            hauteurPile = (Screen.PrimaryScreen.Bounds.Height -
                           (2*hauteurBarreMenu))*stackPCHeight/100;
        }

        //Lors du demarrage
        public static void init()
        {
            //Chemin de l'appli
            applicationPath =
                Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().GetName().CodeBase);
            // CodeBase is a URI, so the directory comes back prefixed with "file:\" (Windows) or
            // "file:/" (Mono); "file:" and a backslash are cut so the path can be joined with file
            // names, and a Unix path keeps its leading "/".
            if (applicationPath.StartsWith("file:"))
            {
                applicationPath = applicationPath.Remove(0, 5).TrimStart('\\');
            }
            // Only the config file name is made absolute here; nomFichierStack stays relative.
            // Calling init twice would prefix the path a second time.
            nomFichierParametres = applicationPath + @"\" + nomFichierParametres;
            //Format des nombres
            formatNombre = new NumberFormatInfo();
            // The separator is taken from the culture when the class loads, so typed digits and
            // displayed numbers use the same separator as presserChiffre compares against.
            formatNombre.NumberDecimalSeparator = separateurDecimal;
            formatNombre.NumberGroupSeparator =
                CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            // Valeurs a intercepter pour affichage...
            formatNombre.PositiveInfinitySymbol = "+∞";
            // These symbols replace the culture's text for infinities and NaN whenever a double is
            // formatted with formatNombre.
            formatNombre.NegativeInfinitySymbol = "-∞";
            formatNombre.NaNSymbol = "Undefined"; //Not a number
            InitializeParametresEcran();
        }

        //Assignation des couleurs => on les r√©cup√®re depuis le fichier de config
        public static void AssignColors()
        {
            // Every pen, brush and font is rebuilt from the current settings, so this must run
            // after the settings are read; earlier objects are replaced without being disposed.
            penLigneSepPile = new Pen(stackSepLineColor);
            fontTexteTouche = new Font(keyFontName, keyTextFontSize, keyFontStyle);
            brushNb = new SolidBrush(stackNbTextColor);
            brushNbResultat = new SolidBrush(resultNbTextColor);
            brushNbSaisi = new SolidBrush(inputNbTextColor);
            brushVarName = new SolidBrush(varNameTextColor);
            brushOp = new SolidBrush(opTextColor);
            penOp = new Pen(opTextColor);
            fontVarName = new Font(stackFontName, stackFontSize, varNameFontStyle);
            stackFont = new Font(stackFontName, stackFontSize, stackFontStyle);
        }

        // ***
        // Sauvegarde dans un fichier XML 
        // ***
        public static void writeToXML()
        {
            XmlTextWriter xtw = null;

            try
            {
                // UTF-16 output; the file is overwritten on each save. Exceptions are not caught
                // here and reach the caller, though the finally still closes the file.
                xtw = new XmlTextWriter(nomFichierParametres, new UnicodeEncoding());
                //Sauvegarde des pr√©f√©rences
                xtw.WriteComment("MyPocketCalc config file");
                xtw.WriteStartElement("Parametres");

                // All settings are attributes of one Parametres element, because readFromXML only
                // walks the attributes of the root element.
                xtw.WriteAttributeString("nbLRUVars", XmlConvert.ToString(nbLRUVars));
                xtw.WriteAttributeString("stackBase", XmlConvert.ToString(stackBase));
                xtw.WriteAttributeString("stackFontSize",
                                         XmlConvert.ToString(stackFontSize));
                xtw.WriteAttributeString("stackPCHeight",
                                         XmlConvert.ToString(stackPCHeight));
                xtw.WriteAttributeString("degreeAngleMode",
                                         XmlConvert.ToString(degreeAngleMode));
                xtw.WriteAttributeString("numberFormat", numberFormat);
                xtw.WriteAttributeString("decimalPlaces",
                                         XmlConvert.ToString(decimalPlaces));
                // XmlConvert writes invariant text, so the file reads back the same whatever the
                // device culture.
                xtw.WriteAttributeString("keyTextFontSize",
                                         XmlConvert.ToString(keyTextFontSize));


                //Attention format des couleurs (c'est un Int32!!!!!!)
                xtw.WriteAttributeString("stackBackColor",
                                         XmlConvert.ToString(stackBackColor.ToArgb()));
                // Colours are stored as signed ARGB Int32, so many values are negative, e.g.
                // opaque white is -1.
                xtw.WriteAttributeString("basicOpKeyBackColor",
                                         XmlConvert.ToString(basicOpKeyBackColor.ToArgb
                                             ()));
                xtw.WriteAttributeString("figureKeyBackColor",
                                         XmlConvert.ToString(figureKeyBackColor.ToArgb
                                             ()));
                xtw.WriteAttributeString("okKeyBackColor",
                                         XmlConvert.ToString(okKeyBackColor.ToArgb()));
                xtw.WriteAttributeString("inputFigureBackColor",
                                         XmlConvert.ToString(inputFigureBackColor.
                                             ToArgb()));
                xtw.WriteAttributeString("basicOpTextColor",
                                         XmlConvert.ToString(basicOpTextColor.ToArgb()));
                xtw.WriteAttributeString("figureKeyTextColor",
                                         XmlConvert.ToString(figureKeyTextColor.ToArgb
                                             ()));
                xtw.WriteAttributeString("okKeyTextColor",
                                         XmlConvert.ToString(okKeyTextColor.ToArgb()));
                xtw.WriteAttributeString("stackSepLineColor",
                                         XmlConvert.ToString(stackSepLineColor.ToArgb()
                                             ));
                xtw.WriteAttributeString("resultNbTextColor",
                                         XmlConvert.ToString(resultNbTextColor.ToArgb()
                                             ));

                xtw.WriteAttributeString("inputNbTextColor",
                                         XmlConvert.ToString(inputNbTextColor.ToArgb()));
                xtw.WriteAttributeString("stackNbTextColor",
                                         XmlConvert.ToString(stackNbTextColor.ToArgb()
                                             ));
                xtw.WriteAttributeString("varNameTextColor",
                                         XmlConvert.ToString(varNameTextColor.ToArgb()));
                xtw.WriteAttributeString("opTextColor",
                                         XmlConvert.ToString(opTextColor.ToArgb()));
                // Font styles are stored as the integer value of the flags enum, e.g. Bold |
                // Italic is 3.
                xtw.WriteAttributeString("varNameFontStyle",
                                         XmlConvert.ToString((int) varNameFontStyle));
                xtw.WriteAttributeString("keyFontStyle",
                                         XmlConvert.ToString((int) keyFontStyle));
                xtw.WriteAttributeString("stackFontStyle",
                                         XmlConvert.ToString((int) stackFontStyle));
                xtw.WriteAttributeString("stackFontName", stackFontName);
                xtw.WriteAttributeString("keyFontName", keyFontName);

                xtw.WriteEndElement();
            }
                //fermeture du writer
            finally
            {
                if (xtw != null) xtw.Close();
            }
        }

        // ***
        // Chargement d'un fichier XML  
        // ***
        public static void readFromXML() {
            readFromXML(nomFichierParametres);
        }

        public static void readFromXML(string _fileName)
            // Lecture des paramètres dans un fichier XML	
        {
            XmlTextReader xtr = null;
            try
            {
                //open data file
                xtr = new XmlTextReader(_fileName);
                xtr.XmlResolver = null;
                xtr.MoveToContent();
                // Only attributes of the first element are read; unknown names are skipped, and
                // absent ones keep their current values.
                while (xtr.MoveToNextAttribute())
                {
                    switch (xtr.Name)
                    {
                        case "nbLRUVars":
                            nbLRUVars = XmlConvert.ToInt32(xtr.Value);
                            break;
                        case "stackFontSize":
                            stackFontSize = XmlConvert.ToInt32(xtr.Value);
                            break;
                        case "stackBase":
                            stackBase = XmlConvert.ToInt32(xtr.Value);
                            break;
                        case "stackPCHeight":
                            stackPCHeight = XmlConvert.ToInt32(xtr.Value);
                            break;
                        case "degreeAngleMode":
                            degreeAngleMode = XmlConvert.ToBoolean(xtr.Value);
                            break;
                        case "numberFormat":
                            numberFormat = xtr.Value;
                            break;
                        case "decimalPlaces":
                            decimalPlaces = XmlConvert.ToByte(xtr.Value);
                            break;
                        case "keyTextFontSize":
                            keyTextFontSize = XmlConvert.ToSingle(xtr.Value);
                            break;
                            //Couleurs
                        case "stackBackColor":
                            // Must stay the inverse of ToArgb in writeToXML; FromArgb keeps the
                            // alpha byte as written.
                            stackBackColor = Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "basicOpKeyBackColor":
                            basicOpKeyBackColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "figureKeyBackColor":
                            figureKeyBackColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "okKeyBackColor":
                            okKeyBackColor = Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "okKeyTextColor":
                            okKeyTextColor = Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "basicOpTextColor":
                            basicOpTextColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "figureKeyTextColor":
                            figureKeyTextColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "inputFigureBackColor":
                            inputFigureBackColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "stackSepLineColor":
                            stackSepLineColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "resultNbTextColor":
                            resultNbTextColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;

                        case "inputNbTextColor":
                            inputNbTextColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "stackNbTextColor":
                            stackNbTextColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "varNameTextColor":
                            varNameTextColor =
                                Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                        case "opTextColor":
                            opTextColor = Color.FromArgb(XmlConvert.ToInt32(xtr.Value));
                            break;
                            //Styles de fonte
                        case "varNameFontStyle":
                            // The cast accepts any integer, including values that match no
                            // FontStyle flag.
                            varNameFontStyle = (FontStyle) XmlConvert.ToInt32(xtr.Value);
                            break;
                        case "keyFontStyle":
                            keyFontStyle = (FontStyle) XmlConvert.ToInt32(xtr.Value);
                            break;
                        case "stackFontStyle":
                            stackFontStyle = (FontStyle) XmlConvert.ToInt32(xtr.Value);
                            break;
                            //Polices
                        case "stackFontName":
                            stackFontName = xtr.Value;
                            break;
                        case "keyFontName":
                            keyFontName = xtr.Value;
                            break;
                    }
                }
            }

            catch (Exception)
            {
            }

            //fermeture du reader
            finally
            {
                if (xtr != null) xtr.Close();
                // Runs even when the file is missing or malformed, so graphics objects always
                // exist after loading; any attributes read before a bad value are kept.
                AssignColors();
                // Rebuilt after loading because the initial value was computed from the default
                // format and decimal count.
                formatNombreStdSciEngFix = Nbr.getFormat(numberFormat, decimalPlaces);
            }
        }
    }
}
