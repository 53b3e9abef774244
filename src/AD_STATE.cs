/// <summary>
/// Six members, implicitly numbered zero to five in declaration order.
/// </summary>
public enum AD_STATE {

    NOT_INITIALIZED,
    ERROR_INITIALIZE,
    SUCCESS_INITIALIZE,
    
    SUCCESS_CACHED,
    ERROR_CACHED,
    CACHING
}
