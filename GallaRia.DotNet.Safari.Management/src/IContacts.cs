/*
 * Defines phone-book access: choosing the storage, reading limits, and saving or deleting contacts
 * by uint slot number. Every method returns an int.
 */
namespace GallaRia.DotNet.Safari.Management
{
    #region COntacts Interface
    public interface IContacts
    {
         int SetPhoneBookMemory(string strStorageName);
         int GetMaximumContactsLimit();
         int GetListofContacts();
         int GetContactsDescLimit();
         int SaveContact(uint intContactNumber, string strNumber, string strName);
         int DeleteContact(uint intContactNumber);
    }
    #endregion

    
}
