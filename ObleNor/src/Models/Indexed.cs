namespace ObleNor.Models
{
    /// <summary>
    /// An item with its position in a list; the position picks the column margin.
    /// </summary>
    public class Indexed<T>
    {
        public int Index { get; set; }
        public T Item { get; set; }
    }
}
