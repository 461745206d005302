/*
 * Holds the total item count the API reports, which drives pagination.
 */
namespace VelroNix.Model.Caldadex;

public class ResultSetMetadata
{
    public int Count { get; set; }
}
