namespace TestListView
{
    /// <summary>
    /// Raised when a list is scrolled to its top (HeaderRefresh) or its bottom (FooterRefresh).
    /// </summary>
    public delegate void EventScrollHandler();
}
