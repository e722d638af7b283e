namespace SelveVia
{
    /// <summary>
    /// Load state of an ObjectRes: NONE -> WAIT -> OK or ERROR, then DESTROYED after teardown.
    /// Loading, LOADING, LOADED and RESOurces_Already are the names other parts read the same
    /// states by.
    /// </summary>
    public enum ResStatus
    {
        NONE,
        WAIT,
        OK,
        ERROR,
        DESTROYED,
        Loading = WAIT,
        LOADING = WAIT,
        LOADED = OK,
        RESOurces_Already = OK,
    }
}
