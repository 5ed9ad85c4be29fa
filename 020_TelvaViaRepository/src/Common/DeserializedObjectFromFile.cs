namespace TelvaVia.Repository.Common
{
    /// <summary>
    /// A configuration read from a file, with the file it came from (null for one made in memory).
    /// </summary>
    public class DeserializedObjectFromFile<T>
    {
        public DeserializedObjectFromFile(T item, string filePath = null)
        {
            Item = item;
            FilePath = filePath;
        }

        public T Item { get; set; }
        public string FilePath { get; set; }
    }
}
