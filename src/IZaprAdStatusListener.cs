/// <summary>
/// Listener for ad units that are already loaded or whose requests are blocked for some seconds.
/// </summary>
public interface IZaprAdStatusListener {
    void onAdAlreadyLoaded(string adUnitId);
    void onAdRequestBlocked(int seconds, string adUnitId);
}
