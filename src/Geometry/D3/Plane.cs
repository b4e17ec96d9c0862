/*
 * Represents a 3D plane as a normal vector and an offset, where points P on the plane satisfy
 * Normal·P + Offset = 0. The constructors build that pair from coefficients, from a normal and a
 * point, or from three points. When the derived normal has zero length, they fall back to the x
 * axis with offset 0.
 */
using System;

namespace telmeren.Math.Geometry.D3
{
    public class Plane
    {
        #region Constructors
        public Plane()
        {
            s_Normal(Vector.xAxis());
            s_Offset(0);
        }
        /// <summary>
        /// The values a, b, c and d are all scaled by 1 over the length of (a, b, c). For (0, 0, 2,
        /// 4), the normal becomes (0, 0, 1) and the offset becomes 2.
        /// </summary>
        public Plane(double a, double b, double c, double d)
        {
            s_Normal(new Vector(a, b, c));

            if (Tools.IsZero(Normal.LengthSquared()))
            {
                s_Normal(Vector.xAxis());
                s_Offset(0);
                return;
            }

            // Taken before Normalize, because afterwards Normal.Length() would be 1 and d would be
            // left unscaled.
            double Ilength = 1 / Normal.Length();
            Normal.Normalize();
            s_Offset(d * Ilength);
        }
        /// <summary>
        /// The normal is stored as given, without normalization, and the caller's vector object is
        /// kept by reference.
        /// </summary>
        public Plane(Vector Normal, Point point)
        {
            s_Normal(Normal);
            s_Offset(-(Normal.X * point.X + Normal.Y * point.Y + Normal.Z * point.Z));
        }
        public Plane(Vector U, Vector V, Vector W)
        {
            // These are two edge vectors from U. Their cross product is zero when the three points
            // are collinear or coincide, which triggers the fallback below.
            Vector UPrime = V - U;
            Vector VPrime = W - U;

            s_Normal(UPrime.Cross(VPrime));
            if (Tools.IsZero(Normal.LengthSquared()))
            {
                s_Normal(Vector.xAxis());
                s_Offset(0);
                return;
            }

            Normal.Normalize();
            s_Offset(-Normal.Dot(U));
        }
        public Plane(Plane P)
        {
            // The copy shares P's normal object rather than cloning it.
            s_Normal(P.Normal);
            s_Offset(P.Offset);
        }

        public Plane(Vector Normal, double Offset)
        {
            s_Normal(Normal);
            s_Offset(Offset);
        }
        #endregion
        #region Properties

        public Vector Normal
        {
            get { return _Normal; }
        }
        private void s_Normal(Vector value)
        {
            _Normal = value;
        }

        public double Offset
        {
            get { return _Offset; }
        }
        private void s_Offset(double value)
        {
            _Offset = value;
        }
        #endregion

        #region Methods

        public override string ToString()
        {
            return StringTable.Get(-1069857491) + Normal.ToString() + StringTable.Get(-1069857472) + Offset.ToString();
        }


        #endregion

        #region Operators
        public static bool operator ==(Plane P, Plane Q)
        {
            if ((object)P == null || (object)Q == null)
                return (object)P == (object)Q;
            // Compares the normals with Vector's exact == and compares the offsets exactly.
            return P.Normal == Q.Normal && P.Offset == Q.Offset;
        }
        public static bool operator !=(Plane P, Plane Q)
        {
            return !(P == Q);
        }
        public override bool Equals(object obj)
        {
            return this == (obj as Plane);
        }
        public override int GetHashCode()
        {
            throw new Exception(StringTable.Get(-1069857297));
        }
        #endregion

        #region Fields
        private Vector _Normal;
        private double _Offset;
        #endregion
    }
}
