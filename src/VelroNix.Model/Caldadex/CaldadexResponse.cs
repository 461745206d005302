/*
 * Envelope of one API page: the result list plus metadata holding the total count, both defaulting
 * to empty objects.
 */
using System.Collections.Generic;

namespace VelroNix.Model.Caldadex;

public class CaldadexResponse<T>
{
    public ResultSetMetadata ResultSetMetadata { get; set; } = new ResultSetMetadata();
    public List<T> Results { get; set; } = new List<T>();
}
