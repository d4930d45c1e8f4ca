using System.Drawing;

namespace MyPocketCalc
{
    public sealed class Symbols
    {
        #region Dessin symboles
        //dessine la parenthèse gauche symbolique
        //(les paramètres x et y désignent le coin supérieur gauche de la zone ou sera dessinée la parenthèse)
        public static void DrawLeftParenthesis(Pen p, Graphics g, int x, int y, int width, int height) {
            // Each pass draws one column of stroke; width is the thickness in pixels, and zero
            // draws nothing.
            for (int i = 0; i < width; i++) {
                // The vertical stroke leaves two pixels at the top and bottom for the diagonal
                // hooks curving to the right.
                g.DrawLine(p, x + i, y + 2, x + i, y + height - 3);
                g.DrawLine(p, x + i, y + 2, x + i + 2, y);
                g.DrawLine(p, x + i, y + height - 3, x + i + 2, y + height - 1);
            }
        }

        //dessine la parenthèse droite symbolique
        //(les paramètres x et y désignent le coin supérieur gauche de la zone ou sera dessinée la parenthèse)
        public static void DrawRightParenthesis(Pen p, Graphics g, int x, int y, int width, int height) {
            for (int i = 0; i < width; i++) {
                // Mirror of the left parenthesis: the stroke sits two pixels in so its hooks can
                // reach back toward x.
                g.DrawLine(p, x + 2 + i, y + height - 3, x + i, y + height - 1);
                g.DrawLine(p, x + 2 + i, y + 2, x + 2 + i, y + height - 3);
                g.DrawLine(p, x + 2 + i, y + 2, x + i, y);
            }
        }
        #endregion
    }
}
