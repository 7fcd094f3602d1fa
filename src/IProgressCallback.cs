namespace SyviNex
{
    /// <summary>
    /// Receives the progress text of a long-running reader.
    /// </summary>
    public interface IProgressCallback
    {
        void SetText(string text);
    }
}
