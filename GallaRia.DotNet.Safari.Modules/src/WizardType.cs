/*
 * Defines two wizard kinds; Import is 1 and Export 2, so a default of 0 names neither.
 */
namespace GallaRia.DotNet.Safari.Modules
{
    public enum WizardType
    {
        Import = 1,
        Export
    }
}
