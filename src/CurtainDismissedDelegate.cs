/// <summary>
/// Parameterless void callback signature for curtain-dismissed notifications.
/// </summary>
public delegate void CurtainDismissedDelegate();
