namespace B
{
    // made by AccessCodeService at start and never used
    internal class PageStore
    {
    }
}
