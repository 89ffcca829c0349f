/*
 * Finds or creates a named gradient in an InDesign document and recolours its existing stops from
 * a list of colour values, releasing each COM object it fetches; any exception is logged, not
 * rethrown.
 */
using InDesign;
using System;
using System.Runtime.InteropServices;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
		public static void SetGradient(Document document, string name, dynamic values)
		{
			try
			{
				// A null or empty name skips all work.
				if (!string.IsNullOrEmpty(name))
				{
					Gradients gradients = document.Gradients;
					Gradient gradient = GetGradient(gradients, name);
					if (gradient == null)
					{
						gradient = gradients.Add();
						gradient.Name = name;
					}
					int i = 0;
					// Stops are recoloured, never added: with three values and two stops, only the
					// first two values are used.
					while (i < values.Length && i < gradient.GradientStops.Count)
					{
						// The stop collection is indexed from 1, so value 0 goes to stop 1.
						GradientStop gradientStop = gradient.GradientStops[i + 1];
						if (values[i] is string)
							gradientStop.StopColor = GetColor(document.Colors, (string)values[i]);
						else if (values[i].Length == 3)
							gradientStop.StopColor = SetColor(document, string.Format("R = {0} G = {1} B = {2}", values[i][0], values[i][1], values[i][2]), values[i]);
						else
							gradientStop.StopColor = SetColor(document, string.Format("C = {0} M = {1} Y = {2} K = {3}", values[i][0], values[i][1], values[i][2], values[i][3]), values[i]);
						Marshal.FinalReleaseComObject(gradientStop);
						i++;
					}
					Marshal.FinalReleaseComObject(gradient);
					Marshal.FinalReleaseComObject(gradients);
				}
			}
			catch (Exception ex)
			{
				_log.ErrorException(string.Format("Could not set the gradient {0}", name), ex);
			}
		}
    }
}
