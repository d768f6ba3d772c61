/*
 * Holds an angle as a plain radian value, stored as given.
 */
namespace TALDANEX.Types
{
    public struct Angle
    {
        public Angle(double radians)
        {
            Radians = radians;
        }

        public double Radians { get; }
    }
}
