/*
 * Decides whether research settings are usable. It returns true when both user name and password
 * are non-empty, or when both are empty and IP access is allowed. Otherwise it returns false,
 * including for null settings.
 */
namespace ELDETEC.Integrations.ResearchAndLearning
{
	public static class ResearchAndLearningSettingsExtensions
	{
		public static bool IsValid(this IResearchAndLearningSettings settings)
		{
			if (settings == null)
				return false;

			if (!string.IsNullOrEmpty(settings.UserName)
				&& !string.IsNullOrEmpty(settings.Password))
				return true;

			if (!string.IsNullOrEmpty(settings.UserName)
				&& !string.IsNullOrEmpty(settings.Password)
				&& settings.IsIpAddressAllowed)
				return true;

			// A user name without a password, or a password without a user name, falls through to
			// false even when IP access is allowed.
			if (string.IsNullOrEmpty(settings.UserName)
				&& string.IsNullOrEmpty(settings.Password)
				&& settings.IsIpAddressAllowed)
				return true;

			return false;
		}
	}
}
