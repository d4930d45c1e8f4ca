using System;
using System.Drawing;

namespace MyPocketCalc
{
    /// <summary>
    /// Classe Commune à toutes les fonctions classiques "nomFonction(arg1[,arg2][,...])
    /// Les arguments sont donc séparés par une virgule. Pas besoin de rajouter de parenthèses
    /// Par contre, les méthodes doivent être surchargées pour chaque implémentation.
    /// </summary>
    public abstract class OperationClassiqueNArg : Operation
    {
        
        /// <summary>
        /// Un argument par défaut.
        /// </summary>
        public override int nombreArguments
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Priorité 1 comme pour le cas général
        /// </summary>
        public override int priorite{get { return 1; }}

        /// <summary>
        /// Comme c'est le cas général le constructeur sans argument est hérité de base
        /// </summary>
        public OperationClassiqueNArg() : base() { }

        /// <summary>
        /// On ajoute le séparateur d'argument entre chacun d'entre eux
        /// </summary>
        protected override Bitmap dessiner(bool _redessiner)
        {
            //On récupère la taille de la fonction
            SizeF opSize = MeasureGraphics.MeasureString(nomFonction, Parametres.stackFont);
            // One separator is placed between each pair of arguments, so n arguments need n-1
            // separators, and none without arguments.
            SizeF sepArg = MeasureGraphics.MeasureString(Parametres.separateurArguments, Parametres.stackFont);
            Bitmap[] img = new Bitmap[nombreArguments];
            int i;
            //On récupère la taille des arguments
            for (i = 0;i<nombreArguments; i++) img[i] = arguments[i].getImage(_redessiner, false);
            
            //On adapte la taille de la figure en fonction de la taille max des arguments
            height = (int)opSize.Height;
            // The 8 pixels hold the two drawn parentheses and the margins around them.
            width = (int)(8+opSize.Width + sepArg.Width*Math.Max(nombreArguments-1, 0));
            // The baseline starts at the middle of the name, so a function without arguments, as
            // rand, draws its name inside the image.
            hauteurLigneBase = (int)opSize.Height / 2;
            for (i = 0; i < nombreArguments; i++)
            {
                height = Math.Max(height, img[i].Height);
                width += img[i].Width;
                hauteurLigneBase = Math.Max(hauteurLigneBase, getArg(i).hauteurLigneBase);
            }
            // Each argument is drawn lower by the baseline offset, and must fit there too.
            for (i = 0; i < nombreArguments; i++) height = Math.Max(height, hauteurLigneBase - getArg(i).hauteurLigneBase + img[i].Height);

            //On dessine l'image
            Bitmap result = new Bitmap(width, height);
            Graphics resultg = initBackImg(result);
            resultg.DrawString(nomFonction, Parametres.stackFont, Parametres.brushOp, 0, hauteurLigneBase - (int)opSize.Height / 2);
            // The left parenthesis is drawn just after the name and runs the full height.
            Symbols.DrawLeftParenthesis(LinePen, resultg,    (int)(opSize.Width+1),      0, 1, height);
            // Arguments start 3 pixels past the parenthesis.
            int curWidth = (int)(opSize.Width + 4);
            //Puis on dessine les parties après les arguments
            for (int j = 0; j < nombreArguments; j++)
            {
                resultg.DrawImage(img[j], curWidth, hauteurLigneBase - getArg(j).hauteurLigneBase);
                curWidth += img[j].Width;
                if (j < nombreArguments - 1)
                {
                    resultg.DrawString(Parametres.separateurArguments, Parametres.stackFont, Parametres.brushOp, curWidth, hauteurLigneBase - (int)sepArg.Height / 2);
                    curWidth += (int)sepArg.Width;
                }
            }
            // The right parenthesis sits in the last 4 pixels kept free by the width.
            Symbols.DrawRightParenthesis(LinePen, resultg, width-4, 0, 1, height);
            resultg.Dispose();
            return result;
        }
    }

    /// <summary>
    /// Opérateur Modulo
    /// </summary>
    public class mod : OperationClassiqueNArg
    {
        public override int priorite
        {
            get
            {
                return 13;
            }
        }
        public override int nombreArguments
        {
            get
            {
                return 2;
            }
        }
        public mod() : base() { }
        protected override double calculer()
        {
            // The C# remainder keeps the sign of the dividend, e.g. -7 mod 3 gives -1, and a
            // divisor of zero gives NaN.
            return getArg(0).getResultat() % getArg(1).getResultat();
        }

    }
    /// <summary>
    /// Maximum
    /// </summary>
    public class max : OperationClassiqueNArg
    {
        public override int priorite
        {
            get
            {
                return 13;
            }
        }
        public override int nombreArguments
        {
            get
            {
                return 2;
            }
        }
        public max() : base() { }
        protected override double calculer()
        {
            // Math.Max returns NaN if either argument is NaN.
            return Math.Max(getArg(0).getResultat(), getArg(1).getResultat());
        }
    }
    /// <summary>
    /// Minimum
    /// </summary>
    public class min : OperationClassiqueNArg
    {
        public override int priorite
        {
            get
            {
                return 13;
            }
        }
        public override int nombreArguments
        {
            get
            {
                return 2;
            }
        }
        public min() : base() { }
        protected override double calculer()
        {
            return Math.Min(getArg(0).getResultat(), getArg(1).getResultat());
        }
    }

    /// <summary>
    /// random
    /// </summary>
    public class rand : OperationClassiqueNArg
    {
        /// <summary>
        /// One shared generator, so calls made close together do not repeat a time-based seed.
        /// </summary>
        private static readonly Random generateur = new Random();
        public override int priorite
        {
            get
            {
                return 13;
            }
        }
        public override int nombreArguments
        {
            get
            {
                return 0;
            }
        }
        public rand() : base() { }
        protected override double calculer()
        {
            // The result lies in [0, 1).
            return generateur.NextDouble();
        }
    }
}
