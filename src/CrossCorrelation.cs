/*
 * Compares an image with a template at matching positions. Apply subtracts each array's own mean
 * and averages the products of the two deviations over the image's element count, which gives
 * their population covariance, and divides that by both population standard deviations to give
 * their normalized correlation. The constructor keeps both arrays by reference. The mean-subtracted
 * copies become available through ImageNormalize and TemplateNormalize only after Apply runs;
 * until then those properties return null.
 */
namespace telmeren.Math;

public class CrossCorrelation
{
    private double[,] _image;
    private double[,] _template;
    private double[,] _imageNormalize;
    private double[,] _templateNormalize;
    private double[,] _corrImage;

    /// <summary>
    /// Template needs at least as many rows and columns as Image, because Apply indexes both arrays
    /// with Image's bounds.
    /// </summary>
    public CrossCorrelation(double[,] A, double[,] B)
    {
        SetImage(A);
        SetTemplate(B);
    }

    public double[,] Image
    {
        // set accessor is private!
        get { return _image; }
    }

    private void SetImage(double[,] a)
    {
        _image = a;
    }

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
        var muI = Average(Image); // Average of image
        var muT = Average(Template); // Average of template
        var sigmaI = Std(Image); // Sigma of image
        var sigmaT = Std(Template); // Sigma of template

        // Both buffers take Image's dimensions and are replaced on every call to Apply.
        SetImageNormalize(new double[Image.GetLength(0), Image.GetLength(1)]);
        SetTemplateNormalize(new double[Image.GetLength(0), Image.GetLength(1)]);

        // Calculate correlation
        for (var x = 0; x < Image.GetLength(0); x++)
            for (var y = 0; y < Image.GetLength(1); y++)
            {
                ImageNormalize[x, y] = Image[x, y] - muI;
                TemplateNormalize[x, y] = Template[x, y] - muT;
                ret += (Image[x, y] - muI) * (Template[x, y] - muT);
            }

        // Example: image {1,2},{3,4} has mean 2.5 and template {2,4},{6,8} has mean 5. Their
        // deviation products are 4.5, 0.5, 0.5 and 4.5, which sum to 10, and their sigmas are
        // sqrt(1.25) and sqrt(5), so the result is 10 / 4 / 2.5 = 1. An empty image gives 0 / 0,
        // which is NaN.
        return ret / (Image.GetLength(0) * Image.GetLength(1)) / (sigmaI * sigmaT);
    }

    /// <summary>
    /// Average of given matris
    /// </summary>
    /// <param name="a">mu = sum(A[x,y]/(n*m)</param>
    /// <returns></returns>
    private double Average(double[,] a)
    {
        double ret = 0;

        for (var i = 0; i < a.GetLength(0); i++)
            for (var j = 0; j < a.GetLength(1); j++)
                ret += a[i, j];

        // The integer element count divides a double, so an empty array gives NaN rather than an
        // exception.
        ret /= a.GetLength(0) * a.GetLength(1);
        return ret;
    }

    /// <summary>
    /// Calculate standard deviation of given matris.
    /// </summary>
    /// <param name="a">ret = sqrt( sum( (A(x,y)-mu)*(A(x,y)-mu) ) / n*m</param>
    /// <returns></returns>
    private double Std(double[,] a)
    {
        double ret = 0;
        var mu = Average(a);

        for (var i = 0; i < a.GetLength(0); i++)
            for (var j = 0; j < a.GetLength(1); j++)
                ret = ret + ((a[i, j] - mu) * (a[i, j] - mu));

        // Divides by the full element count, which gives the population deviation. For {1,2},{3,4}
        // the squared deviations sum to 5, so the result is sqrt(5 / 4), about 1.118.
        ret /= a.GetLength(0) * a.GetLength(1);
        ret = System.Math.Sqrt(ret);

        return ret;
    }
}
