namespace ObleRel.Server
{
    /// <summary>
    /// Equivalent to InDesign Double type with round(1) control of precision, to avoid illegal argument exception from InDesign server.
    /// </summary>
    public class InddDouble
    {
        double _value;

        public InddDouble(double value)
        {
            // Rounds half to even at one decimal, so 0.25 becomes 0.2 and 0.75 becomes 0.8.
            _value = System.Math.Round(value, 1);
        }

        public static implicit operator double(InddDouble inddDouble)
        {
            return inddDouble._value;
        }

        public static implicit operator InddDouble(double value)
        {
            return new InddDouble(value);
        }
    }
}
