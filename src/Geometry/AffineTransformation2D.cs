/*
 * Applies a fixed 2D affine map to points passed by reference: X = a0*x + a1*y + offsetX and Y =
 * a2*x + a3*y + offsetY. The six coefficients are set once, at construction.
 */
namespace telmeren.Math.Geometry;

public class AffineTransformation2D
{
    private double a0;
    private double a1;
    private double a2;
    private double a3;
    private double offsetX;
    private double offsetY;

    #region Constructors

    public AffineTransformation2D(double[,] transformationMatrix, double[] moveVector)
    {
        // The matrix is read row by row, so it must be at least 2 by 2, and moveVector must hold
        // at least two values.
        a0 = transformationMatrix[0, 0];
        a1 = transformationMatrix[0, 1];
        a2 = transformationMatrix[1, 0];
        a3 = transformationMatrix[1, 1];
        offsetX = moveVector[0];
        offsetY = moveVector[1];
    }

    /// <summary>
    /// [X|Y] = [a b][x| + [e|
    /// | c d] |y]   | f]
    /// </summary>
    public AffineTransformation2D(double a, double b, double c, double d, double e, double f)
    {
        a0 = a;
        a1 = b;
        a2 = c;
        a3 = d;
        offsetX = e;
        offsetY = f;
    }

    #endregion

    public void Transform(ref double x, ref double y)
    {
        // Both results are computed before either argument is overwritten, so newY still uses the
        // original x. With a=0, b=-1, c=1, d=0 and no offset, the point (1,0) becomes (0,1).
        var newX = (a0 * x) + (a1 * y) + offsetX;
        var newY = (a2 * x) + (a3 * y) + offsetY;

        x = newX;
        y = newY;
    }
}
