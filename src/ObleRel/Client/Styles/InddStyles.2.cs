using System.Diagnostics.CodeAnalysis;

using NLog;

namespace ObleRel.Client.Styles
{
    public static partial class InddStyles
    {

    }
}
