namespace ObleRel.Client
{
    using System;

    using InDesign;

    /// <summary>
    /// Class for managing InDesign actions.
    /// </summary>
    public static partial class InddManager
    {
        #region Public Methods

        /// <summary>
        /// Set a gradient from hex, RGB or CMYK values.
        /// </summary>
        /// <param name="document">
        /// The document that contains the gradient
        /// </param>
        /// <param name="name">
        /// The name of the gradient
        /// </param>
        /// <param name="values">
        /// The values (stop colors) of the gradient
        /// </param>
        public static void SetGradient(Document document, string name, dynamic values)
        {
            // Any exception, including a bad stop value or a COM failure, is logged and swallowed,
            // so the caller never learns the gradient was left partly set.
            try
            {
                // A null or empty name does nothing, not even logging, because a new gradient
                // could not be named.
                if (string.IsNullOrEmpty(name) == false)
                {
                    var gradients = document.Gradients;
                    // The gradients collection is held in a variable so it can be released after
                    // the loop along with the gradient.
                    var existingGradient = GetGradient(gradients, name);

                    if (existingGradient == null)
                    {
                        // Create a new one if it doesn't exist
                        existingGradient = gradients.Add();
                        // Only a newly created gradient is renamed; an existing one keeps the name
                        // it was matched by.
                        existingGradient.Name = name;
                    }

                    // Set the values (hex colors)
                    for (var i = 0; i < values.Length && i < existingGradient.GradientStops.Count; i++)
                    {
                        // Get the document stop at the specified index (+ 1 because they start at 1)
                        GradientStop stop = existingGradient.GradientStops[i + 1];

                        // Check to see what the values are
                        var value = values[i];

                        // Is this a hex value?
                        if (value is string)
                        {
                            // Get the hex
                            var hex = (string)value;

                            // Set the color
                            stop.StopColor = GetColor(document.Colors, hex);
                        }
                        else
                        {
                            // Is this an array?
                            if (value.Length == 3)
                            {
                                // Set the color on the stop
                                stop.StopColor = SetColor(document, string.Format("R = {0} G = {1} B = {2}", value[0], value[1], value[2]), value);
                            }
                            else
                            {
                                // Set the CMYK value
                                stop.StopColor = SetColor(document, string.Format("C = {0} M = {1} Y = {2} K = {3}", value[0], value[1], value[2], value[3]), value);
                            }
                        }

                        // Do a final release
                        Marshal.FinalReleaseComObject(stop);
                    }

                    // Do a final release
                    Marshal.FinalReleaseComObject(existingGradient);
                    // These releases are skipped when an exception is thrown, leaving the gradient
                    // and collection references to the garbage collector.
                    Marshal.FinalReleaseComObject(gradients);
                }
            }
            catch (Exception ex)
            {
                // The gradient name is included so the failing gradient can be found in the log.
                _log.ErrorException(string.Format("Could not set the gradient {0}", name), ex);
            }
        }
        #endregion
    }
}
