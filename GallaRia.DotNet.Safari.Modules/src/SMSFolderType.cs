/*
 * SMS folder kinds, numbered from 1 rather than 0.
 */
namespace GallaRia.DotNet.Safari.Modules {
	public enum SMSFolderType {
		INBOX = 1,
		OUTBOX = 2,
		DRAFT = 3,
		SENTITEMS = 4,
		DELETEITEMS = 5
	}
}
