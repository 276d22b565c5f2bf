/*
 * Provides the iOS location entry points. Each query returns false or an empty string and each
 * request does nothing, so on iOS RGLocationManager keeps its stored location and reports no
 * permission and no service.
 */
namespace ZalreLia.Location
{
	public class IOSLocation
    {
        internal static void InitializeRGLocationService()
        {
        }

        internal static bool IsLocationServiceEnabled()
        {
            return false;
        }

        internal static bool IsLocationPermissionGranted()
        {
            return false;
        }

        internal static void AskForLocationPermission(string locationPermissionDisabledTitle, string locationPermissionDisabledMsg, string settingsText, string cancelText)
        {
        }

        internal static string GetLastKnownUserLocation()
        {
            return "";
        }

        internal static void AskForLocationService(string locationServiceDisabledTitle, string locationServiceDisabledMsg, string okText)
        {
        }
    }
}
