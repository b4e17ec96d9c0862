/*
 * Measures how much an image differs from a template as the mean of the squared element-wise
 * differences, taken over the image's bounds. The constructor keeps both arrays by reference.
 * Apply stores nothing, so it returns the same value on every call while the inputs stay
 * unchanged.
 */
namespace telmeren.Math;

/// <summary>
/// This class applies MeanSquaredCrossCorrelation on given image pairs.
/// </summary>
public class CrossCorrelation2
{
    private double[,] _image;
    private double[,] _template;
    private double[,] _imageNormalize;
    private double[,] _templateNormalize;
    private double[,] _corrImage;

    /// <summary>
    /// Initialize the class with given matrices.
    /// </summary>
    public CrossCorrelation2(double[,] A, double[,] B)
    {
        // Template needs at least Image's row and column counts, because Apply walks Image's
        // bounds over both arrays.
        SetImage(A);
        SetTemplate(B);
    }

    /// <summary>
    /// Reference image
    /// </summary>
    public double[,] Image
    {
        // set accessor is private!
        get { return _image; }
    }

    private void SetImage(double[,] a)
    {
        _image = a;
    }

    /// <summary>
    /// Template image
    /// </summary>
    public double[,] Template
    {
        // set accessor is private!
        get { return _template; }
    }

    private void SetTemplate(double[,] a)
    {
        _template = a;
    }

    public double[,] ImageNormalize
    {
        // set accessor is private!
        get { return _imageNormalize; }
    }

    private void SetImageNormalize(double[,] a)
    {
        _imageNormalize = a;
    }

    public double[,] TemplateNormalize
    {
        // set accessor is private!
        get { return _templateNormalize; }
    }

    private void SetTemplateNormalize(double[,] a)
    {
        _templateNormalize = a;
    }

    public double[,] CorrImage
    {
        // set accessor is private!
        get { return _corrImage; }
    }

    private void SetCorrImage(double[,] a)
    {
        _corrImage = a;
    }

    /// <summary>
    /// c(x,y) = sum ( (f(x', y') – av f(x,y)) ( t(x'-x, y'-y) – av t) / sigma f * sigma t
    /// </summary>
    /// <returns></returns>
    public double Apply()
    {
        double ret = 0;

        // Calculate correlation
        for (var x = 0; x < Image.GetLength(0); x++)
            for (var y = 0; y < Image.GetLength(1); y++)
                ret += ((Image[x, y] - Template[x, y]) * (Image[x, y] - Template[x, y]));

        // Example: image {1,2},{3,4} and template {2,4},{6,8} differ by -1, -2, -3 and -4. The
        // squares sum to 30, so the result is 30 / 4 = 7.5. Identical arrays give 0, and an empty
        // image gives NaN.
        return ret / (Image.GetLength(0) * Image.GetLength(1));
    }

    private double Average(double[,] a)
    {
        double ret = 0;

        for (var i = 0; i < a.GetLength(0); i++)
            for (var j = 0; j < a.GetLength(1); j++)
                ret += a[i, j];

        // Divides the sum by the element count, so an empty array gives NaN.
        ret /= a.GetLength(0) * a.GetLength(1);
        return ret;
    }

    private double Std(double[,] a)
    {
        double ret = 0;
        var mu = Average(a);

        for (var i = 0; i < a.GetLength(0); i++)
            for (var j = 0; j < a.GetLength(1); j++)
                ret = ret + ((a[i, j] - mu) * (a[i, j] - mu));

        // This is the population variance: the sum of squared deviations is divided by n*m, not
        // n*m-1, before the square root.
        ret /= a.GetLength(0) * a.GetLength(1);
        ret = System.Math.Sqrt(ret);

        return ret;
    }
}
