using System.Dynamic;

namespace ObleRel.Client
{
    /// <summary>
    /// A double that participate in the InDesign communication.
    /// Internally works like a double but the round is rather to
    /// fit with InDesign's rule: "One decimal after the comma" (x.x)
    /// Using it directly to transfer value to InDesign. Otherwise you may first need
    /// to round the value before sending, to have the same value on both side.
    /// 
    /// Exemple:
    ///      XML server: 76,4375
    ///      Value in InDesign JS will be cut at the time it's written by 76,43749999999999 
    ///      ==> So InddDouble.Value = 76.4
    /// 
    /// </summary>
    public class InddDouble
    {
        private double _value;

        /// <summary>
        /// Math.Round defaults to round-half-to-even: 76.4375 becomes 76.4, 0.25 becomes 0.2, 0.75
        /// becomes 0.8.
        /// </summary>
        public InddDouble(double value)
        {
            // Round because Indesign don't rightly print the double (example 76.4350001)
            this._value = System.Math.Round(value, 1);
        }

        /// <summary>
        /// Converting a null InddDouble throws NullReferenceException.
        /// </summary>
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
