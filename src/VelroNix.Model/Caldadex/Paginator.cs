/*
 * Tracks a page index; NextPage advances it and reports whether the new offset, Limit times page,
 * is still below Count.
 */
namespace VelroNix.Model.Caldadex;

public class Paginator
{
    private int _page = 0;

    public Paginator(int limit)
    {
        Limit = limit;
    }
    
    public int Offset => Limit * _page;
    public int Count { get; set; }
    private bool HasNextPage => Offset < Count;
    public int Limit { get; }

    public bool NextPage()
    {
        _page++;
        return HasNextPage;
    }
}
