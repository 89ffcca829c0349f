namespace ObleRel.Server
{
    /// <summary>
    /// Releases the application's COM objects; any other object (such as a managed stand-in for
    /// the application) is left to the garbage collector.
    /// </summary>
    internal static class Marshal
    {
        public static int FinalReleaseComObject(object o)
        {
            return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.FinalReleaseComObject(o) : 0;
        }

        public static object BindToMoniker(string monikerName)
        {
            return System.Runtime.InteropServices.Marshal.BindToMoniker(monikerName);
        }
    }
}
