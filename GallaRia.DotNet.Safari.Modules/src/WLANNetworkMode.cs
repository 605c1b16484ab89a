/*
 * Defines two wireless link modes; Ad_Hoc has the implicit value 0, so it is the default.
 */
namespace GallaRia.DotNet.Safari.Modules
{
    public enum WLANNetworkMode
    {
        Ad_Hoc,
        Infrastructure
    }
}
