namespace ObleNor.Converters
{
    /// <summary>
    /// Bound to an "is empty" flag: the list is visible when there is something to show.
    /// </summary>
    public class EmptyToVisibilityConverter : BoolInvertConverter
    {
    }
}
