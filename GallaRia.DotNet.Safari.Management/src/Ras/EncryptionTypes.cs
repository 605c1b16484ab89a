/*
 * Encryption levels for a RAS entry, held as int values 0 to 3.
 */
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.Management.Ras
{
    public enum EncryptionTypes : int
    {
        ET_None = 0,
        ET_Require = 1,
        ET_RequireMax = 2,
        ET_Optional = 3

    }

}
