using System;
using System.Text;
using System.Drawing;
using System.Xml;

namespace MyPocketCalc
{
    /// <summary>
    /// Classe de base pour tous les nombres, qu'ils soient saisis ou non
    /// </summary>
    public class Nbr : Operation
    {
        /// <summary>format en notation FIXE</summary>
        public const string FORMAT_FIXE = "FIX";
        /// <summary>format en notation STANDARD</summary>
        public const string FORMAT_STANDARD = "STD";
        /// <summary>format en notation INGENIEUR</summary>
        public const string FORMAT_INGENIEUR = "ENG";
        /// <summary>format en notation SCIENTIFIQUE</summary>
        public const string FORMAT_SCIENTIFIQUE = "SCI";

        /// <summary>retourne la chaîne de caractère qui correspond au format d'affichage des nombres en format fixe</summary>
        public static string getFormatFixe(byte _nbDecimales)
        {
            // Digits after the point are all '0', so the decimal count is always shown in full;
            // e.g. 3 decimals gives "###,###,###,###,##0.000" and 1234.5 prints as 1,234.500 with
            // a group separator.
            StringBuilder sb = new StringBuilder("###,###,###,###,##0.", 36);
            // A count of zero leaves a trailing '.' with no digits after it, so the number prints
            // with no decimals.
            for (byte b = 0; b < _nbDecimales; b++)
            {
                sb.Append("0");
            }
            return sb.ToString();
        }

        /// <summary>retourne la chaîne de caractère qui correspond au format d'affichage des nombres en format scientifique</summary>
        public static string getFormatScientifique(byte _nbDecimales)
        {
            // One leading digit, then the requested decimals and a signed three-digit exponent;
            // e.g. 2 decimals gives "0.00E+000", so 1234 prints as 1.23E+003.
            StringBuilder sb = new StringBuilder("0.", 21);
            for (byte b = 0; b < _nbDecimales; b++)
            {
                sb.Append("0");
            }
            return sb.Append("E+000").ToString();
        }

        /// <summary>retourne la chaîne de caractère qui correspond au format d'affichage des nombres en format ingénieur</summary>
        public static string getFormatIngenieur(byte _nbDecimales)
        {
            // The "##0" integer part takes one to three digits before the point.
            StringBuilder sb = new StringBuilder("##0.", 25);
            // The loop starts at 3, so the first three decimals add no '#'; e.g. 5 decimals gives
            // "##0.##E+000" and any count of 3 or less gives "##0.E+000".
            for (byte b = 3; b < _nbDecimales; b++)
            {
                sb.Append("#");
            }
            return sb.Append("E+000").ToString();
        }

        /// <summary>
        /// Retourne  à la chaîne de caractère qui correspond au format d'affichage des nombres en format standard, sciencetifque fixe ou ingénieur
        /// </summary>
        public static string getFormat(string _format, byte _nbDecimales)
        {
            // An unknown code, including FORMAT_STANDARD, yields an empty format string, which
            // falls back to the general numeric format.
            switch (_format)
            {
                case FORMAT_FIXE: return getFormatFixe(_nbDecimales);
                case FORMAT_INGENIEUR: return getFormatIngenieur(_nbDecimales);
                case FORMAT_SCIENTIFIQUE: return getFormatScientifique(_nbDecimales);
                default: return "";
            }
        }

        /// <summary>
        /// Fond des nombres simples
        /// </summary>
        public virtual Color couleurFondNombre { get { return Parametres.stackBackColor; } }

        /// <summary>
        /// Nb d'arguments (0 pour un nombre)
        /// </summary>
        public override int nombreArguments{get { return 0; }}
        /// <summary>
        /// Rang de préséance (max pour un nombre)
        /// </summary>
        public override int priorite { get { return 15; } }
        /// <summary>
        /// valeur du nombre
        /// </summary>
        protected double valeur = 0;
        /// <summary>
        /// Nb sans valeur
        /// </summary>
        public Nbr() { }
        /// <summary>
        /// Valeur d'un nombre
        /// </summary>
        public Nbr(double _valeur) : base()
        {
            valeur = _valeur;
        }

        /// <summary>
        /// Un nombre est replacé par le nombre
        /// </summary>
        public virtual string toChaine()
        {
            // The empty format gives the general representation; only the culture held in
            // Parametres.formatNombre changes the separators.
            return valeur.ToString("", Parametres.formatNombre);
        }

        /// <summary>
        /// On retourne simplement la valeur
        /// </summary>
        protected override double calculer()
        {
            return valeur;
        }

        /// <summary>
        /// retourner la couleur du nombre
        /// </summary>
        protected virtual Brush getBrushNombre()
        {
            return Parametres.brushNb;
        }

        /// <summary>
        /// Dessiner un nombre
        /// </summary>
        protected override Bitmap dessiner(bool _redessiner)
        {
            // The bitmap is exactly the measured text size, truncated to whole pixels.
            SizeF sf = MeasureGraphics.MeasureString(toChaine(),Parametres.stackFont);
            width = (int)sf.Width; height = (int)sf.Height;
            Bitmap img = new Bitmap(width, height);
            Graphics igraphics = Graphics.FromImage(img);
            igraphics.Clear(couleurFondNombre);
            igraphics.DrawString(toChaine(), Parametres.stackFont, getBrushNombre(), 0, 0);
            // The baseline is half the text height; parent operators align their children on this
            // value.
            hauteurLigneBase = height / 2;
            igraphics.Dispose();
            return img;
        }

        /// <summary>
        /// Writes one element named after the runtime type, so subclasses are written under their
        /// own names with the same "v" attribute.
        /// </summary>
        public override void writeToXML(XmlTextWriter xWriter)
        {
            xWriter.WriteStartElement(GetType().Name);
            // XmlConvert keeps the value independent of the display culture.
            xWriter.WriteAttributeString("v", XmlConvert.ToString(valeur));
            xWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Nombre saisi pouvant contenir des erreurs
    /// </summary>
    public class NombreSaisi : Nbr
    {
        /// <summary>modifier la couleur du fond des nombres en cours de saisie</summary>
        public override Color couleurFondNombre { get { return Parametres.inputFigureBackColor; } }

        /// <summary>
        /// The raw keystrokes are kept so a partly typed entry is still shown as typed.
        /// </summary>
        private string chaineSaisie = "";
        /// <summary>
        /// Un nombre saisi sans valeur
        /// </summary>
        public NombreSaisi() : base() { }
        /// <summary>
        /// Nombre saisi de la forme "72.34" par exemple
        /// </summary>
        public NombreSaisi(string _chaine) : base()
        {
            // A typed number changes as digits arrive, so it must be recomputed each time.
            toujoursRecalculer = true; maj(_chaine);
        }
        /// <summary>
        /// Permet de faire évoluer un nombre pas à pas en fonction des chiffres que l'on saisie
        /// </summary>
        public void maj(string _chaine)
        {
            chaineSaisie = _chaine;
            // Any text that does not parse, such as "-" or "1.", leaves the value as NaN instead
            // of throwing, so typing can go on.
            try { valeur = Convert.ToDouble(chaineSaisie); }
            catch { valeur = double.NaN; }
        }

        /// <summary>
        /// The typed text is shown as entered, not reformatted.
        /// </summary>
        public override string toChaine()
        {
            return chaineSaisie;
        }

        protected override Brush getBrushNombre()
        {
            return Parametres.brushNbSaisi;
        }
    }

    /// <summary>
    /// Nombre calculé
    /// </summary>
    public class NbrResultat : Nbr
    {
        /// <summary>
        /// Un nombre résultat a une valeur
        /// </summary>
        public NbrResultat(double _valeur) : base(_valeur) { }
        /// <summary>
        /// Un résultat est replacé par sa valeur dans la bonne base
        /// </summary>
        public override string toChaine()
        {
            // Suffix marking the base of the shown value.
            string ch = "";
            switch (Parametres.stackBase)
            {
                // Base 10 uses the current STD/SCI/ENG/FIX format string.
                case 10: return valeur.ToString(Parametres.formatNombreStdSciEngFix, Parametres.formatNombre);
                case 2:  ch = "b"; break;
                case 8:  ch = "o"; break;
                case 16: ch = "h"; break;
                // Other bases are not converted and fall back to the general decimal form.
                default: return valeur.ToString(Parametres.formatNombre);
            }
            // The value is truncated toward zero before conversion; e.g. 10.7 in base 16 gives
            // "ah". A negative value shows its two's complement digits.
            return Convert.ToString((long)valeur, Parametres.stackBase) + ch;
        }

        protected override Brush getBrushNombre()
        {
            return Parametres.brushNbResultat;
        }
    }
}
