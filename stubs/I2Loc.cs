// Stand-in for the I2 Localization asset (I2.Loc): the current language of the UI texts.
namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguage;
	}

	public class SetLanguage : UnityEngine.MonoBehaviour
	{
		public string _Language;
		public void ApplyLanguage() { LocalizationManager.CurrentLanguage = _Language; }
	}
}
