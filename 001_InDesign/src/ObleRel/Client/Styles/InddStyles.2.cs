using System.Diagnostics.CodeAnalysis;

using NLog;
using InDesign_API;

namespace ObleRel.Client.Styles
{
    public static partial class InddStyles
    {

    }
}
