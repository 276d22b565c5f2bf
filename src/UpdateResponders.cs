/// <summary>
/// Callback interfaces for confirming UI updates and update results.
/// </summary>
public interface IUIUpdateResponder {
    void OnUIUpdateConfirmed();
}

public interface IUpdateResponder {
    void OnUpdateConfirmed(bool isSuccess);
}

public interface IUpdatedResponder {
    void OnUpdatedConfirmed();
}
