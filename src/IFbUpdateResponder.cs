/// <summary>
/// Told whether a Facebook login or logout finished.
/// </summary>
public interface IFbUpdateResponder
{
    void OnFbUpdateConfirmed(bool isSuccess);
}
