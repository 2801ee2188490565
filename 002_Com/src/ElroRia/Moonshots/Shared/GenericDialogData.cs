/*
 * Serializable preset of title key, message key and button configuration for a GenericDialog.
 */
namespace ElroRia.Moonshots.Shared
{
	[System.Serializable]
	public class GenericDialogData
	{
		public LocalizationKey Title;

		public LocalizationKey Message;

		public GenericDialogButtonConfig ButtonConfig;
	}
}
