/// <summary>
/// A data table of tab-separated lines, one record a line, read the way CacheHandler reads data
/// files (from the "data" bundle, else from StreamingAssets/Data/).
/// </summary>
public class TableHandler
{
    private string[][] _records = new string[0][];

    /// <summary>
    /// Replaces the records with those of fileName; a missing table leaves none.
    /// </summary>
    public bool OpenFromData(string fileName)
    {
        _records = new string[0][];
        var lines = new CacheHandler();
        if (!lines.OpenFromData(fileName)) return false;
        _records = new string[lines.GetNum()][];
        for (int i = 0; i < _records.Length; i++)
        {
            _records[i] = lines.Get(i).Split('\t');
        }
        return true;
    }

    public int GetRecordsNum()
    {
        return _records.Length;
    }

    /// <summary>
    /// The number of fields of the first record.
    /// </summary>
    public int GetFieldsNum()
    {
        return _records.Length > 0 ? _records[0].Length : 0;
    }

    /// <summary>
    /// "" when the record has no such field.
    /// </summary>
    public string GetValue(int record, int field)
    {
        string[] fields = _records[record];
        return field < fields.Length ? fields[field].Trim() : "";
    }
}
